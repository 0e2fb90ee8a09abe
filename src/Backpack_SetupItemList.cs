/*
 * Builds and maintains one tab of the backpack grid. For its ItemType, it filters the player's
 * inventory against ItemDB templates, clones itemObject once for each matching entry, initializes
 * each Backpack_ItemInfo and lays out the grid. itemDic points at the role system's item
 * dictionary itself. itemInfoDic maps template IDs to the spawned entries, so Backpack_Manager can
 * refresh a count or trigger a selection by key. Start builds the list the first time. Each later
 * enable compares what is shown with the current inventory and either rebuilds from scratch or
 * only refreshes counts.
 */
using UnityEngine;
using System.Collections.Generic;


public class Backpack_SetupItemList : MonoBehaviour 
{
    /// <summary>
    /// The tab a list shows is chosen by the type field. These values are separate from the tab
    /// button indices used by Backpack_Manager.
    /// </summary>
    public enum ItemType
    {
        ItemType_All = 0,
        ItemType_Mix = 1,
        ItemType_Other = 2,
        ItemType_Use = 3,
    }

    public ItemType type;	//列表的道具類別
    /// <summary>
    /// The template that is cloned for each entry. Clones are placed under its parent, and the
    /// template itself is not tracked in itemObjectList.
    /// </summary>
    public GameObject itemObject;	
    public GameObject gridPanel;

    private List<GameObject> itemObjectList = new List<GameObject>();	//道具指標
    private Dictionary<int, S_ItemData> itemDic = new Dictionary<int, S_ItemData>();
    /// <summary>
    /// Keyed by the template ID passed to InitialItem, which is the key that UpdateItemCount and
    /// UpdateItemNote look up.
    /// </summary>
    private Dictionary<int, Backpack_ItemInfo> itemInfoDic = new Dictionary<int, Backpack_ItemInfo>();
    private bool isInitialDone = false; //初始化已完成，避免OnEnable()先於Unity Start()被調用后，導致不必要的重繪
    void Start()
    {
        SetUpItemList();
    }

