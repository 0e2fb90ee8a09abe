using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ClientRolesDate
{
    /// <summary>
    /// Day of the record as an integer: four-digit year, then two-digit month and day, so a later
    /// day always compares greater.
    /// </summary>
    public int date;
    public List<int> roles;  //已經完成的人物
    /// <summary>
    /// Set only by GetData; both Add overloads save under this key, so GetData must run before
    /// them.
    /// </summary>
    private ENUM_RolePrefsString m_Prefs;

    public ClientRolesDate()
    {

    }


    //請求存檔
    public void GetData(ENUM_RolePrefsString _prefs)
    {
        m_Prefs = _prefs;
        string _str = SWDApplication.instance.gsScript.RoleGetString(_prefs);
        // With nothing stored yet, start an empty list stamped with today's server day and store
        // it at once.
        if (string.IsNullOrEmpty(_str))
        {
            CreateNewDate();
            SaveDate(_prefs);
            return;
        }
        // JsonMapper builds a separate instance, so its fields are copied over; CheckDate then
        // clears them if the stored day has passed.
        ClientRolesDate temp = JsonMapper.ToObject<ClientRolesDate>(_str);
        date = temp.date;
        roles = temp.roles;
        CheckDate();
        SaveDate(_prefs);
        return;
    }

    //增加角色編號
    public void Add(int _roleID)
    {
        CheckDate();
        // Contains keeps each role ID at most once.
        if (!roles.Contains(_roleID))
        {
            roles.Add(_roleID);
        }
        SaveDate(m_Prefs);
    }

    public void Add(int[] _roleIDs)
    {
        // A null array changes nothing and skips the save.
        if (_roleIDs == null)
        {
            return;
        }
        CheckDate();
        for (int i = 0; i < _roleIDs.Length; i++ )
        {
            if (!roles.Contains(_roleIDs[i]))
            {
                roles.Add(_roleIDs[i]);
            }
        }        
        SaveDate(m_Prefs);
    }

    //取得當前角色數量
    public int GetRoleCount()
    {
        if (roles == null)
        {
            roles = new List<int>();
        }
        return roles.Count;
    }

    //重置
    void CreateNewDate()
    {
        DateTime _now = S_Tools.GetServerDateTime();
        int date_int = int.Parse(_now.Year.ToString("0000") + _now.Month.ToString("00") + _now.Day.ToString("00"));
        date = date_int;
        roles = new List<int>();
    }

    //每天要初始化計算
    void CheckDate()
    {
        DateTime _now = S_Tools.GetServerDateTime();
        int date_int = int.Parse(_now.Year.ToString("0000") + _now.Month.ToString("00") + _now.Day.ToString("00"));
        // Only a strictly earlier stored day resets; a stored day later than the server day is
        // kept as is.
        if (date < date_int)
        {
            CreateNewDate();
        }
        if (roles == null)
        {
            roles = new List<int>();
        }
    }

    //存檔
    void SaveDate(ENUM_RolePrefsString _prefs)
    {
        // The stored text is this object serialized as JSON, the same form GetData reads back.
        string _str = JsonMapper.ToJson(this);
        SWDApplication.instance.gsScript.RoleSetString(_prefs, _str);
    }

    //檢查是否有該角色完成記錄
    public bool CheckRecord(int roleID)
    {
        if (roles == null)
        {
            roles = new List<int>();
        }
        // A linear scan; unlike Add, it never resets an outdated day.
        for (int i = 0; i < roles.Count; i++)
        {
            if (roles[i] == roleID)
            {
                return true;
            }
        }
        return false;
    }
}
