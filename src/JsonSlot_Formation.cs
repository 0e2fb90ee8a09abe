using UnityEngine;

/// <summary>
/// 要求.設定行程(與角色行程表更新)
/// </summary>
public class JSONPG_CtoM_SetNotice : JSONPG_RequestBase
{
    /// <summary>
    /// 清單表DBFID
    /// </summary>
    public int iDBFID;
    /// <summary>
    /// 行程類型
    /// </summary>
    public ENUM_SetNoticeStage emStage;

    /// <summary>
    /// Request to set a job's stage. iDBFID picks the list entry and emStage picks the stage. The
    /// four ints go to the shared request header.
    /// </summary>
    public JSONPG_CtoM_SetNotice(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {}
}

/// <summary>
/// 封包.設定行程結果
/// </summary>
public class JSONPG_MtoC_SetNoticeResult : JSONPG_ResultBase
{
    /// <summary>
    /// 清單表DBFID
    /// </summary>
    public int iDBFID;
    /// <summary>
    /// 行程類型
    /// </summary>
    public ENUM_SetNoticeStage emStage;
}

/// <summary>
/// 要求.執行行程(與角色行程表更新)
/// </summary>
public class JSONPG_CtoM_RunNotice : JSONPG_RequestBase
{
    /// <summary>
    /// 清單表DBFID
    /// </summary>
    public int iDBFID;
    /// <summary>
    /// 行程執行類型
    /// </summary>
    public ENUM_RunSchedulesType emType;

    /// <summary>
    /// Request to run one job. emType selects how it is run.
    /// </summary>
    public JSONPG_CtoM_RunNotice(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    { }
}

/// <summary>
/// 封包.執行行程結果
/// </summary>
public class JSONPG_MtoC_RunNoticeResult : JSONPG_ResultBase
{
    /// <summary>
    /// 清單表DBFID
    /// </summary>
    public int iDBFID;
    /// <summary>
    /// 行程執行類型
    /// </summary>
    public ENUM_RunSchedulesType emType;
}

/// <summary>
/// 要求.一次執行多個固定時間相同的行程(於企劃回行程表預設時間時使用)(與角色行程表更新)
/// </summary>
public class JSONPG_CtoM_RunMoreNotice : JSONPG_RequestBase
{
    /// <summary>
    /// 清單表DBFID
    /// </summary>
    public int iDBFID;
    /// <summary>
    /// 次數
    /// </summary>
    public int iCount;
    /// <summary>
    /// 行程執行類型
    /// </summary>
    public ENUM_RunSchedulesType emType;

