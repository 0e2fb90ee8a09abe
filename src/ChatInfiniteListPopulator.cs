/*
 * Feeds chat bubbles into an InfiniteListPopulator list. Each row's UI_ChatContentItem is filled
 * from GetItem's entry, cast to UI_ChatRoom.ChatDataMapping. SetDataList works out a count from
 * how many rows fit the panel before handing the data to InitTableView.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 聊天泡泡清單
/// </summary>
public class ChatInfiniteListPopulator : InfiniteListPopulator
{
	protected override void PopulateListSectionWithIndex(Transform item, int index)
	{
	}

    protected override void PopulateListItemWithIndex(Transform item, int dataIndex)
    {
        GameObject go = item.gameObject;

        UI_ChatContentItem itemContent = go.transform.GetComponent<UI_ChatContentItem>();
        itemContent.SetContent(GetItem(dataIndex) as UI_ChatRoom.ChatDataMapping);
    }

    public void SetDataList(ArrayList dataList, List<int> sectionList = null, bool bOnTop = false)
    {
        int dataCount = 0;
        if (!bOnTop)
        {
            float height = GetComponent<UIPanel>().baseClipRegion.w;
            int sheetCellCount = Mathf.FloorToInt(height / cellHeight);

            if (dataList.Count > sheetCellCount)
            {
                int sectionCount = (sectionList == null) ? 0 : sectionList.Count;
                // Example: a clip height of 500 with cellHeight 100 fits 5 rows, so 12 items and 2
                // sections give 9. With bOnTop set, or a list that fits, the count stays 0.
                dataCount = dataList.Count + sectionCount - sheetCellCount;
            }
        }
        InitTableView(dataList, sectionList, dataCount);
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
