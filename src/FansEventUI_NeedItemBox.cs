/*
 * Shows one required item: its icon, its name and a count label coloured with NGUI colour tags.
 * The colour is either a normal colour or a shortage colour, both picked in the inspector. The two
 * SetCount overloads differ in input: one compares held against needed, and the other takes the
 * shortage flag from the caller.
 */
using UnityEngine;

public class FansEventUI_NeedItemBox : MonoBehaviour
{
    [SerializeField]
    private UISprite m_UISprItemIcon;
    [SerializeField]
    private UILabel m_UILabCount;
    [SerializeField]
    private UILabel m_UILabItemName;
    [SerializeField]
    private Color m_ShortageColor;
    [SerializeField]
    private Color m_NormalColor;


    /// <summary>
    /// 設置道具圖
    /// </summary>
    /// <param name="sprName"></param>
    /// <param name="atlas"></param>
    public void SetIcon(string sprName, UIAtlas atlas = null, int size = 88)
    {
        if (m_UISprItemIcon == null)
        {
            SWDApplication.UniWarningDebug("Warning:設置圖標顯示失敗，未設置圖標介面參照!");
            return;
        }

        if (atlas != null)
        {
            m_UISprItemIcon.atlas = atlas;
        }

        m_UISprItemIcon.spriteName = sprName;

        // The icon is forced square at the given size; the default of 88 applies when no size is
        // passed.
        m_UISprItemIcon.SetDimensions(size, size);
    }

    /// <summary>
    /// 設置數量
    /// </summary>
    /// <param name="hold"></param>
    /// <param name="need"></param>
    public void SetCount(int hold, int need)
    {
        
        if (m_UILabCount == null)
        {
            SWDApplication.UniWarningDebug("Warning:設置數量顯示失敗，未設置數量介面參照!");
            return;
        }

        // Only the held number takes the shortage colour. For hold 3 and need 5 the label reads a
        // shortage-coloured 3 followed by a normal-coloured /5. A hold of 5 or more shows both
        // parts in the normal colour. The trailing [-] is the NGUI markup that ends a colour.
        m_UILabCount.text = (hold >= need ? SWDApplication.ConvertColorToHexCode(m_NormalColor) : SWDApplication.ConvertColorToHexCode(m_ShortageColor)) + hold + SWDApplication.ConvertColorToHexCode(m_NormalColor) + "/" + need + "[-]";
    }

    /// <summary>
    /// 設置數量(直接代入是否缺少)
    /// </summary>
    /// <param name="need"></param>
    /// <param name="isShortage"></param>
    public void SetCount(int need, bool isShortage)
    {

        if (m_UILabCount == null)
        {
            SWDApplication.UniWarningDebug("Warning:設置數量顯示失敗，未設置數量介面參照!");
            return;
        }

        // Prints the needed amount alone, so in this form the label shows no held count.
        if (isShortage)
        {
            m_UILabCount.text = SWDApplication.ConvertColorToHexCode(m_ShortageColor) + need + "[-]";
        }
        else
        {
            m_UILabCount.text = SWDApplication.ConvertColorToHexCode(m_NormalColor) + need + "[-]";
        }
    }

    /// <summary>
    /// 設置道具名稱
    /// </summary>
    /// <param name="name"></param>
    public void SetName(string name)
    {
        if (m_UILabItemName == null)
        {
            SWDApplication.UniWarningDebug("Warning:設置道具名稱顯示失敗，未設置道具名稱介面參照!");
            return;
        }

        m_UILabItemName.text = name;
    }
}
