/*
 * Writes the player's level, AP, money and diamond values into their labels and fades the status
 * bar's root objects in or out. Each setter turns the number into text and silently skips a label
 * that is not assigned.
 */
using UnityEngine;

/// <summary>
/// 地圖介面管理器
/// </summary>
public class MapTableUIManager : MonoBehaviour
{
    // 等級
    [SerializeField]
    private UILabel uiLabLevel;
    // 目前攻擊力
    [SerializeField]
    private UILabel uiLabAPCurr;
    // 最大攻擊力
    [SerializeField]
    private UILabel uiLabAPMax;
    // 金額
    [SerializeField]
    private UILabel uiLabMoney;
    // 鑽石
    [SerializeField]
    private UILabel uiLabDiamond;

    /// <summary>
    /// StatusUISwitch fades every root object in this array together.
    /// </summary>
    [SerializeField]
    private GameObject[] statusUIContGOs;  //狀態列根物件陣列

    public void SetLevel(int level)
    {
        if (uiLabLevel != null)
            uiLabLevel.text = level.ToString();
    }

    /// <summary>
    /// 設置攻擊力
    /// </summary>
    /// <param name="ap"></param>
    public void SetAP(int ap, int maxAP)
    {
        // Current and maximum AP are written independently, so a missing max label still lets the
        // current value update.
        if (uiLabAPCurr != null)
        {
            uiLabAPCurr.text = ap.ToString();
        }

        if (uiLabAPMax != null)
        {
            uiLabAPMax.text = maxAP.ToString();
        }
    }

    /// <summary>
    /// 設置金額
    /// </summary>
    /// <param name="money"></param>
    public void SetMoney(int money)
    {
        if (uiLabMoney != null)
            uiLabMoney.text = money.ToString();
    }

    /// <summary>
    /// 設置鑽石
    /// </summary>
    /// <param name="diamond"></param>
    public void SetDiamond(int diamond)
    {
        if (uiLabDiamond != null)
        {
            uiLabDiamond.text = diamond.ToString();
        }
    }

    /// <summary>
    /// 狀態列顯示開關
    /// </summary>
    /// <param name="sw"></param>
    public void StatusUISwitch(bool sw)
    {
        // ON equals true, so false selects the fade-out case and true selects the fade-in case
        // below.
        const bool ON = true;

        switch (sw)
        {
            case false:// 關閉狀態列
                UIFade.FadeOutFadeIn(statusUIContGOs, null, null, null, 0.0f, true);
                break;
            case ON://開啟狀態列
                UIFade.FadeInFadeOut(statusUIContGOs, null, null, null, true);
                break;
            default:
                break;
        }//sw
    }
}
