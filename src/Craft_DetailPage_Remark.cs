/*
 * Fills the remark area of the craft detail page for one selected box. It sets a prefix chosen
 * from the box's role, then the name and note looked up from the item or clothes template by the
 * box's GUID and award type.
 */
using UnityEngine;

/// <summary>合成詳細頁備註區</summary>
public class Craft_DetailPage_Remark : MonoBehaviour
{
    #region SerializeField
    /// <summary>道具名稱文本標籤</summary>
    [SerializeField]
    private UILabel m_UILabItemName = null;
    /// <summary>道具備註文本標籤</summary>
    [SerializeField]
    private UILabel m_UILabItemRemark = null;
    /// <summary>道具前綴文本標籤</summary>
    [SerializeField]
    private UILabel m_UILabFront = null;
    #endregion

    #region Public Func
    /// <summary>
    /// A null box changes nothing, so the previous text stays on screen.
    /// </summary>
    public void SetData(Craft_DetailPage_BoxBase box)
    {
        if (box == null)
            return;
        SetFront(box.boxType);
        SetInfor(box.GUID, box.awardType);
    }

    /// <summary>設置道具備註</summary>
    /// <param name="type">目標物件類型</param>
    private void SetFront(Craft_DetailPage_BoxBase.ENUM_Type type)
    {
        if (m_UILabFront == null)
            return;
        // A role without a case leaves this empty, so the prefix label is blanked rather than
        // kept.
        string text = string.Empty;
        switch (type)
        {
            case (Craft_DetailPage_BoxBase.ENUM_Type.Consumable):
                text = SentenceManager.GetSystemSentence(29002);    //消耗品
                break;
            case (Craft_DetailPage_BoxBase.ENUM_Type.Necessity):
                text = SentenceManager.GetSystemSentence(29003);    //材料
                break;
            case (Craft_DetailPage_BoxBase.ENUM_Type.Product):
                text = SentenceManager.GetSystemSentence(29002);    //合成物
                break;
        }
        m_UILabFront.text = text;
    }
    /// <summary>設置道具備註內容</summary>
    /// <param name="GUID">目標物件編號</param>
    /// <param name="awardType">目標物件類型</param>
    private void SetInfor(int GUID, ENUM_DrawingBoxDataAwardType awardType)
    {
        // Only the Item and Clothes award types are handled. Any other type, and any failed
        // lookup, returns before writing, so the name and remark from the previous selection stay
        // shown.
        switch (awardType)
        {
            case (ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item):
                S_Item_Tmp item = GameDataDB.ItemDB.GetData(GUID);
                if (item == null)
                {
                    SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到道具樣版! 樣版編號:" + GUID);
                    return;
                }
                SetItemName(item.Name);
                SetRemark(item.Note);
                break;
            case (ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes):
                S_Clothes_Tmp clothes = GameDataDB.ClothesDB.GetData(GUID);
                if (clothes == null)
                {
                    SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到服飾樣版! 樣版編號:" + GUID);
                    return;
                }
                // The clothes part template must exist for the name and note to be set, even
                // though only the clothes template's fields are displayed.
                S_GirlClothesType_Tmp girlClothesType = GameDataDB.GirlClothesTypeDB.GetData(clothes.GetGirlClothesTypeGUID());
                if (girlClothesType == null)
                {
                    SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到服飾部位樣版! 樣版編號:" + clothes.GetGirlClothesTypeGUID());
                    return;
                }
                SetItemName(clothes.Name);
                SetRemark(clothes.Note);
                break;
        }
    }

    /// <summary>
    /// Null labels are skipped, so the area still works with any label left unassigned.
    /// </summary>
    private void SetItemName(string text)
    {
        if(m_UILabItemName != null)
        {
            m_UILabItemName.text = text;
        }
    }

    private void SetRemark(string text)
    {
        if(m_UILabItemRemark != null)
        {
            m_UILabItemRemark.text = text;
        }
    }

    /// <summary>清除</summary>
    public void Clear()
    {
        // Blanks the name and remark; the prefix label is not touched.
        SetItemName(string.Empty);
        SetRemark(string.Empty);
    }
    #endregion
}
