/*
 * Holds one row of the notice config table as public fields and derives display text, costs and
 * totals from them. GetNoticeTotalCountString picks a system sentence template according to
 * NoteObject and formats TotalCount into it. GetChangeWord and GetChangeType scan the fifteen
 * skill fields in one fixed order and report the nonzero ones, as display words and as enum values
 * respectively. GetExtendCostDiamond scales BreachDiamond by a configured float and rounds up.
 * GetTotalExp sums the five experience fields, and IsIndefinite treats a zero duration as
 * unlimited.
 */
using System.Collections.Generic;
using UnityEngine;

// 通告

public class S_Notice_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;                   // 唯一流水号
    public int Type;                    // 通告类型，Etc1_NoticeType
    public int NoticeFlag;              // 通告标识，比如房间通告，如果部分通告同时只能存在一个，则和标识相与后，不为0为存在
    public string Name;                 // 通告名字
    public int CompanyGUID;             // 通告归属公司，1：A公司； 2：P公司
    public int OpenLevel;               // 开启等级
    public ENUM_WeekType OpenWeekDay;   // 开启星期
    /// <summary>
    /// IsIndefinite reads only this field: exactly 0 means unlimited, and any other value, negative
    /// included, is a finite duration.
    /// </summary>
    public int Limites;                 // 持续时间，0 表示无限

    /// <summary>
    /// Passed as the single format argument to whichever sentence template
    /// GetNoticeTotalCountString selects.
    /// </summary>
    public int TotalCount;              // 总报名人数
    public int CountPerHour;            // 每小时报名人数
    /// <summary>
    /// Chooses the template in GetNoticeTotalCountString; values outside the listed groups keep the
    /// default sentence 10025.
    /// </summary>
    public ENUM_NoticeTargetType NoteObject;            // 投递对象，比如粉丝通告，偶像活动通告…
    public int Difficulty;              // 通告难度

    public string Note;                 // 通告细节
    public int CostAP;                  // 花费体力
    public int CostDiamond;             // 花费钻石

    /// <summary>
    /// Base amount for GetExtendCostDiamond, which scales it and rounds up.
    /// </summary>
    public int BreachDiamond;           // 违约所需钻石

    //技巧提升类型1&数值（Etc1_AbilityType）
    public ENUM_AbilityType AbilityType1;
    public int AbilityValue1;
    //技巧提升类型2&数值
    public ENUM_AbilityType AbilityType2;
    public int AbilityValue2;
    //技巧提升类型3&数值
    public ENUM_AbilityType AbilityType3;
    public int AbilityValue3;
    //技巧提升类型4&数值
    public ENUM_AbilityType AbilityType4;
    public int AbilityValue4;
    //技巧提升类型5&数值
    public ENUM_AbilitySpecialConditionsType AbilityType5;
    public int AbilityValue5;

    /// <summary>
    /// GetChangeWord and GetChangeType only test whether each of these fifteen fields is nonzero,
    /// so a negative value such as Pressure -3 is reported as a change just like a positive one.
    /// </summary>
    public int Acting;                  // （技巧）演技
    public int Song;                    // （技巧）唱跳
    public int Manners;                 // （技巧）礼仪
    public int Eloquence;               // （技巧）口才
    public int Dynamic;                 // （技巧）魄力
    public int Wit;                     // （技巧）机智
    public int Confidence;              // （技巧）自信
    public int Physical;                // （技巧）体力
    public int Sexy;                    // （技巧）性感
    public int Rebellion;               // （技巧）叛逆
    public int Affinity;                // （技巧）亲和
    public int Fashion;                 // （技巧）时尚
    public int Fame;                    // （技巧）知名度
    public int Views;                   // （技巧）人气
    public int Pressure;                // （技巧）压力

    public int Maximum;                 // 上限

    /// <summary>
    /// GetTotalExp adds these five together.
    /// </summary>
    public int Exp_Acting;  //演技经验
    public int Exp_Song;    //歌唱经验
    public int Exp_Model;   //模特经验
    public int Exp_Host;    //主持经验
    public int Exp_Dance;   //舞蹈经验

    public int NoticeRewardGUID;    //通告奖励GUID，到Notice_Tmp和Notice_REward_Tmp联查具体奖励内容
    public int Wage;                //通告酬劳 

    public int WageViews;               // 预计人气。完成通告后获得该人气数值的人气奖励
    public int OpenEventFlag;           // 开启外部事件(旧版正文事件)，1为开启，0为关闭

    public int WageContribution;        //酬劳话剧公益金系数
    public int StageID;         //话剧关卡ID
    public int OldStageID;      //旧版关卡ID
    public int CostCoupon;      //花费充值点
    #endregion

    public int GetGUID()
    {
        return GUID;
    }

    /// <summary>
    /// 拼装通告报名人数文本
    /// </summary>
    /// <returns></returns>
    public string GetNoticeTotalCountString()
    {
        // Sentence 10025 is the default, and the chain below replaces it only when NoteObject
        // falls in one of the listed groups; every formatting call passes TotalCount as a string.
        string noticeTotalCount = string.Format(SentenceManager.GetSystemSentence(10025), TotalCount.ToString());

        if (NoteObject == ENUM_NoticeTargetType.ENUM_NoticeTargetType_4 || NoteObject == ENUM_NoticeTargetType.ENUM_NoticeTargetType_5)
        {
            noticeTotalCount = string.Format(SentenceManager.GetSystemSentence(10161), TotalCount.ToString());
        }
        else if (NoteObject == 0 || NoteObject == ENUM_NoticeTargetType.ENUM_NoticeTargetType_1)
        {
            // Literal 0 converts implicitly to the enum, so an unset NoteObject shares template
            // 10162 with type 1.
            noticeTotalCount = string.Format(SentenceManager.GetSystemSentence(10162), TotalCount.ToString());
        }
        else if (NoteObject == ENUM_NoticeTargetType.ENUM_NoticeTargetType_2 || NoteObject == ENUM_NoticeTargetType.ENUM_NoticeTargetType_3)
        {
            noticeTotalCount = string.Format(SentenceManager.GetSystemSentence(10163), TotalCount.ToString());
        }
        else if (NoteObject == ENUM_NoticeTargetType.ENUM_NoticeTargetType_6 || NoteObject == ENUM_NoticeTargetType.ENUM_NoticeTargetType_7
            || NoteObject == ENUM_NoticeTargetType.ENUM_NoticeTargetType_8)
        {
            noticeTotalCount = string.Format(SentenceManager.GetSystemSentence(10164), TotalCount.ToString());
        }
        else if (NoteObject == ENUM_NoticeTargetType.ENUM_NoticeTargetType_9 || NoteObject == ENUM_NoticeTargetType.ENUM_NoticeTargetType_10)
        {
            noticeTotalCount = string.Format(SentenceManager.GetSystemSentence(10165), TotalCount.ToString());
        }
        else if (NoteObject == ENUM_NoticeTargetType.ENUM_NoticeTargetType_11 || NoteObject == ENUM_NoticeTargetType.ENUM_NoticeTargetType_12)
        {
            noticeTotalCount = string.Format(SentenceManager.GetSystemSentence(10166), TotalCount.ToString());
        }

        // The branches are exclusive, so at most one of them overwrites the default text.
        return noticeTotalCount;
    }

    public List<string> GetChangeWord()
    {
        // Checks the fields in a fixed order and appends the ability word for each nonzero one, so
        // an all-zero row yields an empty list rather than null.
        List<string> list = new List<string>();
        if (this.Acting != 0)
        {
            list.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Acting));
        }
        if (this.Song != 0)
        {
            list.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Song));
        }
        if (this.Manners != 0)
        {
            list.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Manners));
        }
        if (this.Eloquence != 0)
        {
            list.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Eloquence));
        }
        if (this.Dynamic != 0)
        {
            list.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Dynamic));
        }
        if (this.Wit != 0)
        {
            list.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Wit));
        }
        if (this.Confidence != 0)
        {
            list.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Confidence));
        }
        if (this.Physical != 0)
        {
            list.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Physical));
        }
        if (this.Sexy != 0)
        {
            list.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Sexy));
        }
        if (this.Rebellion != 0)
        {
            list.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Rebellion));
        }
        if (this.Affinity != 0)
        {
            list.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Affinity));
        }
        if (this.Fashion != 0)
        {
            list.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Fashion));
        }
        if (this.Fame != 0)
        {
            list.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Fame));
        }
        if (this.Views != 0)
        {
            list.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Views));
        }
        if (this.Pressure != 0)
        {
            list.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Pressure));
        }
        return list;
    }

    /// <summary>
    /// 获得变化的属性
    /// </summary>
    /// <returns></returns>
    public List<ENUM_AbilityType> GetChangeType()
    {
        // Uses the same fields, order and nonzero test as GetChangeWord, so element i here matches
        // element i of that list; a field added to one method must be added to the other in the
        // same position to keep them aligned.
        List<ENUM_AbilityType> list = new List<ENUM_AbilityType>();
        if (this.Acting != 0)
        {
            list.Add(ENUM_AbilityType.ENUM_AbilityType_Acting);
        }
        if (this.Song != 0)
        {
            list.Add(ENUM_AbilityType.ENUM_AbilityType_Song);
        }
        if (this.Manners != 0)
        {
            list.Add(ENUM_AbilityType.ENUM_AbilityType_Manners);
        }
        if (this.Eloquence != 0)
        {
            list.Add(ENUM_AbilityType.ENUM_AbilityType_Eloquence);
        }
        if (this.Dynamic != 0)
        {
            list.Add(ENUM_AbilityType.ENUM_AbilityType_Dynamic);
        }
        if (this.Wit != 0)
        {
            list.Add(ENUM_AbilityType.ENUM_AbilityType_Wit);
        }
        if (this.Confidence != 0)
        {
            list.Add(ENUM_AbilityType.ENUM_AbilityType_Confidence);
        }
        if (this.Physical != 0)
        {
            list.Add(ENUM_AbilityType.ENUM_AbilityType_Physical);
        }
        if (this.Sexy != 0)
        {
            list.Add(ENUM_AbilityType.ENUM_AbilityType_Sexy);
        }
        if (this.Rebellion != 0)
        {
            list.Add(ENUM_AbilityType.ENUM_AbilityType_Rebellion);
        }
        if (this.Affinity != 0)
        {
            list.Add(ENUM_AbilityType.ENUM_AbilityType_Affinity);
        }
        if (this.Fashion != 0)
        {
            list.Add(ENUM_AbilityType.ENUM_AbilityType_Fashion);
        }
        if (this.Fame != 0)
        {
            list.Add(ENUM_AbilityType.ENUM_AbilityType_Fame);
        }
        if (this.Views != 0)
        {
            list.Add(ENUM_AbilityType.ENUM_AbilityType_Views);
        }
        if (this.Pressure != 0)
        {
            list.Add(ENUM_AbilityType.ENUM_AbilityType_Pressure);
        }
        return list;
    }

    // 获取挑战额外钻石消费
    public int GetExtendCostDiamond()
    {
        // BreachDiamond times the float define 10001, rounded up with Mathf.CeilToInt; for example
        // 10 with a multiplier of 1.25 gives 12.5, charged as 13, and a BreachDiamond of 0 gives
        // 0.
        return  (Mathf.CeilToInt(this.BreachDiamond * (float)SentenceManager.GetDefineValueFloat(10001)));
        
    }

    // 获取总经验
    public int GetTotalExp()
    {
        // Plain int sum of the five experience fields, e.g. 10 + 20 + 0 + 5 + 0 = 35; in the
        // default unchecked context a very large total would wrap.
        return Exp_Acting + Exp_Song + Exp_Model + Exp_Host + Exp_Dance;
    }

    /// <summary>
    /// 是否是无限通告
    /// </summary>
    /// <returns></returns>
    public bool IsIndefinite()
    {
        if (Limites == 0) return true;
        return false;
    }

    /// <summary>
    /// Json解析
    /// </summary>
    /// <param name="JsonString"></param>
    public void ParseJson(string JsonString, I_BaseDBF Record)
    {

    }
}
