using UnityEngine;

/// <summary>
/// 一鍵購買活動介面: 開啟時顯示活動的價格與限購次數, 購買成功後關閉
/// </summary>
public class BuyToWinUIManager : MonoBehaviour
{
    [SerializeField]
    GameObject m_UIObj;

    [SerializeField]
    UILabel m_PriceLabel;

    [SerializeField]
    UILabel m_LimitLabel;

    Callback m_FadeInFinish;

    /// <summary>
    /// 打開UI
    /// </summary>
    public void OpenUI(Callback iFadeInFinish)
    {
        m_FadeInFinish = iFadeInFinish;

        S_BuyToWin_Tmp tmp = SWDApplication.instance.buyToWinSystem.GetTmp();
        if (tmp == null || tmp.m_ValuPacks == null || tmp.m_ValuPacks.Count == 0)
        {
            //沒商品了
            SWDApplication.instance.buyToWinSystem.ShowNoPayList();
            SWDApplication.instance.buyToWinSystem.ResetMainButton();
            GameObject.Destroy(this.gameObject);
            return;
        }

        if (m_PriceLabel != null)
            m_PriceLabel.text = tmp.BuyToWin_Price.ToString();
        if (m_LimitLabel != null)
            m_LimitLabel.text = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iBuyToWinCount + "/" + tmp.BuyToWin_Limit;

        SWDApplication.instance.buyToWinSystem.AddOpenTimes();
        if (UI_MainButtonControl.instance != null)
        {
            UI_MainButtonControl.instance.Switch_1(false);
        }
        UIFade.FadeOutFadeIn(null, m_UIObj, FadeInFinish);
    }

    private void FadeInFinish(System.Object iObj)
    {
        if (m_FadeInFinish != null)
        {
            m_FadeInFinish();
            m_FadeInFinish = null;
        }
    }

    /// <summary>
    /// 伺服器回傳購買成功
    /// </summary>
    public void ServerReturnResult()
    {
        CloseUI();
    }

    public void CloseUI()
    {
        UIFade.FadeOutFadeIn(m_UIObj, null, FadeOutFinish);
    }

    private void FadeOutFinish(System.Object iObj)
    {
        SWDApplication.instance.buyToWinSystem.ResetMainButton();
        GameObject.Destroy(this.gameObject);
    }
}
