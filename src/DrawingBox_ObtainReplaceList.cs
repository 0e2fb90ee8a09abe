/*
 * Builds one row for each drawing-box entry, pairing the award's name with its alternate item name
 * and count. Rows are clones of a template row, stacked 50 units apart under the template's
 * parent. The whole list then fades in through UIFade.
 */
using UnityEngine;

/// <summary>
/// 替代品框的清單
/// </summary>
public class DrawingBox_ObtainReplaceList : MonoBehaviour
{
    /// <summary>
    /// 替代品框預製物
    /// </summary>
    [SerializeField]
    private DrawingBox_ObtainReplaceBox m_ReplacePrefab;

    /// <summary>
    /// 設置獲得獎勵
    /// </summary>
    /// <param name="drawingBoxDataGUIDs"></param>
    public void SetAwards( int[] drawingBoxDataGUIDs )
    {
        if(drawingBoxDataGUIDs == null )
            return;

        if (m_ReplacePrefab == null)
            return;

        for (int i = 0; i < drawingBoxDataGUIDs.Length; ++i )
        {
            S_DrawingBoxData_Tmp drawingBoxDataTmp = GameDataDB.DrawingBoxDataDB.GetData(drawingBoxDataGUIDs[i]);
            // An entry whose data, award template or alternate item is missing is skipped and gets
            // no row.
            if (drawingBoxDataTmp == null)
                continue;

            // Award types other than clothes and item keep an empty name, but they still get a row
            // when the alternate item exists.
            string girlName = string.Empty;
            if (drawingBoxDataTmp.AwardType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes)
            {
                S_Clothes_Tmp girlTmp = GameDataDB.ClothesDB.GetData(drawingBoxDataTmp.AwardGUID);
                if (girlTmp == null)
                    continue;

                girlName = girlTmp.Name;
            }
            else if (drawingBoxDataTmp.AwardType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item)
            {
                S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(drawingBoxDataTmp.AwardGUID);
                if (itemTmp == null)
                    continue;

                girlName = itemTmp.Name;
            }

            S_Item_Tmp alternateItemTmp = GameDataDB.ItemDB.GetData(drawingBoxDataTmp.AlternatesGUID);
            if (alternateItemTmp == null)
                continue;

            // 產生獎勵
            DrawingBox_ObtainReplaceBox drawingBoxObtainReplaceBox = Instantiate(m_ReplacePrefab) as DrawingBox_ObtainReplaceBox;
            drawingBoxObtainReplaceBox.transform.parent = m_ReplacePrefab.transform.parent;
            drawingBoxObtainReplaceBox.transform.localScale = Vector3.one;
            // The offset uses the input position i, so skipped entries leave gaps: if entry 1 is
            // skipped, entry 2 still sits at -100.
            drawingBoxObtainReplaceBox.transform.localPosition = m_ReplacePrefab.transform.localPosition + new Vector3(0f, -50f * i, 0);
            // Clones are activated explicitly, so they show even when the template object is
            // inactive.
            drawingBoxObtainReplaceBox.gameObject.SetActive(true);
            drawingBoxObtainReplaceBox.SetItemName(girlName, alternateItemTmp.Name, drawingBoxDataTmp.AlternatesCount);
        }

        // 淡出淡入
        UIFade.FadeInFadeOut(this.gameObject, null, null, null, true);
    }
}
