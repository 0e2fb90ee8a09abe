/*
 * Manages the clothes-group tabs. Awake subscribes to every tab's click and focuses group 6. A
 * click accepted at least 0.25 s after the last one asks strengthenSystem to change group and then
 * refocuses. Focusing swaps each tab's sprite and starts a scale animation per tab: 1.2 for the
 * chosen tab and 1 for the others.
 */
using UnityEngine;
using System.Collections;

public class StrengthenUI_TypeManager : MonoBehaviour 
{
	[SerializeField]
	private StrengthenUI_TypeButton[] typeButtons;
	
	/// <summary>
	/// Time.time of the last accepted click.
	/// </summary>
	private float m_Last = 0;

	void Awake()
	{
		if( typeButtons != null )
		{
			for( int idx = 0; idx < typeButtons.Length; ++idx )
			{
				typeButtons[ idx ].onClickType += OnClickTypeButton;
			}
		}
		
		FocusTypeButton( ENUM_ClothesGroup.ENUM_ClothesGroup_6 );
	}
	
	void OnClickTypeButton( ENUM_ClothesGroup group )
	{
		// Clicks less than 0.25 s after the last accepted one are dropped.
		if( ( Time.time - m_Last ) < 0.25f )
		{
			return;
		}
		
		m_Last = Time.time;
        SWDApplication.instance.strengthenSystem.ChangeGroup(group, -1);
        FocusTypeButton(group);
	}
	
	//選擇Type按鈕用 「緩慢」
	public void FocusTypeButton( ENUM_ClothesGroup group )
	{
		if( typeButtons == null )
		{
			return;
		}
		
		for( int idx = 0; idx < typeButtons.Length; ++idx )
		{
			if( typeButtons[ idx ].group == group )
			{
				typeButtons[ idx ].FocusSwitch( true );
				
				SWDApplication.instance.StartCoroutine( ButtonScale( typeButtons[ idx ].transform, new Vector3( 1.2f, 1.2f, 1 ) ) );
			}else
			{
				typeButtons[ idx ].FocusSwitch( false );
				
				SWDApplication.instance.StartCoroutine( ButtonScale( typeButtons[ idx ].transform, Vector3.one ) );
			}
		}
	}
	
	IEnumerator ButtonScale( Transform trans, Vector3 target )
	{
		Vector3 init = trans.localScale;
		float count = 0;
		while( count < 1.0f )
		{
			// At 3.3 per second, count reaches 1 after about 0.3 s. Vector3.Lerp clamps t to 1, so
			// the last frame lands exactly on target.
			count += Time.deltaTime * 3.3f;
			
			trans.localScale = Vector3.Lerp( init, target, count );
			yield return 0;
		}
	}
}