    //UI每次激活時執行
    void OnEnable()
    {
        // Nothing happens until Start has built the list once.
        if (true == isInitialDone)
        {
            // A rebuild destroys every clone and clears both collections, so no stale entry
            // survives into the new list.
            if (GetNeedRenewItemList())
            {
                for (int i = 0; i < itemObjectList.Count; i++)
                {
                    NGUITools.Destroy(itemObjectList[i]);
                }
                itemObjectList.Clear();
                itemInfoDic.Clear();
                SetUpItemList();
            }
            else   
            {
                // Without a rebuild, only the counts are refreshed. An entry whose GUID is no
                // longer in the inventory is left unchanged here.
                for (int i = 0; i < itemObjectList.Count; i++)
                {
                    Backpack_ItemInfo itemInfo = itemObjectList[i].GetComponent<Backpack_ItemInfo>();

                    if (null != itemInfo)
                    {
                        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.ContainsKey(itemInfo.itemGUID))
                        {
                            itemInfo.RefreshItemCount(SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData[itemInfo.itemGUID].iCount);
                        }
                    }
                }
            }
        }
    }
    //初始化物品列表
    private void SetUpItemList()
    {
        // This is the role system's dictionary reference, not a copy, so later inventory changes
        // are visible through itemDic without a rebuild.
        itemDic = SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData;
        itemObjectList = new List<GameObject>();
        itemInfoDic = new Dictionary<int, Backpack_ItemInfo>();
        List<S_ItemData> itemList = new List<S_ItemData>();

        switch (type)
        {
            case ItemType.ItemType_All:
                {
                    foreach (KeyValuePair<int, S_ItemData> dictItem in itemDic)
                    {
                        // In every tab, inventory entries with no ItemDB template are skipped. The
                        // All tab also drops furniture.
                        if (null == GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID))
                        {
                            continue;
                        }

                        //家具
                        if(GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID).Type == ENUM_ItemType.ENUM_AbilityType_Furniture)
                        {
                            continue;
                        }
                        itemList.Add(dictItem.Value);
                    }
                }
                break;
            case ItemType.ItemType_Mix:
                {
                    // Mix items are ordered with usable ones first, meaning those whose owned
                    // count is at least CastItemCount. For example, owning 3 with a cost of 5 puts
                    // the item in the second group. Each group keeps the dictionary's iteration
                    // order.
                    List<S_ItemData> oTempcanUse = new List<S_ItemData>();
                    foreach (KeyValuePair<int, S_ItemData> dictItem in itemDic)
                    {
                        if (null == GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID))
                        {
                            continue;
                        }

                        if (GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID).Type == ENUM_ItemType.ENUM_AbilityType_Mix)
                        {
                            oTempcanUse.Add(dictItem.Value);
                        }
                    }

                    List<S_ItemData> oCanUse = new List<S_ItemData>();
                    List<S_ItemData> oCanNotUse = new List<S_ItemData>();

                    for (int i = 0; i < oTempcanUse.Count; i++)
                    {
                        if (oTempcanUse[i].iCount >= GameDataDB.ItemDB.GetData(oTempcanUse[i].iDBFID).CastItemCount)
                        {
                            oCanUse.Add(oTempcanUse[i]);
                        }
                        else
                        {
                            oCanNotUse.Add(oTempcanUse[i]);
                        }
                    }
                    
                    for (int i = 0; i < oCanUse.Count; i++)
                    {
                        itemList.Add(oCanUse[i]);
                    }

                    for (int i = 0; i < oCanNotUse.Count; i++)
                    {
                        itemList.Add(oCanNotUse[i]);
                    }

                }
                break;
            case ItemType.ItemType_Other:
                {
                    foreach (KeyValuePair<int, S_ItemData> dictItem in itemDic)
                    {
                        if (null == GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID))
                        {
                            continue;
                        }

                        if (GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID).Type == ENUM_ItemType.ENUM_AbilityType_Other)
                        {
                            itemList.Add(dictItem.Value);
                        }
                    }
                }
                break;
            case ItemType.ItemType_Use:
                {
                    //判斷功能開關開放抽獎盒子
                    if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_50) == 1)
                    {
                        foreach (KeyValuePair<int, S_ItemData> dictItem in itemDic)
                        {
                            if (null == GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID))
                            {
                                continue;
                            }
                            if (GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID).Type == ENUM_ItemType.ENUM_ItemType_Use ||
                               GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID).Type == ENUM_ItemType.ENUM_ItemType_Lottery )
                            {
                                itemList.Add(dictItem.Value);
                            }

                        }
                    }
                    //功能開關未開啟，就不顯示抽獎盒子在道具中
                    else
                    {
                        foreach (KeyValuePair<int, S_ItemData> dictItem in itemDic)
                        {
                            if (null == GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID))
                            {
                                continue;
                            }
                            if (GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID).Type == ENUM_ItemType.ENUM_ItemType_Use )
                            {
                                itemList.Add(dictItem.Value);
                            }

                        }

                    }

                }
                break;
        }

       
        for (int i = 0; i < itemList.Count; i++)
        {
            // Each clone goes under the template's parent with a scale of 1 and is activated, so
            // the grid can lay it out.
            GameObject spawnItem = Instantiate(itemObject) as GameObject;
            if (null != spawnItem)
            {
                spawnItem.transform.parent = itemObject.transform.parent;
                spawnItem.transform.localScale = new Vector3(1f, 1f, 1f);
                spawnItem.SetActive(true); 
                //generate UI Object
                itemObjectList.Add(spawnItem);
            }
            Backpack_ItemInfo info = spawnItem.GetComponent<Backpack_ItemInfo>();
            
            if (null != info)
            {
                // Entries are keyed by template ID, and Dictionary.Add throws if two inventory
                // entries share the same iDBFID.
                info.InitialItem(itemList[i].iDBFID, itemList[i].iCount );
                //generate Backpack_ItemInfo object and keep itemKey & index
                itemInfoDic.Add(itemList[i].iDBFID, info);
            }
        }

        // The layout runs once, after all entries are added. gridPanel must carry a UIGrid.
        gridPanel.GetComponent<UIGrid>().Reposition();
        gridPanel.SetActive(true);
        // The flag is set last, so OnEnable acts only after a full build has finished.
        isInitialDone = true;
    }

    //更新道具數量
    public void UpdateItemCount(int itemkey)
    {
        //在道具庫存中
        if (itemDic.ContainsKey(itemkey))
        {
            // An item that left the inventory keeps its grid entry and shows a count of 0 instead
            // of being removed.
            if (null != itemInfoDic && itemInfoDic.ContainsKey(itemkey))
            {
                itemInfoDic[itemkey].RefreshItemCount(itemDic[itemkey].iCount);
                SWDApplication.UniDebug("Update Item GUID : " + itemkey + " : Count : " + itemDic[itemkey].iCount);
            }
        }
        else//不在道具庫存中
        {
            if (null != itemInfoDic && itemInfoDic.ContainsKey(itemkey))
            {
                itemInfoDic[itemkey].RefreshItemCount(0);
            }
        }
    }

    //顯示選擇的道具資訊
    public void UpdateItemNote(int itemkey)
    {
        // ActiveOnClick runs only when the key is both still owned and shown in this list;
        // otherwise nothing happens.
        if (itemDic.ContainsKey(itemkey))
        {
            if (null != itemInfoDic && itemInfoDic.ContainsKey(itemkey))
            {
                itemInfoDic[itemkey].ActiveOnClick();
            }
        }
    }

    //每次進入刷新物件與否的判斷
    private bool GetNeedRenewItemList()
    {
        // The first check is whether any shown entry's itemGUID is gone from the inventory; if so,
        // a rebuild is needed.
        bool showFlag = false;
        for (int i = 0; i < itemObjectList.Count; i++)
        {
            Backpack_ItemInfo iteminfo = itemObjectList[i].GetComponent<Backpack_ItemInfo>();
            if (null != iteminfo && false == SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.ContainsKey(iteminfo.itemGUID))
            {
                showFlag = true;
            }
        }

        if (showFlag == true)
        {
            return true;
        }

        // The second check counts the items that would match now and compares that with the number
        // of shown entries. For example, 4 shown and 5 matching gives true. All uses the whole
        // inventory size, and Mix counts every Mix-type item whether usable or not.
        Dictionary<int, S_ItemData> itemDicTmp = SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData;
        int count = 0;
        switch (type)
        {
            case ItemType.ItemType_All:
                count = itemDicTmp.Count;
                break;
            case ItemType.ItemType_Mix:
                {
                    foreach (KeyValuePair<int, S_ItemData> dictItem in itemDicTmp)
                    {
                        if (null == GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID))
                        {
                            continue;
                        }

                        if (GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID).Type == ENUM_ItemType.ENUM_AbilityType_Mix)
                        {
                            ++count;
                        }
                    }
                }
                break;
            case ItemType.ItemType_Other:
                {
                    foreach (KeyValuePair<int, S_ItemData> dictItem in itemDicTmp)
                    {
                        if (null == GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID))
                        {
                            continue;
                        }

                        if (GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID).Type == ENUM_ItemType.ENUM_AbilityType_Other)
                        {
                            ++count;
                        }
                    }
                }
                break;
            case ItemType.ItemType_Use:
                {
                    //判斷功能開關開放抽獎盒子
                    if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_50) == 1)
                    {
                        foreach (KeyValuePair<int, S_ItemData> dictItem in itemDicTmp)
                        {
                            if (null == GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID))
                            {
                                continue;
                            }

                            if (GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID).Type == ENUM_ItemType.ENUM_ItemType_Use ||
                                GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID).Type == ENUM_ItemType.ENUM_ItemType_Lottery )
                            {
                                ++count;
                            }
                        }
                    }
                    // 未開放抽獎盒子功能
                    else
                    {
                        foreach (KeyValuePair<int, S_ItemData> dictItem in itemDicTmp)
                        {
                            if (null == GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID))
                            {
                                continue;
                            }

                            if (GameDataDB.ItemDB.GetData(dictItem.Value.iDBFID).Type == ENUM_ItemType.ENUM_ItemType_Use )
                            {
                                ++count;
                            }
                        }

                    }

                }
                break;
        }

        // Equal counts with no missing entries mean OnEnable only refreshes counts.
        if (itemObjectList.Count != count)
        {
            return true;
        }

        return false;

    }

}