    /// <summary>
    /// Runs iCount jobs that share the same fixed time in a single request.
    /// </summary>
    public JSONPG_CtoM_RunMoreNotice(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    { }
}

/// <summary>
/// 封包.一次執行多個固定時間相同的行程結果
/// </summary>
public class JSONPG_MtoC_RunMoreNoticeResult : JSONPG_ResultBase
{
    /// <summary>
    /// 清單表DBFID
    /// </summary>
    public int iDBFID;
    /// <summary>
    /// 屬性合(長度6,陣列1為"外形美"起算)
    /// </summary>
    public int[] sAbility;
    /// <summary>
    /// 經驗(長度10,陣列1為"音樂"起算)
    /// </summary>
    public int[] sExp;
    /// <summary>
    /// 人氣
    /// </summary>
    public int iArtsExp;
    /// <summary>
    /// 行程執行類型
    /// </summary>
    public ENUM_RunSchedulesType emType;
    /// <summary>
    /// 行程評價
    /// </summary>
    public ENUM_GameEvaluation emGameEvaluation;
    /// <summary>
    /// 是否降級
    /// </summary>
    public int iDemote;
    /// <summary>
    /// 行程完成次數
    /// </summary>
    public int iFinish;
    /// <summary>
    /// 獎勵ItemGUID
    /// </summary>
    public int[] iItemGUID;
    /// <summary>
    /// 獎勵Item數量
    /// </summary>
    public int[] iItemCount;
    /// <summary>
    /// 獎勵Item GUID
    /// </summary>
    public int iBonusItemGUID;
    /// <summary>
    /// 獎勵Item數量
    /// </summary>
    public int iBonusItemCount;
    /// <summary>
    /// 是否為新的個人最佳
    /// </summary>
    public int iNewPersonalBest;
    /// <summary>
    /// 活動獎勵屬性值(長度6,陣列1為"外形美"起算)
    /// </summary>
    public int[] sActivityBonusAbility;
    /// <summary>
    /// 活動獎勵人氣
    /// </summary>
    public int iActivityBonusArtsExp;
    /// <summary>
    /// 參考伺服器資料
    /// </summary>
    public int iReferenceServerData;
    /// <summary>
    /// 本次告示總收入
    /// </summary>
    public int iWage;
    /// <summary>
    /// 本次告示增加影響力
    /// </summary>
    public int iWageViews;
    /// <summary>
    /// 本次告示增加貢獻度
    /// </summary>
    public int iWageContribution;
    /// <summary>
    /// 此次告示經紀公司增加影響力
    /// </summary>
    public int iWageStarAgencyViews;
}

/// <summary>
/// 要求.執行小遊戲行程(與角色行程表更新)
/// </summary>
public class JSONPG_CtoM_NoticeGame : JSONPG_RequestBase
{
    /// <summary>
    /// 清單表DBFID
    /// </summary>
    public int iDBFID;
    /// <summary>
    /// 行程執行類型
    /// </summary>
    public ENUM_RunSchedulesType emType;
    /// <summary>
    /// 行程評價
    /// </summary>
    public ENUM_GameEvaluation emGameEvaluation;
    /// <summary>
    /// 好友支援確認類型(避免作弊用)
    /// </summary>
    public ENUM_HelpFriendCheck emCheckType;
    /// <summary>
    /// 分數
    /// </summary>
    public int iScore;
    /// <summary>
    /// 個人最佳類型
    /// </summary>
    public ENUM_NoticePersonalBestType empPBType;
    /// <summary>
    /// 是否開啟個人最佳開關
    /// </summary>
    public int iEnablePersonalBes;

    /// <summary>
    /// Mini-game job result the client sends: score, evaluation and personal-best settings, plus
    /// emCheckType, which the server checks for friend support.
    /// </summary>
    public JSONPG_CtoM_NoticeGame(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    { }
}

/// <summary>
/// 封包.執行小游戲行程結果
/// </summary>
public class JSONPG_MtoC_NoticeGameResult : JSONPG_ResultBase
{
    /// <summary>
    /// 清單表DBFID
    /// </summary>
    public int iDBFID;
    /// <summary>
    /// 屬性合(長度6,陣列1為"外形美"起算)
    /// </summary>
    public int[] sAbility;
    /// <summary>
    /// 經驗(長度10,陣列1為"音樂"起算)
    /// </summary>
    public int[] sExp;
    /// <summary>
    /// 人氣
    /// </summary>
    public int iArtsExp;
    /// <summary>
    /// 行程執行類型
    /// </summary>
    public ENUM_RunSchedulesType emType;
    /// <summary>
    /// 行程評價
    /// </summary>
    public ENUM_GameEvaluation emGameEvaluation;
    /// <summary>
    /// 是否降級
    /// </summary>
    public int iDemote;
    /// <summary>
    /// 行程完成次數
    /// </summary>
    public int iFinish;
    /// <summary>
    /// 獎勵ItemGUID
    /// </summary>
    public int iItemGUID;
    /// <summary>
    /// 獎勵Item數量
    /// </summary>
    public int iItemCount;
    /// <summary>
    /// 獎勵ItemGUID
    /// </summary>
    public int iBonusItemGUID;
    /// <summary>
    /// 獎勵Item數量
    /// </summary>
    public int iBonusItemCount;
    /// <summary>
    /// 是否為新的個人最佳
    /// </summary>
    public int iNewPersonalBest;
    /// <summary>
    /// 活動獎勵屬性值(長度6,陣列1為"外形美"起算)
    /// </summary>
    public int[] sActivityBonusAbility;
    /// <summary>
    /// 活動獎勵人氣
    /// </summary>
    public int iActivityBonusArtsExp;
    /// <summary>
    /// 參考伺服器資料
    /// </summary>
    public int iReferenceServerData;
    /// <summary>
    /// 本次告示總收入
    /// </summary>
    public int iWage;
    /// <summary>
    /// 本次告示增加影響力
    /// </summary>
    public int iWageViews;
    /// <summary>
    /// 本次告示增加貢獻度
    /// </summary>
    public int iWageContribution;
    /// <summary>
    /// 此次告示經紀公司增加影響力
    /// </summary>
    public int iWageStarAgencyViews;
}

/// <summary>
/// 要求.更新告示清單(與角色行程表更新)
/// </summary>
public class JSONPG_CtoM_RefreshNoticeList : JSONPG_RequestBase
{
    /// <summary>
    /// 經紀公司GUID
    /// </summary>
    public int iCompanyGUID;
    /// <summary>
    /// 消耗鑽石
    /// </summary>
    public int iCostDiamond;

