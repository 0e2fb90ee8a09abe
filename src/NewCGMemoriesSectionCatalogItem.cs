/*
 * One catalog entry of the memories section list. Initial shows either an NPC head icon, when the
 * entry names an NPC found in the data, or the entry's name otherwise. A click reports the entry's
 * section and index through the delegate set by SetDeleget. SetBigNpcImg copies that NPC's
 * portrait and favorability onto a larger image supplied by the caller.
 */
using UnityEngine;

public class NewCGMemoriesSectionCatalogItem : MonoBehaviour
{
	public delegate void OnClickItem(int iSectionKey, int iIndex, bool iIsSameCatalog);
    public delegate void OnRefreshList(int iSectionKey, int iIndex);

	[SerializeField]
	private UILabel m_CatalogName;
	[SerializeField]
	private UISprite m_NPCIcon;

    int m_Index;
    private OnClickItem m_OnClickItem;
    private OnRefreshList m_OnRefreshList;
    bool m_IsFocus = false;

    // NPC data
    S_NpcData_Tmp m_NPCTmp;

    // item data
    S_CGMemories_Tmp m_Memories_Tmp;

    public void Initial(S_CGMemories_Tmp iTmp, int iIndex)
    {
        m_Memories_Tmp = iTmp;

        m_Index = iIndex;

        // Both are hidden first so a reused item never keeps the other kind of display; if the NPC
        // is not found, neither is shown.
        m_CatalogName.gameObject.SetActive(false);
        m_NPCIcon.gameObject.SetActive(false);

        if(m_Memories_Tmp != null)
        {
            if(m_Memories_Tmp.NPC > 0)
            {
                m_NPCTmp = GameDataDB.NpcDataDB.GetData( m_Memories_Tmp.NPC );

                if(m_NPCTmp != null)
                {
                    m_NPCIcon.gameObject.SetActive(true);

                    m_NPCIcon.atlas = ResourceManager.Instance.GetUI( "M&EHeadAvatar" );
                    m_NPCIcon.spriteName = "M&EHeadAvatar_" + m_NPCTmp.GUID.ToString();
                }
            }
            else
            {
                m_CatalogName.gameObject.SetActive(true);

                m_CatalogName.text = m_Memories_Tmp.Name;
            }
        }

        gameObject.SetActive(true);
    }

    public void SetDeleget(OnClickItem iOnClickItem)
    {
        m_OnClickItem = iOnClickItem;
    }

    /// <summary>
    /// Parameterless click handler; it reports the click as not coming from the same catalog.
    /// </summary>
    private void OnClick()
    {
        OnItemClick();
    }

    public void OnItemClick(bool iIsSameCatalog = false)
    {
        if(m_OnClickItem != null)
        {
            m_OnClickItem(m_Memories_Tmp.Section, m_Index, iIsSameCatalog);
        }
    }

    public void SetBigNpcImg( UISprite iImg, UI_FavorabilityBar iBar )
    {
        // The big image follows the icon, so it is hidden for entries shown by name.
        iImg.gameObject.SetActive(m_NPCIcon.gameObject.activeSelf);

        if(m_NPCTmp == null)
        {
            return;
        }

        iImg.atlas = m_NPCTmp.GetPortraitAtlas();
        iImg.spriteName = m_NPCTmp.GetNpcSpriteName();
        iBar.SetValue(m_NPCTmp.GUID);
    }

    public void SwitchFocus(bool iIsFocus)
    {
        m_IsFocus = iIsFocus;
    }
}
