/*
 * One clickable award cell in the lottery's award row. SetItemContent stores the award type, ID,
 * count and click callback, then SetContentShow chooses the icon by type. Items read the item
 * table and show their count. Clothes read the clothes table plus the clothes-part table and show
 * no count. A click hands the cell itself to the callback, which DrawingBox_AwardsManager uses to
 * fill its detail panel and move the highlight through SetFocus.
 */
using UnityEngine;

/// <summary>
/// 抽獎獎項按鈕
/// </summary>
public class DrawingBox_AwardsBox : MonoBehaviour
{
    /// <summary>
    /// 委派改物件被按下時的代理型態
    /// </summary>
    public delegate void OnClickHandler(DrawingBox_AwardsBox box);
    /// <summary>
    /// 物件被按下時的委派物件
    /// </summary>
    private OnClickHandler m_OnClick;

    /// <summary>
    /// 獎項類型
    /// </summary>
    public int awardsType { get; private set; }
    /// <summary>
    /// 圖示ICON
    /// </summary>
    [SerializeField]
    private UISprite m_UISprICON;
    /// <summary>
    /// 數量
    /// </summary>
    [SerializeField]
    private UILabel m_UILabCount;
    /// <summary>
    /// 背景的焦點狀態物件
    /// </summary>
    [SerializeField]
    private GameObject m_FocusGO;
    /// <summary>
    /// 獎項編號
    /// </summary>
    public int GUID { get; private set; }
    /// <summary>
    /// 數量
    /// </summary>
    public int count { get; private set; }

    /// <summary>
    /// 設置內容
    /// </summary>
    public void SetItemContent(int type, int GUID, int count, OnClickHandler onClick)
    {
        // The callback is replaced on every call, so a reused cell only ever reports to its latest
        // owner.
        m_OnClick = onClick;

        this.awardsType = type;
        this.GUID = GUID;
        this.count = count;
        SetContentShow();
    }

    /// <summary>
    /// 設置內容的顯示
    /// </summary>
    private void SetContentShow()
    {
        // Any type other than item or clothes matches no case, and the icon and count keep what
        // they showed before.
        switch ((ENUM_DrawingBoxDataAwardType)awardsType)
        {
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item:
                S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(GUID);
                if (itemTmp == null)
                {
                    SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到道具樣版! 樣版編號:" + GUID);
                    // Returning on a missing template also leaves the earlier icon and count in
                    // place.
                    return;
                }
                SetICON(ResourceManager.Instance.GetUI(itemTmp.IconAtlas), itemTmp.IconSprite);
                SetCount(count);
                break;
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes:
                S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(GUID);
                if (clothesTmp == null)
                {
                    SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到服飾樣版! 樣版編號:" + GUID);
                    return;
                }
                // The clothes icon needs a second lookup: the part template found through the
                // clothes' part GUID supplies the sprite-name suffix.
                S_GirlClothesType_Tmp typeTmp = GameDataDB.GirlClothesTypeDB.GetData(clothesTmp.GetGirlClothesTypeGUID());
                if (typeTmp == null)
                {
                    SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到服飾部位樣版! 樣版編號:" + clothesTmp.GetGirlClothesTypeGUID());
                    return;
                }
                // The sprite name is the clothes' IconPath with the part's PositionIconName
                // appended to it.
                SetICON(ResourceManager.Instance.GetUI(clothesTmp.IconAtlas), clothesTmp.IconPath + typeTmp.PositionIconName);
                // Passing 0 blanks the count label, because SetCount writes an empty string for
                // anything not above zero.
                SetCount(0);
                break;
        }
    }

    /// <summary>
    /// 設置圖標
    /// </summary>
    private void SetICON(UIAtlas atlas, string sprName)
    {
        if (m_UISprICON == null)
        {
            return;
        }
        m_UISprICON.atlas = atlas;
        m_UISprICON.spriteName = sprName;
    }
    /// <summary>
    /// 設置道具數量
    /// </summary>
    private void SetCount(int count)
    {
        if (m_UILabCount == null)
        {
            return;
        }
        if (count > 0)
        {
            m_UILabCount.text = count.ToString();
        }
        else
        {
            m_UILabCount.text = string.Empty;
        }
    }

    /// <summary>
    /// 被按下時
    /// </summary>
    private void OnClick()
    {
        // The method is private and named OnClick so the NGUI event system can reach it by
        // message. With no callback set, a click does nothing.
        if (m_OnClick != null)
        {
            m_OnClick.Invoke(this);
        }
    }

    /// <summary>
    /// Shows or hides the background focus object; the manager turns it on for the selected cell
    /// and off for all the others.
    /// </summary>
    public void SetFocus(bool focus)
    {
        if (m_FocusGO != null)
        {
            m_FocusGO.SetActive(focus);
        }
    }
}