    /// <summary>
    /// Refreshes a company's job list. The client states the diamond cost it expects. The reply
    /// carries only the result code.
    /// </summary>
    public JSONPG_CtoM_RefreshNoticeList(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    { }
}

/// <summary>
/// 封包.更新告示清單結果
/// </summary>
public class JSONPG_MtoC_RefreshNoticeListResult : JSONPG_ResultBase
{
}

/// <summary>
/// 要求.告示延長時效
/// </summary>
public class JSONPG_CtoM_NoticeExtendTimeLimit : JSONPG_RequestBase
{
    /// <summary>
    /// 告示DBFID
    /// </summary>
    public int iNoticeDBFID;
    /// <summary>
    /// 消耗鑽石
    /// </summary>
    public int iCostDiamond;

    /// <summary>
    /// Extends a job's time limit for the stated diamond cost. The reply carries only the result
    /// code.
    /// </summary>
    public JSONPG_CtoM_NoticeExtendTimeLimit(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    { }
}

/// <summary>
/// 封包.告示延長時效結果
/// </summary>
public class JSONPG_MtoC_NoticeExtendTimeLimitResult : JSONPG_ResultBase
{
}

/// <summary>
/// 要求.取得告示相關資訊
/// </summary>
public class JSONPG_CtoM_GetNoticeInfo : JSONPG_RequestBase
{
    /// <summary>
    /// 經紀公司GUID
    /// </summary>
    public int iCompanyGUID;

    public JSONPG_CtoM_GetNoticeInfo(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    { }
}

/// <summary>
/// 封包.告示通知
/// </summary>
public class JSONPG_MtoC_GetNoticeInfoResult : JSONPG_ResultBase
{}

/// <summary>
/// 要求.承接告示
/// </summary>
public class JSONPG_CtoM_TakeNotice : JSONPG_RequestBase
{
    /// <summary>
    /// 經紀公司GUID
    /// </summary>
    public int iCompanyGUID;
    /// <summary>
    /// 告示GUID
    /// </summary>
    public int iNoticeGUID;
    /// <summary>
    /// 承接類型
    /// </summary>
    public ENUM_TakeNoticeType emType;
    /// <summary>
    /// 消耗鑽石
    /// </summary>
    public int iCostDiamond;

    /// <summary>
    /// Takes a job from a company. emType selects how it is taken and iCostDiamond gives the cost
    /// the client expects. The reply returns the company GUID.
    /// </summary>
    public JSONPG_CtoM_TakeNotice(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    { }
}

/// <summary>
/// 告示通知
/// </summary>
public class JSONPG_MtoC_TakeNoticeResult : JSONPG_ResultBase
{
    /// <summary>
    /// 經紀公司GUID
    /// </summary>
    public int iCompanyGUID;
}
