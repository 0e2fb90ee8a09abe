/*
 * Plays a fixed chain of startup messages, one step per EAutoMessage value in declaration order,
 * starting 0.25 seconds after the object is enabled. Each step either opens a window and passes
 * OnFinished, so closing that window advances the chain, or moves straight on through NextPlay.
 * The current step is static, so progress survives disabling and re-enabling the object until
 * ResetOrder puts it back at DailyLog. m_Playing stops a second Play from starting while a step is
 * still open.
 */
using UnityEngine;

public class AutoMessageSystem : MonoBehaviour {
    public static bool isNewGame = true;

    public static AutoMessageSystem instance
    {
        get;
        private set;
    }

    public enum EAutoMessage
    {
        DailyLog,
        Direct,
        Blessing,
        MastersAD,
        ActivityInfor,
        Teaching
    }

    /// <summary>
    /// Static cursor into the chain. NextPlay increments it, so the enum's declaration order is the
    /// playback order.
    /// </summary>
    private static EAutoMessage autoMessage = EAutoMessage.DailyLog;

    public delegate void OnMessageFinishedHandler(object obj);

    /// <summary>
    /// True while a step is running. NextPlay clears it before calling Play so the next step is not
    /// blocked.
    /// </summary>
    private bool m_Playing = false;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        Invoke("Play", 0.25f);
    }

    private void Play()
    {
        if (m_Playing == true) { return; }

        m_Playing = true;

        switch (autoMessage)
        {
            case EAutoMessage.DailyLog:
                // With this value at 0 the chain stops here without advancing, so the next enable
                // retries DailyLog.
                if (SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.DialogueNewRole) == 0)
                {
                    m_Playing = false;
                    return;
                }

                if (CheckShowDialyLod() == true)
                {
                    SWDApplication.instance.dailyLodSystem.OpenSystemUI(true, OnFinished);
                }
                else
                {
                    NextPlay();
                }
                break;
            case EAutoMessage.Direct:
                UI_SetupVIPItemWindows.ShowVIPItemMessage(OnFinished);
                break;
            case EAutoMessage.Blessing:
                UI_SetupBlessingWindows.ShowBlessingMessage(OnFinished);
                break;
            case EAutoMessage.MastersAD:
                CheckCanvassing();
                break;
            //Activity
            case EAutoMessage.ActivityInfor:
                CheckActivity();
                break;
            case EAutoMessage.Teaching:
                // This is the last step. It clears the flag but never advances, so the cursor
                // stays on Teaching and each later Play repeats only this check.
                m_Playing = false;
                SWDApplication.instance.roomSystem.CheckShowMessage();
                break;
        }
    }

    private void OnFinished(object obj)
    {
        NextPlay();
    }

    private void NextPlay()
    {
        m_Playing = false;
        // Play runs synchronously, so several skipped steps in a row recurse through NextPlay
        // within a single call.
        autoMessage++;
        Play();
    }

    public static void ResetOrder()
    {
        autoMessage = EAutoMessage.DailyLog;
    }


    /// <summary>
    /// 檢查每日誌是否要開啟
    /// </summary>
    private bool CheckShowDialyLod()
    {
        return SWDApplication.instance.dailyLodSystem.CheckShowDialyLod();
    }

    /// <summary>
    /// 檢查經紀人廣告 
    /// </summary>
    private void CheckCanvassing()
    {
        // The ad is only requested when isNewGame is false, CheckQuset finds no quest with iDBFID
        // 100, and gotAD is false. The request branch does not call NextPlay, so the chain waits
        // until PlayMastersAD is called.
        if (isNewGame == false && !CheckQuset() && !SWDApplication.instance.mastersSystem.gotAD)
        {
            if (MastersSystem.GetADRoleData || SWDApplication.instance.roleSystem.GetRole_Level() >= 3)
            {
                SWDApplication.instance.mastersSystem.isRequestAuto = true;
                SWDApplication.instance.mastersSystem.rightNowAD = true;
                JsonSlot_Masters.GetMastersHistory(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID(), ENUM_GetMastersHistoryType.ENUM_GetMastersHistoryType_Canvassing, 0);
            }
            else
            {
                NextPlay();
            }
        }
        else
        {
            NextPlay();
        }
    }

    public void PlayMastersAD()
    {
        // Opens the news page only when both the role data and the news manager exist, and
        // otherwise moves on to the next step.
        if (SWDApplication.instance.mastersSystem.autoRoleData != null && SWDApplication.instance.mastersSystem.newsManager != null)
        {
            SWDApplication.instance.mastersSystem.newsManager.OpenNewsPage(false, SWDApplication.instance.mastersSystem.autoRoleData, OnFinished);
        }
        else
        {
            NextPlay();
        }
    }


    /// <summary>
    /// 檢查Activity
    /// </summary>
    private void CheckActivity()
    {
        if (!CheckQuset() && SWDApplication.instance.roleSystem.GetRole_Level() >= 2 && SWDApplication.instance.activitySystem != null && SWDApplication.instance.activitySystem.entranceButton.haveAnyActivity)
        {
            SWDApplication.instance.activitySystem.OpenSystemUI(OnFinished);
        }
        else
        {
            NextPlay();
        }
    }

    private bool CheckQuset()
    {
        // Returns true when the player's quest dictionary holds an entry with iDBFID 100. Null
        // entries are skipped, and a null dictionary counts as false.
        var QuestData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData;
        if (QuestData == null) { return false; }
        foreach (S_QuestData sqd in QuestData.Values)
        {
            if (sqd == null) { continue; }
            if (sqd.iDBFID == 100) { return true; }
        }
        return false;
    }
}
