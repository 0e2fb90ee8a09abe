/*
 * Keeps a per-role list of evaluation grades keyed by work GUID and stores the whole object as
 * JSON in a role string preference. GetSavaData must run first, since it records the preference
 * key that CheckData, AddData and SetEvaluation later save to. CheckData syncs the list to a given
 * GUID set, AddData only appends missing GUIDs, and SetEvaluation only raises a stored grade.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClientEvaluation
{
    public class EachData
    {
        public int workGUID;

        // 评价
        public ENUM_GameEvaluation currEvaluation;
    }

    public List<EachData> datas = null;

    /// <summary>
    /// Holds its default value until GetSavaData sets it, so earlier saves write under that default
    /// key.
    /// </summary>
    private ENUM_RolePrefsString m_Prefs;

    public ClientEvaluation()
    {
    }

    public void GetSavaData(ENUM_RolePrefsString _prefs)
    {
        this.m_Prefs = _prefs;

        string value = SWDApplication.instance.gsScript.RoleGetString(_prefs);

        if (string.IsNullOrEmpty(value))
        {
            CreateNewDate();
            SaveDate(_prefs);
        }
        else
        {
            // Only the datas list of the parsed instance is taken over.
            ClientEvaluation temp = LitJson.JsonMapper.ToObject<ClientEvaluation>(value);

            this.datas = temp.datas;
            // Saves even right after loading, so the stored string is rewritten from this object's
            // current state.
            SaveDate(_prefs);
        }
    }

    // 创建新数据
    private void CreateNewDate()
    {
        this.datas = new List<EachData>();
    }

    // 保存数据
    private void SaveDate(ENUM_RolePrefsString _prefs)
    {
        string value = LitJson.JsonMapper.ToJson(this);

        SWDApplication.instance.gsScript.RoleSetString(_prefs, value);
    }

    // 检查数据
    public void CheckData(List<int> workGUIDs)
    {
        if (workGUIDs == null)
        {
            return;
        }

        if (this.datas == null)
        {
            CreateNewDate();
        }

        // 清除当前没有的记录
        for (int i = this.datas.Count - 1;i >= 0 ; i--)
        {
            if(workGUIDs.Contains( this.datas[i].workGUID) == false)
            {
                this.datas.RemoveAt(i);
            }
        }

        // 不足的记录
        for (int i = 0; i < workGUIDs.Count; i++)
        {
            // Also keeps a GUID repeated in the input from being added twice.
            if(HaveData(workGUIDs[i]) == true)
            {
                continue;
            }

            EachData temp = new EachData();

            temp.workGUID = workGUIDs[i];
            temp.currEvaluation = ENUM_GameEvaluation.ENUM_GameEvaluation_0;

            this.datas.Add(temp);
        }

        SaveDate(m_Prefs);
    }

    public void AddData(List<int> workGUIDs)
    {
        if (workGUIDs == null)
        {
            return;
        }

        if (this.datas == null)
        {
            CreateNewDate();
        }

        for (int i = 0; i < workGUIDs.Count; i++)
        {
            if (HaveData(workGUIDs[i]) == true)
            {
                continue;
            }

            EachData temp = new EachData();

            temp.workGUID = workGUIDs[i];
            temp.currEvaluation = ENUM_GameEvaluation.ENUM_GameEvaluation_0;

            this.datas.Add(temp);
        }

        SaveDate(m_Prefs);
    }

    // 是否有此数据
    private bool HaveData(int workGUID)
    {
        if (this.datas == null)
        {
            return false;
        }

        for (int i = this.datas.Count - 1; i >= 0;i--)
        {
            if (this.datas[i].workGUID == workGUID)
            {
                return true;
            }
        }

        return false;
    }

    private EachData this[int workGUID]
    {
        get
        {
            if (this.datas == null)
            {
                return null;
            }

            // Find returns the first match, or null when none matches.
            return this.datas.Find(c => { return c.workGUID == workGUID; });
        }
    }

    // 获取本作品的记录
    private EachData GetEachData(int workGUID)
    {
        if (this.datas == null)
        {
            return null;
        }

        return this.datas.Find(c => { return c.workGUID == workGUID; });
    }

    /// <summary>
    /// 获取本作品的评估等级
    /// </summary>
    public ENUM_GameEvaluation GetEvaluation(int workGUID)
    {
        EachData temp = GetEachData(workGUID);

        if (temp != null)
        {
            return temp.currEvaluation;
        }

        // An unknown GUID gives the same grade as a new entry, so callers cannot tell them apart.
        return ENUM_GameEvaluation.ENUM_GameEvaluation_0;
    }

    /// <summary>
    /// 设置本作品的评估等级
    /// </summary>
    public void SetEvaluation(int workGUID, ENUM_GameEvaluation evaluation)
    {
        EachData temp = GetEachData(workGUID);

        if (temp == null)
        {
            // An unknown GUID creates no entry and triggers no save.
            return;
        }

        // Compares enum values, so a lower or equal grade is ignored, though the data is still
        // saved.
        if (temp.currEvaluation < evaluation)
        {
            temp.currEvaluation = evaluation;
        }

        SaveDate(m_Prefs);
    }

}
