/*
 * Keeps a per-day list of social records in role-scoped string storage as JSON written by LitJson.
 * GetData reads the stored string for a key, or creates a starting state and saves it at once. Add
 * and Less first call CheckDateUpdate, which empties the list when the stored day is before the
 * current server day, and then save under the key that GetData recorded. CheckDate only reports
 * whether the stored day is the current server day or later, without changing anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClientRolesSocialDate
{
    /// <summary>
    /// Day stamp built as the four-digit year, two-digit month and two-digit day joined into one
    /// int, so a later day always compares greater.
    /// </summary>
    public int date;
    /// <summary>
    /// Records for the day in date; CreateNowDate replaces it with an empty list whenever the day
    /// changes.
    /// </summary>
    public List<S_SocialData> roles;

    /// <summary>
    /// 存取用的Key
    /// </summary>
    private ENUM_RolePrefsString m_Prefs;

    /// <summary>
    /// 次數重置時間 hour 以整數輸入的 小於24
    /// </summary>
    private int m_Hour;

    /// <summary>
    /// JsonMapper.ToObject in GetData creates instances of this type through this parameterless
    /// constructor.
    /// </summary>
    public ClientRolesSocialDate() { }

    public ClientRolesSocialDate(ENUM_RolePrefsString _prefs, int hour)
    {
        // GetData runs before m_Hour is set, and may already save the starting state to storage.
        GetData(_prefs);
        m_Hour = hour;
    }

    public void GetData(ENUM_RolePrefsString _prefs)
    {
        m_Prefs = _prefs;

        // A null or empty string means nothing has been stored yet under this key.
        string str = SWDApplication.instance.gsScript.RoleGetString(_prefs);
        if (string.IsNullOrEmpty(str))
        {
            CreateOriginalDate();
            // Saving right away means later loads of the same key find a stored value.
            SaveDate(_prefs);
            return;
        }
        // Parsed into a temporary instance and only date and roles are copied over, so m_Prefs
        // keeps the key set above.
        ClientRolesSocialDate SocialDate = LitJson.JsonMapper.ToObject<ClientRolesSocialDate>(str);
        date = SocialDate.date;
        roles = SocialDate.roles;
    }

    /// <summary>
    /// 建立初始化時間
    /// </summary>
    private void CreateOriginalDate()
    {
        DateTime dtNow = S_Tools.GetServerDateTime();
        // The fixed starting day is lower than any current day, so CheckDate returns false and the
        // first Add or Less resets the list.
        int iDate = int.Parse("1970" + "01" + "01");
        date = iDate;
        roles = new List<S_SocialData>();
    }

    /// <summary>
    /// 增
    /// </summary>
    /// <param name="_role"></param>
    public void Add(S_SocialData _role)
    {
        if (_role == null) return;
        // Runs before the change so that a list left over from an earlier day is cleared first.
        CheckDateUpdate();
        // Entries already found by List.Contains are not added twice.
        if (!roles.Contains(_role))
        {
            roles.Add(_role);
        }
        // Saves even when nothing was added.
        SaveDate(m_Prefs);
    }

    /// <summary>
    /// 增
    /// </summary>
    /// <param name="_roles"></param>
    public void Add(S_SocialData[] _roles)
    {
        if (_roles == null) return;
        CheckDateUpdate();
        for (int i = 0; i < _roles.Length; i++)
        {
            // Null entries are skipped; the whole batch is saved once after the loop.
            if (_roles[i] == null) continue;
            if (!roles.Contains(_roles[i]))
            {
                roles.Add(_roles[i]);
            }
        }
        SaveDate(m_Prefs);
    }

    /// <summary>
    /// 減
    /// </summary>
    /// <param name="_role"></param>
    public void Less(S_SocialData _role)
    {
        if (_role == null) return;
        CheckDateUpdate();
        // Remove drops only the first matching entry.
        if (roles.Contains(_role))
        {
            roles.Remove(_role);
        }
        SaveDate(m_Prefs);
    }

    /// <summary>
    /// 確認日期是否更新
    /// </summary>
    private void CheckDateUpdate()
    {
        DateTime dtNow = S_Tools.GetServerDateTime();
        int iNow = int.Parse(dtNow.Year.ToString("0000") + dtNow.Month.ToString("00") + dtNow.Day.ToString("00"));
        // A stored day later than the current one (server clock behind) is kept as it is.
        if (date < iNow)
        {
            CreateNowDate();
        }

        // Covers stored JSON that produced no roles list.
        if (roles == null)
        {
            roles = new List<S_SocialData>();
        }
    }

    /// <summary>
    /// 更新時間
    /// </summary>
    private void CreateNowDate()
    {
        DateTime dtNow = S_Tools.GetServerDateTime();
        int iDate = int.Parse(dtNow.Year.ToString("0000") + dtNow.Month.ToString("00") + dtNow.Day.ToString("00"));
        date = iDate;
        roles = new List<S_SocialData>();
    }

    /// <summary>
    /// 將時間存入
    /// </summary>
    /// <param name="_prefs"></param>
    private void SaveDate(ENUM_RolePrefsString _prefs)
    {
        // The whole object is serialized, so the public fields date and roles are what gets
        // stored.
        string str = LitJson.JsonMapper.ToJson(this);
        SWDApplication.instance.gsScript.RoleSetString(_prefs, str);
    }

    /// <summary>
    /// 常態化確認 資料時間
    /// </summary>
    public bool CheckDate()
    {
        DateTime dtNow = S_Tools.GetServerDateTime();
        int iNow = int.Parse(dtNow.Year.ToString("0000") + dtNow.Month.ToString("00") + dtNow.Day.ToString("00"));
        // True means the stored list belongs to the current server day.
        return date >= iNow;
    }
}
