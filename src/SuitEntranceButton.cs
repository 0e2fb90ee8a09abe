/*
 * Entry button for the suit system. It registers itself with the suit system on Awake and shows a
 * badge with the inactive count each time it is enabled. On click it hides a set of objects, saves
 * the avatar's position and scale, freezes and hides the avatar and opens the system.
 * ResetAvatarInfor later restores the saved pose.
 */
using UnityEngine;

public class SuitEntranceButton : MonoBehaviour 
{
	[SerializeField]
	GameObject[]	m_DisableGOs ;

	[SerializeField]
	GameObject m_InactiveCountGO ;

	Vector3	m_AvatarInitPosition ;

	Vector3 m_AvatarInitScale ;

	void Awake()
	{
		SWDApplication.instance.suitSystem.SetEntrance ( this );
	}

	void OnEnable()
	{
		if ( m_InactiveCountGO != null )
		{
			int Count = SWDApplication.instance.suitSystem.CheckInactiveCount ();

			// The badge shows only for a positive count; zero or less hides it.
			if (Count > 0) 
			{
				m_InactiveCountGO.SetActive (true);

				UILabel countLb = m_InactiveCountGO.GetComponentInChildren<UILabel> ();

				if( countLb != null )
					countLb.text = Count.ToString ();
			} 
			else
				m_InactiveCountGO.SetActive( false );
		}
	}

	///-----按鈕按下
	void OnClick()	{        OnOpenWardrobeSuccess();		}

	public void OnOpenWardrobeSuccess()
	{	
		DisableGOSwitch ( false );

		// Saved here so ResetAvatarInfor can put the avatar back after the suit screen moves it.
		m_AvatarInitPosition = SWDApplication.instance.avatarSystem.GetAvatarPostion();
		
		m_AvatarInitScale = SWDApplication.instance.avatarSystem.GetAvatarSize();

		SWDApplication.instance.avatarSystem.FreezeSwitch ( true );

		SWDApplication.instance.avatarSystem.SetAvatarActive ( false );

		SWDApplication.instance.suitSystem.OpenSystem ();
	}

	public void DisableGOSwitch( bool sw )
	{
		if ( m_DisableGOs == null )
			return;

		for( int i = 0 ; i < m_DisableGOs.Length ; i++	)
		{
			if( m_DisableGOs[i] == null )
				continue;

			m_DisableGOs[i].SetActive ( sw );
		}
	}

	public void ResetAvatarInfor()
	{
		SWDApplication.instance.avatarSystem.SetAvatarPosition ( m_AvatarInitPosition );

		SWDApplication.instance.avatarSystem.SetAvatarScale ( m_AvatarInitScale );
	}
}
