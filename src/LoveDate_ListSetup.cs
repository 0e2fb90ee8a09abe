/*
 * Builds one of three clickable lists for the love-date screen, chosen by listType: NPC targets
 * with positive favorability, scenes open to the player's level and event flags, or owned items
 * that count as date gifts. Each entry clones the listItem template under the same parent, offset
 * by itemOffset per index, and its info component is kept in itemList. The other methods cast
 * itemList entries back to the component type for listType, so selection highlighting, collider
 * locking and random picks all rely on listType matching what was built. InitialDone turns true
 * once CreateList finishes.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoveDate_ListSetup : MonoBehaviour 
{
    public enum ListType { Target, Map, Gift };
    public ListType listType;
    public GameObject listItem;
    public Vector2 itemOffset;
    public GameObject emptyItem;
    public bool InitialDone { get; private set; }

    /// <summary>
    /// Holds LoveDate_TargetItemInfo, LoveDate_MapItemInfo or LoveDate_GiftItemInfo components
    /// depending on listType. Clones without that component are shown but not added here.
    /// </summary>
    private List<System.Object> itemList = new List<System.Object>();

	// Use this for initialization
	void Start () 
    {
        // InitialDone is cleared first so that code polling it sees false until the list exists.
        InitialDone = false;
        CreateList();
	}
	
	public void CreateList () 
    {
        switch (listType)
        {
            case ListType.Target:
                CreateTargetList();
                break;
            case ListType.Map:
                CreateMapList();
                break;
            case ListType.Gift:
                CreateGiftList();
                break;
        }
        InitialDone = true;
	}

    void CreateTargetList()
    {
		SortedDictionary<string, S_NpcLoveDate_Tmp> data = GameDataDB.NpcLoveDateDB.GetDataDictionary();

        int i = 0;
        foreach (KeyValuePair<string, S_NpcLoveDate_Tmp> it in data)
        {
			int strangers = SWDApplication.instance.roleSystem.GetFavorabilityValue(it.Value.GUID);
			// NPCs with zero or negative favorability get no entry.
			if( strangers <= 0 )
                continue;
         
            GameObject listItemTmp = Instantiate(listItem) as GameObject;

            if (listItemTmp != null)
            {
                listItemTmp.name = "Item_" + it.Value.GUID;
                listItemTmp.transform.parent = listItem.transform.parent;
                listItemTmp.transform.localScale = new Vector3(1, 1, 1);
                listItemTmp.transform.localPosition = new Vector3(listItem.transform.localPosition.x + itemOffset.x * i,
                    listItem.transform.localPosition.y + itemOffset.y * i, listItem.transform.localPosition.z);
                LoveDate_TargetItemInfo itemInfo = listItemTmp.GetComponent<LoveDate_TargetItemInfo>();
                if (itemInfo != null)
                {
					itemInfo.SetTargetItemInfo(it.Value.GUID);
                    itemList.Add(itemInfo);
                }
                listItemTmp.SetActive(true);
                // i counts only created entries, so the shown targets pack together without gaps.
                ++i;
            }
        }
        // emptyItem appears only when some targets were skipped. Its offset adds 1 after scaling,
        // so with itemOffset.x = 100 and two targets shown it sits 201 units from the template on
        // x.
        if(i < data.Count)
        {
            emptyItem.transform.localPosition = new Vector3(listItem.transform.localPosition.x + (itemOffset.x * i + 1),
                    listItem.transform.localPosition.y + (itemOffset.y * i + 1), listItem.transform.localPosition.z);
            emptyItem.SetActive(true);
        }
    }

    void CreateMapList()
    {
        SortedDictionary<string, S_Scene_Tmp> dataTmp = GameDataDB.SceneDB.GetDataDictionary();

        int i = 0;
        foreach (KeyValuePair<string, S_Scene_Tmp> it in dataTmp)
        {
            // A scene is listed only if it allows love dates, its SceneLv does not exceed the role
            // level, and any event flag it names is set for the role.
            if (it.Value.LoveDateType <= 0)
                continue;

            if (it.Value.SceneLv > SWDApplication.instance.roleSystem.GetRole_Level())
                continue;

            if (it.Value.EventFlag > 0)
            {
                if (!SWDApplication.instance.roleSystem.GetRole_EventFlag(it.Value.EventFlag))
                    continue;
            }

            GameObject listItemTmp = Instantiate(listItem) as GameObject;

            if (listItemTmp != null)
            {
                listItemTmp.name = "Item_" + it.Value.GUID;
                listItemTmp.transform.parent = listItem.transform.parent;
                listItemTmp.transform.localScale = new Vector3(1, 1, 1);
                listItemTmp.transform.localPosition = new Vector3(listItem.transform.localPosition.x + itemOffset.x * i,
                    listItem.transform.localPosition.y + itemOffset.y * i, listItem.transform.localPosition.z);
                LoveDate_MapItemInfo itemInfo = listItemTmp.GetComponent<LoveDate_MapItemInfo>();
                if (itemInfo != null)
                {
                    itemInfo.SetMapInfo(it.Value.GUID);
                    itemList.Add(itemInfo);
                }
                listItemTmp.SetActive(true);

            }
            // i increases for every scene that passes the filters, even when instantiation
            // returned null.
            ++i;
        }
    }

    void CreateGiftList()
    {
        // Walks the player's owned items, skipping entries with no item template, a Gifts value of
        // 0, or IsDateBegin false.
        Dictionary<int, S_ItemData> data = SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData;

        int i = 0;
        foreach (var it in data)
        {
            S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(it.Value.iDBFID);
            if (itemTmp == null)
                continue;

            if (itemTmp.Gifts == 0)
                continue;
            if (!itemTmp.IsDateBegin())
                continue;

            GameObject listItemTmp = Instantiate(listItem) as GameObject;

            if (listItemTmp != null)
            {
                // Gift entries are named by list index rather than by item id.
                listItemTmp.name = "Item_" + i;
                listItemTmp.transform.parent = listItem.transform.parent;
                listItemTmp.transform.localScale = new Vector3(1, 1, 1);
                listItemTmp.transform.localPosition = new Vector3(listItem.transform.localPosition.x + itemOffset.x * i,
                    listItem.transform.localPosition.y + itemOffset.y * i, listItem.transform.localPosition.z);
                LoveDate_GiftItemInfo itemInfo = listItemTmp.GetComponent<LoveDate_GiftItemInfo>();
                if (itemInfo != null)
                {
                    itemInfo.SetGiftInfo(it.Value);
                    itemList.Add(itemInfo);
                }
                listItemTmp.SetActive(true);
            }
            ++i;
        }

        // After the list is built, the whole list is hidden when the date data has no hero id (0).
        if (SWDApplication.instance.loveDateSystem.m_DateData.iHeroID == 0)
        {
            gameObject.SetActive(false);
        }    
    }

    /// <summary>
    /// Returns true when any entry was added to itemList, whatever the listType. Clones lacking the
    /// info component do not count.
    /// </summary>
    public bool HaveGift()
    { 
        return (itemList.Count > 0);
    }

    /// <summary>
    /// Highlights the entry whose id equals id and clears all others; an id that matches nothing
    /// clears every highlight.
    /// </summary>
    public void RefreshSelectStatus(int id)
    {
        switch (listType)
        { 
            case ListType.Target:
            {
                for (int i = 0; i < itemList.Count; ++i)
                {
                    LoveDate_TargetItemInfo itemInfo = (LoveDate_TargetItemInfo)itemList[i];
                    if (itemInfo.targetID == id)
                    {
                        itemInfo.ChangeSelectStatus(true);
                    }
                    else
                    {
                        itemInfo.ChangeSelectStatus(false);
                    }
                }
                break;
            }
            case ListType.Map:
                {
                    for (int i = 0; i < itemList.Count; ++i)
                    {
                        LoveDate_MapItemInfo itemInfo = (LoveDate_MapItemInfo)itemList[i];
                        if (itemInfo.mapID == id)
                        {
                            itemInfo.ChangeSelectStatus(true);
                        }
                        else
                        {
                            itemInfo.ChangeSelectStatus(false);
                        }
                    }
                    break;
                }
            case ListType.Gift:
                {
                    for (int i = 0; i < itemList.Count; ++i)
                    {
                        LoveDate_GiftItemInfo itemInfo = (LoveDate_GiftItemInfo)itemList[i];
                        if (itemInfo.giftID == id)
                        {
                            itemInfo.ChangeSelectStatus(true);
                        }
                        else
                        {
                            itemInfo.ChangeSelectStatus(false);
                        }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Disables each entry's BoxCollider so NGUI clicks stop reaching it, which requires every
    /// entry to have a BoxCollider.
    /// </summary>
    public void LockAllButton()
    {
        for (int i = 0; i < itemList.Count; ++i)
        {
            switch (listType)
            {
                case ListType.Target:
                    {
                        LoveDate_TargetItemInfo itemInfo = (LoveDate_TargetItemInfo)itemList[i];
                        itemInfo.gameObject.GetComponent<BoxCollider>().enabled = false;
                        break;
                    }
                case ListType.Map:
                    {
                        LoveDate_MapItemInfo itemInfo = (LoveDate_MapItemInfo)itemList[i];
                        itemInfo.gameObject.GetComponent<BoxCollider>().enabled = false;
                        break;
                    }
                case ListType.Gift:
                    {
                        LoveDate_GiftItemInfo itemInfo = (LoveDate_GiftItemInfo)itemList[i];
                        itemInfo.gameObject.GetComponent<BoxCollider>().enabled = false;
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Range(0, Count) excludes Count, so each entry is equally likely to be picked. The list needs
    /// at least one entry for the chosen index to exist.
    /// </summary>
    public int GetRandom()
    {
        int selectId = 0;
        int random = Random.Range(0, itemList.Count);
        switch (listType)
        {
            case ListType.Target:
                {                    
                    LoveDate_TargetItemInfo itemInfo = (LoveDate_TargetItemInfo)itemList[random];
                    selectId = itemInfo.targetID;
                    break;
                }
            case ListType.Map:
                {
                    LoveDate_MapItemInfo itemInfo = (LoveDate_MapItemInfo)itemList[random];
                    selectId = itemInfo.mapID;
                    break;
                }
            case ListType.Gift:
                {
                    LoveDate_GiftItemInfo itemInfo = (LoveDate_GiftItemInfo)itemList[random];
                    selectId = itemInfo.giftID;
                    break;
                }
        }
        return selectId;
    }
}
