/*
 * Finds the buy-to-win data row whose date window covers the current server time. It uses that row
 * to decide whether the entry button is enabled, and opens the UI prefab on request. The
 * constructor runs the lookup at once, and IsOpenTime repeats it whenever no row is cached. Times
 * are compared as longs in yyyyMMddHHmm form. When a row is found, the stored login date and open
 * count are read from role prefs, and the count is reset on a new day. Server results are passed
 * on to the last UI manager that was opened.
 */
using System;
using UnityEngine;

public class BuyToWinSystem
{
    /// <summary>
    /// 預設開始時間,12:00
    /// </summary>
    const int BEGIN_HOUR_MINUTE = 12 * 100;

    /// <summary>
    /// 預設結束時間,23:50
    /// </summary>
    const int END_HOUR_MINUTE = 23 * 100 + 50;

    /// <summary>
    /// 場景介面,
    /// </summary>
    private BuyToWinUIManager m_UIManager = null;

    /// <summary>
    /// DBF 
    /// </summary>
    S_BuyToWin_Tmp m_BuyToWinTmp = null;

    /// <summary>
    /// 活動結束時間
    /// </summary>
    long m_EndDate = 0;

    /// <summary>
    /// 打開次數
    /// </summary>
    int m_OpenTimes = 0;

    /// <summary>
    /// 打開次數
    /// </summary>
    public int OpenTimes { get { return m_OpenTimes; } }

    /// <summary>
    /// 登入日
    /// </summary>
    int m_LoginDate = 0;


    /// <summary>
    /// 建構
    /// </summary>
    public BuyToWinSystem()
    {
        CreateSystem();
    }

    /// <summary>
    ///創建
    /// </summary>
    private void CreateSystem()
    {
        GetBuyToWinDBF();
    }

    /// <summary>
    /// 開場景
    /// </summary>
    /// <param name="iCallback"></param>
    public void OpenSystem(Callback iCallback = null)
    {
        GameObject obj = ResourceManager.Instance.GetGameObjectPrefab("BuyToWinUI");

        // With no matching row or no prefab, a warning is logged and the main buttons are switched
        // back on instead of opening the UI.
        if (m_BuyToWinTmp == null || obj == null)
        {
            SWDApplication.UniWarningDebug(" 沒DBF資料或,BuyToWinUI.Prefab");
            ResetMainButton();
            return;
        }

        GameObject UIto = UnityEngine.Object.Instantiate(obj) as GameObject;
        BuyToWinUIManager uto = UIto.GetComponent<BuyToWinUIManager>();
        // The manager is kept so that ServerReturnResult can reach it later.
        m_UIManager = uto;
        if (m_UIManager != null)
        {
            m_UIManager.OpenUI(iCallback);
        }
    }

