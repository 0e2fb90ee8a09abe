/*
 * Fills one item slot from the item template table. SetAwards looks up the item ID and hides the
 * whole object if there is no template. Otherwise it shows the object and writes the icon, name
 * and count, and passes the ID to the explain button tagged as an item award. Each setter returns
 * quietly when its widget reference is unassigned.
 */
using UnityEngine;

public class DrawingBox_Append : MonoBehaviour
{
    [SerializeField]
    private UISprite m_UISprICON;
    [SerializeField]
    private UILabel m_UILabItemName;
    [SerializeField]
    private UILabel m_UILabCount;
    [SerializeField]
    private ItemExplainButton m_ExplainButton;
    /// <summary>
    /// 設置內容
    /// </summary>
    public void SetAwards(int itemGUID, int count = 1)
    {
        S_Item_Tmp tmp = GameDataDB.ItemDB.GetData(itemGUID);
        if (tmp == null)
        {
            SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到道具樣版! 樣版編號:" + itemGUID);
            // Deactivating the object keeps the slot from showing whatever icon and name it held
            // before.
            Switch(false);
            return;
        }
        Switch(true);
        SetICON(ResourceManager.Instance.GetUI(tmp.IconAtlas), tmp.IconSprite);
        SetItemName(tmp.Name);
        SetItemCount(count);
        if (m_ExplainButton != null)
        {
            m_ExplainButton.SetData(itemGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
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
    /// 設置道具名稱
    /// </summary>
    private void SetItemName(string name)
    {
        if (m_UILabItemName == null)
        {
            return;
        }
        m_UILabItemName.text = name;
    }

    private void Update()
    {

    }
    /// <summary>
    /// 設置數量
    /// </summary>
    private void SetItemCount(int count)
    {
        if (m_UILabCount == null)
        {
            return;
        }
        // With the default count of 1 the label reads "1"; zero or negative counts leave the label
        // blank.
        if (count > 0)
        {
            m_UILabCount.text = count.ToString();
        }
        else
        {
            m_UILabCount.text = string.Empty;
        }
    }

    private void Switch(bool sw)
    {
        gameObject.SetActive(sw);
    }
}
