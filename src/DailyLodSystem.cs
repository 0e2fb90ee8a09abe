/*
 * Holds the state of the daily login screen and forwards open and close requests to its
 * DailyLodUIManager, which must be assigned through uiManager. A login flag is kept both in
 * isFirstLogin and in role prefs. Login days are mapped onto the reward table so the next clothes
 * reward and how many days remain until it can be found.
 */
using UnityEngine;

public class DailyLodSystem
{
    public class SpecialInfor
    {
        public int guid { get; set; }
        public int countdown { get; set; }
    }
    /// <summary>
    /// Set by GetSpecialInfor; null when no upcoming clothes reward was found.
    /// </summary>
    public SpecialInfor specialInfor { get; private set; }
    public DailyLodUIManager uiManager { private get; set; }
    public bool isAuto { get; set; }
    public bool isFirstLogin { get; set; }
    public AutoMessageSystem.OnMessageFinishedHandler onMessageFinished { get; private set; }

    /// <summary>
    /// 復原每日登入鎖定畫面
    /// </summary>
    /// <param name="isOpenReward">是否現在開啟獎勵介面</param>
    public void OnClickExitSystem(bool isOpenReward)
    {
        if (uiManager != null)
            uiManager.CloseUI(isOpenReward);
    }

    /// <summary>
    /// The field and the saved LoginShowFlag are written together by this pair so they stay in
    /// step.
    /// </summary>
    public void EnableLoginFlag()
    {
        isFirstLogin = true;
        SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.LoginShowFlag, 1);
    }
    public void DisableLoginFlag()
    {
        isFirstLogin = false;
        SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.LoginShowFlag, 0);
    }
    /// <summary>
    /// 檢查是否需要顯示每日登入畫面
    /// </summary>
    public bool CheckShowDialyLod()
    {
        // Either a first login with DialogueNewRole set or a saved LoginShowFlag shows the screen.
        if (isFirstLogin && SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.DialogueNewRole) != 0)
            return true;
        if (SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.LoginShowFlag) != 0)
            return true;
        return false;
    }
    /// <summary>
    /// 取得每日登入獎勵重疊日
    /// </summary>
    public int GetLoginRewardRecycleDays(int days)
    {
        // Days 1 to 728 map to themselves; later days loop through the last 28 entries, 729 to
        // 756. For example 757 gives 729, 784 gives 756 and 800 gives 744.
        if (days > 728)
        {
            days = (days - 728) % 28;
            if (days == 0)
                days = 28;
            days += 728;
        }
        return days;
    }
    /// <summary>
    /// 取得獎勵訊息
    /// </summary>
    public bool GetSpecialInfor()
    {
        int days = GetLoginRewardRecycleDays(SWDApplication.instance.roleSystem.GetRole_LoginDays());
        specialInfor = null;
        // Scans forward from today's mapped day to the end of the table, 756, for the first reward
        // that grants clothes; countdown is the days left, 0 when it is today's reward.
        for (int i = days; i <= 756; i++)
        {
            S_Reward_Tmp tmp = RewardManager.GetLoginRewardTmp(i);
            if (tmp == null)
                continue;
            if (tmp.ClothesGUID <= 0)
                continue;

            specialInfor = new SpecialInfor();
            specialInfor.guid = tmp.ClothesGUID;
            specialInfor.countdown = i - days;
            return true;
        }
        return false;
    }
    /// <summary>
    /// 確認啟鎖UI
    /// </summary>
    public void CheckEnableUI()
    {
        if (uiManager != null && uiManager.buttonIsActive)
            uiManager.AutoEnableUI();
    }
    /// <summary>
    /// 開啟系統UI
    /// </summary>
    /// <param name="isAuto">是否自動顯示（自動登入顯示不需要按按鈕）</param>
    /// <param name="onMessageFinished">結束委派事件</param>
    public void OpenSystemUI(bool isAuto, AutoMessageSystem.OnMessageFinishedHandler onMessageFinished = null)
    {
        this.onMessageFinished = onMessageFinished;
        if (uiManager != null)
            uiManager.OpenDailyUI(isAuto);
        else
            SWDApplication.UniWarningDebug("Warning:未設置介面管理實例!");
    }
    /// <summary>
    /// 若招領牌沒看過則開啟已完成招領牌
    /// </summary>
    public void CheckCanvassing()
    {
        if (uiManager != null)
            uiManager.CheckCanvassing();
    }
    /// <summary>
    /// 當不要直接進入全屏的特殊獎勵時，關閉頁面後離開特殊獎勵頁
    /// </summary>
    public void ExitSpecialPage()
    {
        if (uiManager != null)
            uiManager.ExitSpecialPage();
    }
}
