/*
 * Shows a pop-up listing item rewards in a fixed pool of boxes. OpenUI hides all boxes, then fills
 * one box per entry whose GUID and count are both nonzero. It fades the panel in and re-lays the
 * grid; OnClickOK fades it out.
 */
using UnityEngine;
using System.Collections;

public class Work_RewardManager : MonoBehaviour
{
	[SerializeField]
	private GameObject m_ManagerGO;
	
	[SerializeField]
	private Activity_RewardListBox[] m_Boxs;

	[SerializeField]
	private UIGrid m_Grid;

	public void OpenUI(int[] _itemGUIDs, int[] _itemCounts)
	{
		if( _itemGUIDs == null )
		{
			return;
		}

		if( _itemCounts == null )
		{
			return;
		}

		if( m_Boxs == null )
		{
			return;
		}
		
		this.CloseBoxs();

		// Entries beyond the shortest of the two arrays and the box pool are dropped; for example,
		// 5 GUIDs, 4 counts and 3 boxes fill at most 3 boxes.
		int _maxLength = Mathf.Min( _itemGUIDs.Length, _itemCounts.Length, m_Boxs.Length );

		bool isNeedOpenUI = false;

		for( int i=0; i<_maxLength; ++i )
		{
			if( _itemGUIDs[i] == 0 )
			{
				continue;
			}

			if( _itemCounts[i] == 0 )
			{
				continue;
			}

			isNeedOpenUI = true;

			this.SetReward( _itemGUIDs[i], _itemCounts[i], m_Boxs[i] );
		}
		
		// If every entry was zero the panel is not opened, although the boxes have already been
		// hidden.
		if( !isNeedOpenUI )
		{
			return;
		}
		
		// 這部分是為了讓Reward的板子都縮到最左邊，然後第二排沒有就會跑兩格過去
		StartCoroutine( Test() );
		
		UIFade.FadeInFadeOut( m_ManagerGO, null, OnFadeOut );
	}
	
	/// <summary>
	/// Waits one frame so the grid repositions after the newly activated boxes are in place.
	/// </summary>
	IEnumerator Test()
	{
		yield return 0;
		
		if( m_Grid != null )
		{
			m_Grid.Reposition();
		}
	}

	void OnFadeOut( object obj )
	{
		if( m_Grid != null )
		{
			m_Grid.Reposition();
		}
	}

    private void CloseBoxs()
    {
		if( m_Boxs == null )
		{
			return;
		}

        for( int i = 0; i < m_Boxs.Length; ++i )
        {
            m_Boxs[i].gameObject.SetActive(false);
        }
    }

	// 按下OK按鈕
	public void OnClickOK()
	{
		UIFade.FadeOutFadeIn( m_ManagerGO );
	}

	/// <summary>
	/// Looks up the item template and its icon atlas, then sets the icon at size 80, the count and
	/// the name before activating the box.
	/// </summary>
	void SetReward(int itemGUID, int count, Activity_RewardListBox box)
	{
		S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData( itemGUID );
		UIAtlas UIAtlas = ResourceManager.Instance.GetUI(itemTmp.IconAtlas);
		box.SetItemICON( itemTmp.IconSprite, UIAtlas, 80 );
		box.SetItemCount( count );
		box.SetItemName( itemTmp.Name );
		box.gameObject.SetActive( true );
	}
}
