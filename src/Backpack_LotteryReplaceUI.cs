/*
 * For each lottery-data GUID, clones m_ReplacePrefab into a row that shows the original award's
 * name next to the alternate item given in its place, with its count. The rows are stacked under
 * the prefab, and then the panel is faded in. An entry is skipped when its data, its award
 * template or its alternate item cannot be found.
 */
using UnityEngine;
using System.Collections.Generic;

public class Backpack_LotteryReplaceUI : MonoBehaviour 
{
    [SerializeField]
    Backpack_LotteryReplayceBox m_ReplacePrefab;
    public void SetAwards(List<int> iItemLotteryDataGUIDs)
    {
        if (iItemLotteryDataGUIDs == null)
        {
            return;
        }

        if (m_ReplacePrefab == null)
        {
            return;
        }

        for (int i = 0; i < iItemLotteryDataGUIDs.Count; i++)
        {
            S_ItemLotteryData_Tmp iTmpData = GameDataDB.ItemLotteryDataDB.GetData(iItemLotteryDataGUIDs[i]);

            if (iTmpData == null)
            {
                continue;
            }

            // Stays empty for award types other than clothes and item; the row is still built if
            // the alternate item resolves.
            string strAwardName = string.Empty;

            if (iTmpData.AwardType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes)
            {
                S_Clothes_Tmp iClothesTmp = GameDataDB.ClothesDB.GetData(iTmpData.AwardGUID);

                if (iClothesTmp == null)
                {
                    continue;
                }

                strAwardName = iClothesTmp.Name;
            }
            else if (iTmpData.AwardType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item)
            {
                S_Item_Tmp iItemTmp = GameDataDB.ItemDB.GetData(iTmpData.AwardGUID);

                if (iItemTmp == null)
                {
                    continue;
                }

                strAwardName = iItemTmp.Name;
            }

            S_Item_Tmp iAlternateTmp = GameDataDB.ItemDB.GetData(iTmpData.AlternatesGUID);

            if (iAlternateTmp == null)
            {
                continue;
            }

            Backpack_LotteryReplayceBox iBox = Instantiate(m_ReplacePrefab) as Backpack_LotteryReplayceBox;
            iBox.transform.parent = m_ReplacePrefab.transform.parent;
            iBox.transform.localScale = Vector3.one;
            // Rows step 50 units down by list position i, not by rows built, so a skipped entry
            // leaves a gap; for example, i = 2 places the row 100 units below the prefab.
            iBox.transform.localPosition = m_ReplacePrefab.transform.localPosition + new Vector3(0, -50 * i, 0);
            iBox.gameObject.SetActive(true);

            iBox.SetItemName(strAwardName, iAlternateTmp.Name, iTmpData.AlternatesCount);
            
        }

        UIFade.FadeInFadeOut(this.gameObject, null, null, null, true);
        
    }

    public void CloseUI()
    {
        // Only fades the panel out; cloned rows are not destroyed here.
        UIFade.FadeInFadeOut(null, this.gameObject, null, null, true);  
    }
}