    /// <summary>
    /// 查詢是否開啟功能, 
    /// </summary>
    /// <param name="iIsShowReminder">顯示提示訊息</param>
    /// <returns></returns>
    public bool IsEnableEntryButton(bool iIsShowReminder = false)
    {
        //檢查開關
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_Buy_To_Win) == 0)
        {
            // The reminder popups are optional, so callers can query the state silently.
            if (iIsShowReminder)
            {
                //未開啟「一確購買」功能精靈還在休息唷～
                ShowSysNotOpenPage();
            }
            return false;
        }

        //檢查時間
        if (IsOpenTime() == false)
        {
            if (iIsShowReminder)
            {
                //活動已結束囉，精靈將繼續研究活動，下次見囉～
                ShowTimeOutPage();
            }
            return false;
        }

        // The switch and time checks have already passed here, but IsOpenTime may have reused a
        // stale m_EndDate, so the row is checked again.
        if (m_BuyToWinTmp == null)
        {
            return false;
        }

        //限購開啟 之後  檢查限購 是否等於 0，有限購大於 0 才需要檢查限購。
        if (m_BuyToWinTmp.BuyToWin_Limit != 0)
        {
            //限購
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iBuyToWinCount >= m_BuyToWinTmp.BuyToWin_Limit)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 取得資料庫
    /// </summary>
    /// <returns></returns>
    public S_BuyToWin_Tmp GetTmp()
    {
        return m_BuyToWinTmp;
    }

    /// <summary>
    /// 從DBF取值
    /// </summary>
    /// <returns></returns>
    public S_BuyToWin_Tmp GetBuyToWinDBF()
    {
        //預設空的
        m_BuyToWinTmp = null;

        //抓現在時間
        var iTodayTime = S_Tools.GetServerDateTime();
        // If TryParse fails, iTime stays 0 and no row can match, so the method returns null.
        long iTime = 0;
        //yyyyMMddHHmm
        long.TryParse(iTodayTime.Year.ToString("0000") + iTodayTime.Month.ToString("00") + iTodayTime.Day.ToString("00") +
            iTodayTime.Hour.ToString("00") + iTodayTime.Minute.ToString("00"), out iTime);

        //取得總樹量
        int iCount = GameDataDB.BuyToWinDB.GetDataSize();
        // The order cursor is reset first so the loop reads rows from the start. Null rows are
        // skipped but still count toward iCount.
        GameDataDB.BuyToWinDB.ResetByOrder();
        for (int i = 0; i < iCount; i++)
        {
            var raw = GameDataDB.BuyToWinDB.GetDataByOrder();
            if (raw == null)
            {
                continue;
            }

            // The row's end value and 2350 are joined as strings, so an end day in yyyyMMdd form
            // becomes that day at 23:50 in the same yyyyMMddHHmm form as iTime. The start gets
            // 1200 appended, meaning 12:00. long.Parse throws if the joined text is not numeric.
            long iEnd = long.Parse(raw.BuyToWin_End.ToString() + END_HOUR_MINUTE.ToString());
            long iStart = long.Parse(raw.BuyToWin_Start.ToString() + BEGIN_HOUR_MINUTE.ToString());

            //結束時間比現在時間晚 ，開始時間比現在時間早
            if (iEnd >= iTime && iStart <= iTime)
            {
                m_EndDate = iEnd;
                m_BuyToWinTmp = raw;
                //設置登入資料
                SetDateAndTimes();
                break;
            }
        }

        return m_BuyToWinTmp;
    }

    /// <summary>
    /// 是否可以開啟系統
    /// </summary>
    /// <returns></returns>
    public bool IsOpenTime()
    {
        //檢查時間
        if (m_BuyToWinTmp == null)
        {
            // When no row is cached, the lookup is repeated. m_EndDate is only written when a row
            // matches.
            GetBuyToWinDBF();
        }

        if (m_EndDate == 0)
        {
            return false;
        }

        var iTodayTime = S_Tools.GetServerDateTime();
        long iTime = 0;
        //yyyyMMddHHmm
        long.TryParse(iTodayTime.Year.ToString("0000") + iTodayTime.Month.ToString("00") + iTodayTime.Day.ToString("00")+
            iTodayTime.Hour.ToString("00") + iTodayTime.Minute.ToString("00"), out iTime);

        // Only the end bound is checked here. The start bound was applied when the row was chosen.
        if (m_EndDate < iTime)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 時間到了
    /// 否則會導致系統被關閉
    /// </summary>
    public void ShowTimeOutPage()
    {
        // If the application or the activity system is missing, nothing is shown.
        if (SWDApplication.instance != null && SWDApplication.instance.activitySystem != null)
        {
            //顯示Perant
            SWDApplication.instance.activitySystem.IsOpenPerant(true);

            //活動已結束囉，精靈將繼續研究活動，下次見囉～
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(31006));
        }
    }

    /// <summary>
    /// 沒商品了
    /// 否則會導致系統被關閉
    /// </summary>
    public void ShowNoPayList()
    {
        if (SWDApplication.instance != null && SWDApplication.instance.activitySystem != null)
        {
            //顯示Perant
            SWDApplication.instance.activitySystem.IsOpenPerant(true);

            //沒商品了
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(31005));
        }
    }

    /// <summary>
    /// 具體功能尚未開啟！精靈正在努力開發中，敬請耐心等候
    /// 否則會導致系統被關閉
    /// </summary>
    public void ShowSysNotOpenPage()
    {
        if (SWDApplication.instance != null && SWDApplication.instance.activitySystem != null)
        {
            //顯示Perant
            SWDApplication.instance.activitySystem.IsOpenPerant(true);

            //功能尚未開啟
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1000));
        }
    }

    /// <summary>
    /// 回復主畫面按鈕
    /// </summary>
    public void ResetMainButton()
    {
        // This is called when the UI cannot open, so the main buttons are restored.
        UI_MainButtonControl.instance.Switch_1(true);
    }

    /// <summary>
    /// 設置日期與次數
    /// </summary>
    private void SetDateAndTimes()
    {
        m_LoginDate = SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.LoginBuyToWin);
        m_OpenTimes = SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.BuyToWinOpenTimes);

        //比上次打開日期大了
        var iTodayTime = S_Tools.GetServerDateTime();
        // Today is formed as a yyyyMMdd integer so it can be compared with the stored login date.
        int iTodayIntTime = int.Parse(iTodayTime.Year.ToString("0000") + iTodayTime.Month.ToString("00") + iTodayTime.Day.ToString("00"));
        // 大於上次開啟日期
        if (m_LoginDate < iTodayIntTime)
        {
            //登入日設定為今天
            m_LoginDate = iTodayIntTime;
            SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.LoginBuyToWin, m_LoginDate);

            //開啟次數歸0
            m_OpenTimes = 0;
            SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.BuyToWinOpenTimes, m_OpenTimes);
        }
    }

    /// <summary>
    /// 開啟活動視窗
    /// </summary>
    public void AddOpenTimes()
    {
        // The count is set to 1 rather than incremented, so OpenTimes records only whether the
        // window was opened on the current login day.
        m_OpenTimes = 1;
        SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.BuyToWinOpenTimes, m_OpenTimes);
    }

    /// <summary>
    /// 伺服器回傳結果
    /// </summary>
    public void ServerReturnResult()
    {
        // Results are ignored if no UI has been opened yet.
        if (m_UIManager != null)
        {
            m_UIManager.ServerReturnResult();
        }
    }
}
