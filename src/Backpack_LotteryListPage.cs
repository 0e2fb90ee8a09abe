/*
 * Builds a scrollable list of every lottery entry in one group, plus an optional main-reward row
 * taken from the opened item's gift fields. Initial first clears the rows from any earlier call.
 * It then has SetRewardPage choose layout 1 (main reward shown) or layout 0 (no main reward).
 * Last, it walks the lottery table in order and calls CreateBox for each matching record.
 * CreateBox reuses the template for the first row and clones it for the rest, and m_LotteryList
 * keeps every row so the next Clear can undo them. CloseUI fades the page out, and FadeOutFinish
 * then destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 2016/11/08 讀取抽抽樂清單，並且顯示所有很酷的奧獎
/// </summary>
public class Backpack_LotteryListPage : MonoBehaviour
{
	/// <summary>
	/// 2016/11/11 生成獎勵列表的母體
	/// </summary>
	[SerializeField]
	GameObject                      m_LotterySource;
    /// <summary>
    /// 2016/11/23 主獎列表
    /// </summary>
    [SerializeField]
    Backpack_LotteryListBox         m_RagularReward;
    /// <summary>
    /// Faded in at the end of Initial and faded out by CloseUI.
    /// </summary>
    [SerializeField]
	GameObject						m_FadeObj;
    /// <summary>
    /// 2016/11/23 調整列表ScrollView的Panel屬性
    /// </summary>
    [SerializeField]
    UIPanel                         m_Panel;
    /// <summary>
    /// 2016/11/23 調整鏡頭ScrollView的Draw屬性
    /// </summary>
    [SerializeField]
    UISprite                        m_Draw;
    /// <summary>
    /// 2016/11/23 調整標題屬性
    /// </summary>
    [SerializeField]
    Transform                       m_Title;
    /// <summary>
    /// 2016/11/23 標題位置
    /// </summary>
    [SerializeField]
    Vector3[]                       m_TitlePos;
    /// <summary>
    /// 2016/11/23 在有無主獎列表的情況下，列表的左下、右下座標值
    /// </summary>
    [SerializeField]
    Vector4[]                       m_PanelClipValue;
    /// <summary>
    /// 2016/11/23 列表切換時母體Prefab的位置
    /// </summary>
    [SerializeField]
    Vector3[]                       m_ItemPos;
    /// <summary>
    /// 2016/11/23 鏡頭的Y座標
    /// </summary>
    [SerializeField]
    float[]                         m_DrawPos;
    /// <summary>
    /// 2016/11/23 鏡頭的大小
    /// </summary>
    [SerializeField]
    int[]                           m_DrawSize;
    /// <summary>
    /// 2016/11/23 獎勵間距
    /// </summary>
    [SerializeField]
    int                             m_Interval = 94;

    /// <summary>
    /// 2016/11/09 獎勵列表
    /// </summary>
    List<Backpack_LotteryListBox> m_LotteryList = new List<Backpack_LotteryListBox>();

	/// <summary>
	/// 2016/11/08 取得所有的獎勵
	/// </summary>
	public void Initial(int iLotteryGroupID,S_Item_Tmp iItemTmp)
	{
        // Must run before any row is built, or rows from the previously shown group would stay on
        // screen.
        Clear();

        S_Item_Tmp iGiftTmp = GameDataDB.ItemDB.GetData(iItemTmp.GiftItem);
        // The main reward row appears only when the gift item resolves in ItemDB and the slot
        // exists; otherwise layout 0 is used.
        if (iGiftTmp != null && m_RagularReward != null)
        {
            m_RagularReward.gameObject.SetActive(true);
            m_RagularReward.Initial(iItemTmp.GiftItem, iItemTmp.GiftItemCountMin, iItemTmp.GiftItemCountMax, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
            SetRewardPage(1);
        }
        else
        {
            SetRewardPage(0);
        }

        int iDataSize = GameDataDB.ItemLotteryDataDB.GetDataSize();
        // Rewinds the table cursor so that the following GetDataByOrder calls start at the first
        // record; iDataSize bounds the walk.
        GameDataDB.ItemLotteryDataDB.ResetByOrder();
        // Counts rows that were actually built, not table records. CreateBox advances it only on
        // success, so rows stay contiguous even when records are skipped.
        int index = 0;
        for (int i = 0; i < iDataSize; i++)
		{
			S_ItemLotteryData_Tmp iTmp = GameDataDB.ItemLotteryDataDB.GetDataByOrder();
			if (iTmp != null && iTmp.Group.Equals(iLotteryGroupID))
			{
                CreateBox(iTmp, ref index);
			}
		}

		UIFade.FadeInFadeOut(m_FadeObj, null, null, null, true);
	}

    /// <summary>
    /// iIndex picks the same slot in m_PanelClipValue, m_DrawPos, m_DrawSize, m_TitlePos and
    /// m_ItemPos, so each of these arrays needs at least two entries for layout 1 to work.
    /// </summary>
    void SetRewardPage(int iIndex)
    {
        if (m_RagularReward != null)
        {
            m_RagularReward.gameObject.SetActive(iIndex > 0 ? true : false);
        }

        if (m_Panel != null)
        {
            m_Panel.baseClipRegion = m_PanelClipValue[iIndex];
        }

        if (m_Draw != null)
        {
            m_Draw.transform.localPosition = new Vector3(m_Draw.transform.localPosition.x, m_DrawPos[iIndex], 0);
            m_Draw.height = m_DrawSize[iIndex];
        }

        if (m_Title != null)
        {
            m_Title.localPosition = m_TitlePos[iIndex];
        }
        

        // The template is moved before any CreateBox call, so clones, which are placed relative to
        // the template, follow the chosen layout.
        m_LotterySource.transform.localPosition = m_ItemPos[iIndex];
    }

    /// <summary>
    /// Row 0 reuses the template in place. Row n is a clone shifted down by m_Interval * n; for
    /// example, with the default of 94, row 2 sits 188 units below the template.
    /// </summary>
    public void CreateBox(S_ItemLotteryData_Tmp iTmp, ref int iIndex)
    {
        Backpack_LotteryListBox iBox = null;
        if (iIndex.Equals(0))
        {
            iBox = m_LotterySource.GetComponent<Backpack_LotteryListBox>();
        }
        else
        {
            GameObject iSubBox = Instantiate(m_LotterySource) as GameObject;
            if (iSubBox != null)
            {
                // The clone goes under the template's parent, so it scrolls inside the same panel.
                iSubBox.transform.parent = m_LotterySource.transform.parent;
                iSubBox.transform.localPosition = m_LotterySource.transform.localPosition + new Vector3(0, -m_Interval * iIndex, 0);
                iSubBox.transform.localScale = Vector3.one;
                iBox = iSubBox.GetComponent<Backpack_LotteryListBox>();
            }
        }

        if (iBox != null)
        {
            iBox.Initial(iTmp.AwardGUID, iTmp.AwardCount, iTmp.AwardType);
            m_LotteryList.Add(iBox);
            ++iIndex;
        }
    }

    /// <summary>
    /// 2016/11/11 移除場上的獎勵母體
    /// </summary>
    void Clear()
	{
		if (m_LotteryList == null)
		{
			return;
		}

		// Element 0 is always the template, because CreateBox adds it first. It is therefore only
		// hidden so it can be reused, while every other element is a clone and is destroyed.
		for (int i = 0; i < m_LotteryList.Count; i++)
		{
			if (i.Equals(0))
			{
				m_LotteryList[i].gameObject.SetActive(false);
			}
			else
			{
				Destroy(m_LotteryList[i].gameObject);
			}
		}

		m_LotteryList.Clear();
	}

	public void CloseUI()
	{
		// FadeOutFinish is passed as the end handler, so the page is destroyed only after the
		// fade-out completes.
		UIFade.FadeInFadeOut(null,m_FadeObj,new UIFade.OnFadeEndHandler(FadeOutFinish),null,true);
	}

	public void FadeOutFinish(object iObj)
	{
		// Destroys the whole page object, not just m_FadeObj.
		if (gameObject != null)
		{
			Destroy(gameObject);			
		}		
	}
}
