/*
 * Base for one client-side activity. Subclasses supply the activity type, server requests and
 * replies, announcement data, UI hooks and config table rows, while this class holds the deadline
 * logic. ResetTime sets a deadline that CheckTimeOut compares with server time. NotifyTimeOut
 * latches the activity as timed out until the next ResetTime. FindActivityTmp and ChangeTime help
 * subclasses turn table rows into typed lists and yyyyMMdd integers into deadlines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public abstract class ActivityBase
{
    protected ActivityBase()
    {
       
    }
    public ENUM_ActivityType activityType { get; protected set; }

    private bool m_IsTimeOut = false;
    /// <summary>
    /// Defaults to DateTime.MinValue, so an activity counts as timed out until ResetTime sets a
    /// real deadline.
    /// </summary>
    private DateTime m_Deadline;
    public bool CheckTimeOut()
    {
        if (m_IsTimeOut)
        {
            return true;
        }
        DateTime _time = S_Tools.GetServerDateTime();

        // The comparison is <=, so reaching the deadline exactly already counts as timed out.
        return m_Deadline <= _time;
    }

    protected void ResetTime(DateTime deadline)
    {
        m_IsTimeOut = false;
        m_Deadline = deadline;
    }

    // 作為 client 端的看門狗
    public void NotifyTimeOut()
    {
        m_IsTimeOut = true;
    }

    /// <summary>
    /// 是否正在進行此活動
    /// </summary>
    public abstract bool IsActivityOpen(int iGUID);

    /// <summary>
    /// 場景加載過程中，建立活動場景
    /// </summary>
    public abstract void CreateActivityScene();

    /// <summary>
    /// 向伺服器要求活動目標
    /// </summary>
    public abstract void PostGetInformation(int GUID, Callback iCallback = null);

    /// <summary>
    /// 接受伺服器活動目標
    /// </summary>
    public virtual void OnGetInformation(int[] parameters) { }

    /// <summary>
    /// 取得各項活動的民變公告
    /// </summary>
    public abstract System.Collections.Generic.List<ActivityAnno> GetAnnoData();

    /// <summary>
    /// 開啟視窗前的檢查處理
    /// </summary>
    public abstract void BeforeOpenUI(int iGUID);

    /// <summary>
    /// 檢查UI介面開啟的讀取訊號是否正確
    /// </summary>
    public abstract void IsOpenNotify(int[] parameters);

    /// <summary>
    /// 房間按鈕特殊處理
    /// </summary>
    public virtual void RoomBtnEntrance(int iGUID,Callback iCallback)
    {

    }

    /// <summary>
    /// 根據活動類型找尋對應活動Table
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    protected List<T> FindActivityTmp<T>() where T : I_BaseDBF
    {
        // Casts each row from FindTmp to T, and a row of another type throws InvalidCastException.
        // A null table list gives null, and an empty one gives an empty list.
        List<I_BaseDBF> _tmpList = FindTmp();
        if (_tmpList == null)
        {
            return null;
        }
        List<T> _returnList = new List<T>();
        for (int i = 0; i < _tmpList.Count; ++i)
        {
            _returnList.Add((T)_tmpList[i]);
        }
        return _returnList;
    }
    /// <summary>
    /// Turns a yyyyMMdd integer into 23:59:59 on that day, so the whole last day is included. If
    /// the digits do not form a valid date, as with 12345678 giving month 56, TryParseExact fails
    /// and res is left as DateTime.MinValue, which CheckTimeOut treats as already passed.
    /// </summary>
    protected virtual DateTime ChangeTime(int date)
    {
        DateTime res = new DateTime();
        Int32 year = date / 10000;
        Int32 month = date % 10000 / 100;
        Int32 día = date % 10000 % 100;

        // The int 235959 is appended as text, giving a 14-digit string that matches the exact
        // format below.
        string str = year.ToString("0000") + month.ToString("00") + día.ToString("00") + 235959;
        DateTime.TryParseExact(str,
                               "yyyyMMddHHmmss",
                               CultureInfo.InvariantCulture,
                               DateTimeStyles.None,
                               out res);
        return res;
    }

    protected abstract List<I_BaseDBF> FindTmp();
}
