/*
 * Opens and closes the VIP info window and the in-app purchase window, keeping one reference to
 * each and detecting existing copies by object name, and reads per-level VIP rule values from the
 * VIP level table. Closing the info window first reopens the purchase panel when that window
 * exists, then runs the callback given when the info window was added.
 */
using UnityEngine;

public class VipSystem
{
    public GameObject m_UI;
    public GameObject m_IAPUI;

    public VipSystem()
    {
    }

    //聯絡界面關閉的回呼接口
    private event Callback m_ActivityCallbak = null;

    public void AddVipInfoUI(Callback iCallback = null)
    {
        string uiName = "VipInfor";

        // Function switch 24 at 1 selects the reward variant; the chosen name also serves as the
        // object name checked below.
        if ( GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_24) == 1 )
        {
            uiName = "VipInfor_Reward";
        }
        else
        {
            uiName = "VipInfor";
        }

        GameObject activityMainWindows = GameObject.Find(uiName);
        if (activityMainWindows != null)
            return;

        GameObject newObj = ResourceManager.Instance.GetGameObjectPrefab(uiName);
        if (newObj == null)
            return;

        newObj = GameObject.Instantiate(newObj) as GameObject;
        newObj.name = uiName;
        m_UI = newObj;

        // A null callback keeps any earlier one; a non-null one replaces every earlier subscriber.
        // If the window already existed, the method returned above and the old callback stays.
        if (iCallback != null)
            m_ActivityCallbak = iCallback;
    }

    public void RemoveVipInfoUI()
    {
        // The purchase panel is reopened before the info window goes, so closing VIP info returns
        // to an open purchase window.
        if (m_IAPUI != null)
            OpenInAppPurchaseMainUI();

        if (m_UI != null)
        {
            GameObject.DestroyObject(m_UI);
            m_UI = null;

            // Cleared after running, so the callback fires at most once per add, and only when the
            // window was present.
            if (m_ActivityCallbak != null)
            {
                m_ActivityCallbak();
                m_ActivityCallbak = null;
            }
        }
    }

    public void AddInAppPurchaseUI()
    {
        SWDApplication.UniDebug(" 加入InAppPurchase UI");
        // Opening the purchase window always closes the info window first, which also runs its
        // callback.
        if (m_UI != null)
        {
            RemoveVipInfoUI();
        }

        GameObject activityMainWindows = GameObject.Find("InAppPurchase");
        // An existing window is reused by reopening its main panel instead of creating another.
        if (activityMainWindows != null)
        {
            OpenInAppPurchaseMainUI();
            return;
        }

        GameObject newObj = ResourceManager.Instance.GetGameObjectPrefab("InAppPurchaseRoot");
        if (newObj == null)
            return;

        newObj = GameObject.Instantiate(newObj) as GameObject;
        newObj.name = "InAppPurchase";
        m_IAPUI = newObj;
        SWDApplication.UniDebug(" 加入InAppPurchase UI Success");
    }

    public void RemoveInAppPurchaseUI()
    {
        if (m_IAPUI != null)
        {
            GameObject.DestroyObject(m_IAPUI);
            m_IAPUI = null;
        }
    }

    public void OpenInAppPurchaseMainUI()
    {
        // Expects m_IAPUI to be set; RemoveVipInfoUI checks it before calling.
        InAppPurchase_Manager iap = m_IAPUI.GetComponent<InAppPurchase_Manager>();

        if (iap == null)
            return;

        iap.OpenOrCloseMainPanel(true);

    }

    public int GetValue(ENUM_VipRuleType type, int vipLevel)
    {
        // With a defined maximum of 10, level 15 reads template 10 and level -1 reads template 0.
        vipLevel = Mathf.Clamp(vipLevel, 0, SentenceManager.GetDefineValueInt(14));

        S_VipLevel_Tmp levelDataTmp = GameDataDB.VipLevelDB.GetData(vipLevel);

        if (levelDataTmp == null)
        {
            SWDApplication.UniWarningDebug("ERROR:取某VIP等級的某類型定義值失敗，找不到VIP等級樣版!  樣版編號:" + vipLevel);
            return 0;
        }

        switch (type)
        {
            case ENUM_VipRuleType.BuyApCount:
                return levelDataTmp.BuyApCount;
            case ENUM_VipRuleType.BattleTimes:
                return levelDataTmp.BattleTimes;
            case ENUM_VipRuleType.VisitRewardTimes:
                return levelDataTmp.VisitRewardTimes;
            case ENUM_VipRuleType.TakeNoticeTimes:
                return levelDataTmp.TakeNoticeTimes;
            case ENUM_VipRuleType.ResetRule_Battle:
                return levelDataTmp.ResetRule_Battle;
            case ENUM_VipRuleType.ResetRule_Goods:
                return levelDataTmp.ResetRule_Goods;
            case ENUM_VipRuleType.ResetRule_Goods2:
                return levelDataTmp.ResetRule_Goods2;
            case ENUM_VipRuleType.ResetRule_TakeNotice:
                return levelDataTmp.ResetRule_TakeNotice;
            case ENUM_VipRuleType.ResetRule_TakeFans:
                return levelDataTmp.ResetRule_TakeFans;
            case ENUM_VipRuleType.RoleLevel_MaxFriend:
                return levelDataTmp.RoleLevel_MaxFriend;
            case ENUM_VipRuleType.RoleLevel_MaxAP:
                return levelDataTmp.RoleLevel_MaxAP;
            case ENUM_VipRuleType.BattleBonus:
                return levelDataTmp.BattleBonus; // 戰鬥勝利獎勵
            case ENUM_VipRuleType.WageBonus:
                return levelDataTmp.WageBonus; // 通告金獎勵
        }

        // Rule types without a case give 0, the same as a missing template.
        return 0; // switch結束
    }

    public int GetCurrVipLevelValue(ENUM_VipRuleType type)
    {
        return GetValue(type, SWDApplication.instance.roleSystem.GetVIPLevel());
    }

    /// <summary>
    /// 目前有沒有IAP界面
    /// </summary>
    /// <returns>True表示有，False表示沒有.</returns>
    public bool IsIAP_UI_Open()
    {
        // Uses only the kept reference; Unity's equality treats a destroyed object as null.
        if (m_IAPUI != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
