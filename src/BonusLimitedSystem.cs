/*
 * Gates a limited-time bonus activity on function switch 51, the activity table's date ranges and
 * an opened-today flag kept in role prefs. The constructor resets the flag when the stored day is
 * older than today, then collects the rows active right now and the latest end time seen.
 * OpenSystem instantiates the UI only if the switch, the rows, the prefab and IsOpenTime all pass;
 * otherwise it re-enables the main button. Opening sets the flag that OpenTimes reports.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusLimitedSystem
{
    #region private
    /// <summary>
    /// Appended to table day values so they compare with the seconds-format server time; together
    /// the two constants make each range cover its whole first and last day, inclusive.
    /// </summary>
    private const string BEGIN_HOUR_MINUTE = "000000";
    private const string END_HOUR_MINUTE = "235959";
    private ActivityBonusManage m_UIManager;
    private List<S_ActivityBonusLimited_Tmp> m_BonusLimitedTmps = new List<S_ActivityBonusLimited_Tmp>();
    /// <summary>
    /// Largest end value over every table row, expired ones included; at 0 IsOpenTime is false.
    /// </summary>
    private long m_EndDate;
    private int m_OpenTimes;
    private int m_LoginDate;
    #endregion
    #region public
    public BonusLimitedSystem()
    {
        SetDateAndTimes();
        GetTmpList();
    }
    public int OpenTimes
    {
        get { return m_OpenTimes; }
    }
    public string BeginTime
    {
        get { return BEGIN_HOUR_MINUTE; }
    }
    public string EndTime
    {
        get { return END_HOUR_MINUTE; }
    }
    public void OpenSystem(Callback iCallback = null)
    {
        GameObject initPrefab = ResourceManager.Instance.GetGameObjectPrefab("ActivityBonusLimited");
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_51) == 0 ||
            m_BonusLimitedTmps == null ||
            m_BonusLimitedTmps.Count == 0 ||
            initPrefab == null ||
            !IsOpenTime())
        {
            SWDApplication.UniWarningDebug(" 沒DBF資料或,ActivityBonusLimited.Prefab");
            ResetMainButton();
            return;
        }

        GameObject obj = (GameObject.Instantiate(initPrefab) as GameObject);
        ActivityBonusManage script = obj.GetComponent<ActivityBonusManage>();
        m_UIManager = script;
        if (m_UIManager != null)
        {
            AddOpenTimes();
            m_UIManager.OpenUI(iCallback);           
        }
    }
    void SetDateAndTimes()
    {
        m_LoginDate = SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.BonusLimitedDate);
        m_OpenTimes = SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.BonusLimitedTimes);
        int todayDate = S_Tools.GetServerDateFormatForDay();
        // A stored day earlier than today starts a new day, so the open count is reset and saved.
        if (m_LoginDate < todayDate)
        {
            m_LoginDate = todayDate;
            SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.BonusLimitedDate, m_LoginDate);
            m_OpenTimes = 0;
            SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.BonusLimitedTimes, m_OpenTimes);
        }

    }
    public void AddOpenTimes()
    {
        // Sets the count to 1 rather than incrementing, so it only records that the UI was opened
        // today.
        m_OpenTimes = 1;
        SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.BonusLimitedTimes, m_OpenTimes);
    }
    public bool IsEnableEntryButton()
    {
        if (!IsOpenTime())
        {
            return false;
        }
        if (m_BonusLimitedTmps == null ||
            m_BonusLimitedTmps.Count == 0)
        {
            return false;
        }
        return true;
    }
    public List<S_ActivityBonusLimited_Tmp> GetTmpList()
    {
        SetTmpList();
        return m_BonusLimitedTmps;
    }
    public bool IsOpenTime()
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_51) == 0)
        {
            return false;
        }

        if (m_EndDate == 0)
        {
            return false;
        }
        long todayStringDate = S_Tools.GetServerDateFormatForSecond();

        if (m_EndDate < todayStringDate)
        {
            return false;
        }
        return true;
    }
    public void SetTmpList()
    {
        m_BonusLimitedTmps.Clear();
        // Resets the ordered cursor so GetDataByOrder walks the table from its start.
        GameDataDB.ActivityBonusLimitedDB.ResetByOrder();
        int count = GameDataDB.ActivityBonusLimitedDB.GetDataSize();
        for (int index = 0; index < count; index++)
        {
            S_ActivityBonusLimited_Tmp data = GameDataDB.ActivityBonusLimitedDB.GetDataByOrder();
            long todaySec = S_Tools.GetServerDateFormatForSecond();
            long end = long.Parse(data.End_Date.ToString() + END_HOUR_MINUTE);
            long begin = long.Parse(data.Begin_Date.ToString() + BEGIN_HOUR_MINUTE);
            // m_EndDate is never cleared here, so it only grows across calls.
            if (m_EndDate <= end)
            {
                m_EndDate = end;
            }
            // Both bounds are inclusive, so a row is active from the first second of its begin day
            // through the last second of its end day.
            if (end >= todaySec && begin <= todaySec)
            {
                m_BonusLimitedTmps.Add(data);
            }

        }

    }
    public void ResetMainButton()
    {
        // The main button is touched only when its control instance exists.
        if (UI_MainButtonControl.instance != null)
        {
            UI_MainButtonControl.instance.Switch_1(true);
        }

    }
    #endregion
}
