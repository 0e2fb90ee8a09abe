/*
 * Data holders for a game client: each class groups the fields one feature sends or shows
 * (leaderboards, opening battles, stores, daily quests, messages, clothes upgrades) and most pair
 * them with an Init method that sets ints to zero, strings to empty and enums to a default member.
 * Most constructors allocate their fixed-size arrays first and then call Init, so a new instance
 * and a reset one hold the same values. Several classes wrap an S_Flag_32 and expose one-line
 * checks that pass an index straight to GetFlag. S_ClothesData holds most of the logic: it reads
 * upgrade table records from GameDataDB by fixed ids and derives quality, costs, value ranges,
 * progress and power from the stored upgrade count and lock bits.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 失去伴侣时冷却DataClass
/// </summary>
public class S_MastersHistory
{
    public ENUM_GetMastersHistoryType emType;
    public int       iLastTime;                         //最后一次当选时间
    public int       iWeeklyScheduleDBFID;              //一起上电视节目
    public int       iVotes;                            //得票数
    public int       iRank;                             //得票排名
    public int       iRegisterID;                       //签约ID
    public int       iRoleID;                           //角色ID
    public string    strRoleName;                       //角色姓名
    public int       iHairColor;                        //发色ID
    /// <summary>
    /// Both arrays are sized by their field initializers, 7 salon slots and 20 wear slots, before
    /// the constructor runs; Init only zeroes them, so their length never changes after
    /// construction.
    /// </summary>
    public int[]     sSalonID   = new int[7];           //沙龙位置信息
    public int[]     sWearID = new int[20];             //服装id

    public S_MastersHistory()
    {
        Init();
    }

    /// <summary>
    /// Resets the scalar fields and zeroes each array element in place rather than allocating new
    /// arrays, so the same array objects stay attached to this instance across resets.
    /// </summary>
    public void Init()
    {
        iWeeklyScheduleDBFID = 0;
        iVotes = 0;
        iRank = 0;
        iRegisterID = 0;
        iRoleID = 0;
        strRoleName = string.Empty;
        iHairColor = 0;
        // The loops are bounded by each array's Length, so resizing an initializer needs no change
        // here.
        for (int i = 0; i < sSalonID.Length; i++)
        {
            sSalonID[i] = 0;
        }
        for (int j = 0; j < sWearID.Length; j++)
        {
            sWearID[j] = 0;
        }
    }
}

/// <summary>
/// 排行榜单位数据
/// </summary>
public class S_LeaderboardData
{
    public ENUM_LeaderboardType emType;                            //排行榜类型
    public int  iRank;                                  //排名
    public int  iRoleID;                                //角色ID
    public string strRoleName;                          //角色姓名
    public int  iValue;                                 //值
    public int  iLevel;                                 //等级

    public S_LeaderboardData()
    {
        Init();
    }

    public void Init()
    {
        // A reset entry falls back to the first leaderboard type, ENUM_LeaderboardType_0, rather
        // than keeping its previous type.
        emType = ENUM_LeaderboardType.ENUM_LeaderboardType_0;
        iRank = 0;
        iRoleID = 0;
        strRoleName = string.Empty;
        iValue = 0;
        iLevel = 0;
    }
}

/// <summary>
/// 排行榜数据
/// </summary>
public class S_LeaderboardList
{
    public List<S_LeaderboardData> sLeaderboardData;                    //排行榜数据列表

    public S_LeaderboardList()
    {
        // The list must exist before Init runs, because Init calls Clear on it; swapping these two
        // lines would throw a NullReferenceException on construction.
        sLeaderboardData = new List<S_LeaderboardData>();
        Init();
    }

    /// <summary>
    /// Init is private, so outside code cannot empty an existing instance through it; a fresh
    /// S_LeaderboardList starts with an empty list.
    /// </summary>
    private void Init()
    {
        sLeaderboardData.Clear();
    }
}

/// <summary>
/// 角色形象数据
/// </summary>
public class S_LeaderboardAvatar
{
    public int iRoleID;                                             //角色ID
    public int iHairColor;                                          //发色ID
    public int[] sSalonID;                                          //沙龙位置信息
    public int[] sWearID;                                           //服装id
    public int iLastRefreshTS;                                   //玩家形象最后刷新时间

    public S_LeaderboardAvatar()
    {
        // The arrays are allocated before Init because Init walks their Length; 7 salon entries
        // and 20 wear entries, matching the other appearance holders in this file.
        sSalonID = new int[7];
        sWearID = new int[20];
        Init();
    }

    public void Init()
    {
        iRoleID = 0;
        iHairColor = 0;
        for (int i = 0; i < sSalonID.Length; i++)
        {
            sSalonID[i] = 0;
        }
        for (int j = 0; j < sWearID.Length; j++)
        {
            sWearID[j] = 0;
        }
        iLastRefreshTS = 0;
    }
}

/// <summary>
/// 开场战斗数据
/// </summary>
public class S_BattleData
{
    public int   iDBFID;            //玩家当前战斗场次DBF ID
    public int   iRank;             //玩家排名
    public int   iTimes;            //今日挑战剩余战斗次数
    public int   iDailyResetCount;  //每天重置挑战次数

    public int iPower;              //战力
    public int iNpcPower;           //NPC战力

    public S_BattleData()
    {
        Init();
    }

    public void Init()
    {
        iDBFID = 0;
        iRank = 0;
        iTimes = 0;
        iDailyResetCount = 0;
        iPower = 0;
        iNpcPower = 0;
    }

    /// <summary>
    /// Returns true only while iRank is 0, the value Init assigns, so a newly built or reset
    /// instance reports true until a nonzero rank is stored; any nonzero rank, negative included,
    /// gives false.
    /// </summary>
    public bool CheckFirst()
    {
        if (iRank == 0)
        {
            return true;
        }
        return false;
    }
}

/// <summary>
/// 开场战斗单位简易数据
/// </summary>
public class S_BattleTarget
{
    public ENUM_BattleTargetLevelType emType;   //对手难易度
    public int  iRoleID;                        //角色ID
    public int  iRank;                          //排名
    public int iPower;                          //战力
    //角色预览图
    public string strRoleName;                                      //角色姓名
    public int iHairColor;                                          //发色ID
    public int[] sSalonID;                                          //沙龙位置信息

    public S_BattleTarget()
    {
        // The 7-entry salon array is created before Init, which zeroes it; SetattleTarget later
        // copies exactly this many entries into it.
        sSalonID = new int[7];
        Init();
    }

    public void Init()
    {
        // A reset target defaults to the strong difficulty rather than a neutral value.
        emType = ENUM_BattleTargetLevelType.ENUM_BattleTargetLevelType_Strong;
        iRoleID = 0;
        iRank = 0;
        iPower = 0;
        strRoleName = string.Empty;
        iHairColor = 0;
        for (int i = 0; i < sSalonID.Length; i++)
        {
            sSalonID[i] = 0;
        }
    }
}

/// <summary>
/// 开场战斗可挑战列表
/// </summary>
public class S_BattleTargetOption
{
    /// <summary>
    /// Always three slots, one per difficulty offered; the array and each element are created once
    /// in the constructor and then reused.
    /// </summary>
    public S_BattleTarget[] sBattleTarget;                    //3种近似强度NPC
    public int iNpcGUID;                                        //新秀挑战 NPC GUID
    public string strCityName;                                  //新秀挑战 NPC 城市名称
    public int iNpcPower;                                       //新秀挑战 NPC 战力

    public S_BattleTargetOption()
    {
        // Every slot is filled with an S_BattleTarget before Init runs, because InitBattleTarget
        // calls Init on each element and would otherwise hit a null entry.
        sBattleTarget = new S_BattleTarget[3];
        for (int i = 0; i < sBattleTarget.Length; i++)
        {
            sBattleTarget[i] = new S_BattleTarget();
        }
        Init();
    }

    /// <summary>
    /// Resets both halves; InitBattleTarget and InitNpcData are public, so callers can also clear
    /// only the three targets or only the NPC fields.
    /// </summary>
    public void Init()
    {
        InitBattleTarget();
        InitNpcData();
    }

    public void InitNpcData()
    {
        iNpcGUID = 0;
        strCityName = string.Empty;
        iNpcPower = 0;
    }

    public void InitBattleTarget()
    {
        for (int i = 0; i < this.sBattleTarget.Length; i++)
        {
            this.sBattleTarget[i].Init();
        }
    }

    /// <summary>
    /// Copies the fields of data into the existing slot selected by type instead of storing the
    /// data reference, so the caller may reuse data afterwards; a type below 0 or at least 3
    /// returns without changing anything, for example type 3 leaves all slots as they were.
    /// </summary>
    public void SetattleTarget(int type , S_BattleTarget data)
    {
        if (type < 0 || type >= sBattleTarget.Length)
        {
            return;
        }

        sBattleTarget[type].emType = data.emType;
        sBattleTarget[type].iRoleID = data.iRoleID;
        sBattleTarget[type].iRank = data.iRank;
        sBattleTarget[type].iPower = data.iPower;
        sBattleTarget[type].strRoleName = data.strRoleName;
        sBattleTarget[type].iHairColor = data.iHairColor;

        // The copy runs over the slot's own 7 entries, so data.sSalonID needs at least 7 elements
        // or an IndexOutOfRangeException is thrown; a null data throws at the first field copy.
        for (int i = 0; i < sBattleTarget[type].sSalonID.Length; i++)
        {
            sBattleTarget[type].sSalonID[i] = data.sSalonID[i];
        }
    }
}

/// <summary>
/// 开场战斗战报
/// </summary>
public class S_BattleReport
{
    public ENUM_BattleType emType;                //开场战斗类型
    public int iRound;                    //回合数
    public int iOwnerPoint;               //攻方积分
    public int iOwnerPower;               //攻方战力
    public string strTargetRoleName;                //目标角色姓名
    public int iTargetPoint;              //目标积分
    public int iTargetPower;              //目标战力
    public int iHairColor;                                          //发色ID
    public int[] sSalonID;                                          //沙龙位置信息
    public int[] sWearID;                                           //服装id
    public int iNpcGUID;                 //新秀挑战NpcGUID
    public int iBattlePromptDBFID;      //战斗对白

    public S_BattleReport()
    {
        sSalonID = new int[7];
        sWearID = new int[20];
        Init();
    }

    public void Init()
    {
        // A reset report defaults to the qualifying battle type.
        emType = ENUM_BattleType.ENUM_BattleType_Qualifying;
        // The round counter starts at 1 rather than 0, unlike every other counter in this class.
        iRound = 1;
        iOwnerPoint = 0;
        iOwnerPower = 0;
        strTargetRoleName = string.Empty;
        iTargetPoint = 0;
        iTargetPower = 0;
        iHairColor = 0;
        for (int i = 0; i < sSalonID.Length; i++)
        {
            sSalonID[i] = 0;
        }
        for (int i = 0; i < sWearID.Length; i++)
        {
            sWearID[i] = 0;
        }
        iNpcGUID = 0;
        iBattlePromptDBFID = 0;
    }
}

/// <summary>
/// 开场战斗玩家数据
/// </summary>
public class S_BattlePlaer
{
    public int iPoint;                        //积分
    public int iPower;                        //战力
    public ENUM_BattleCardType emCardType;             //摸的牌ID
    public ENUM_BattleCardBonus emCardBonus;             //摸到牌的加成类型
    public int iTotaldBonus;              //合计加成数据
    public ENUM_BattleMoraResult emMoraResult;           //猜拳结果 1,2,3

    public S_BattlePlaer()
    {
        Init();
    }

    /// <summary>
    /// Resets points and power to 0 and the card, card bonus and mora result to their named default
    /// members (card type 0, bonus A, deuce).
    /// </summary>
    public void Init()
    {
        iPoint = 0;
        iPower = 0;
        emCardType = ENUM_BattleCardType.ENUM_BattleType_BattleCardType_0;
        emCardBonus = ENUM_BattleCardBonus.ENUM_BattleCardBonus_A;
        iTotaldBonus = 0;
        emMoraResult = ENUM_BattleMoraResult.ENUM_BattleMoraResult_Deuce;
    }
}

/// <summary>
/// 开场战斗结果
/// </summary>
public class S_BattlePlayResult
{
    public S_BattlePlaer sOwnerBattlePlaer;               //本人数据
    public S_BattlePlaer sTargetBattlePlaer;              //对方数据

    public ENUM_BattleType emBattleType;                  //战斗类型
    public ENUM_BattleGameResult emeGameResult;               //本局战斗结果 
    public int iOldRank;                  //战前排名
    public int iNewRank;                  //战后排名
    public int iAddViews;                 //排名变化后增加的走红值

    public S_BattlePlayResult()
    {
        // Both player records are created before Init, since Init resets them through their own
        // Init instead of replacing them.
        sOwnerBattlePlaer = new S_BattlePlaer();
        sTargetBattlePlaer = new S_BattlePlaer();
        Init();
    }

    public void Init()
    {
        sOwnerBattlePlaer.Init();
        sTargetBattlePlaer.Init();

        emBattleType = ENUM_BattleType.ENUM_BattleType_Qualifying;
        // A reset result reads as still in progress with ranks and gained views at 0.
        emeGameResult = ENUM_BattleGameResult.ENUM_BattleGameResult_InProgress;
        iOldRank = 0;
        iNewRank = 0;
        iAddViews = 0;
    }
}

/// <summary>
/// 开场战斗历史记录
/// </summary>
public class S_BattleRecord
{
    public int iID;                       //ID（无实际意义，为了索引方便使用）
    public ENUM_BattleRecord emBattleRecord;              //记录类型
    public int iNewRank;                  //变化后排名
    public string strTargetName;                //对方姓名
    public int iEventTime;                //事件发生时间（1970年至今秒数）

    public S_BattleRecord()
    {
        Init();
    }

    public void Init()
    {
        iID = 0;
        // A reset record defaults to the attack-win record type.
        emBattleRecord = ENUM_BattleRecord.ENUM_BattleRecord_AttackWin;
        iNewRank = 0;
        strTargetName = string.Empty;
        iEventTime = 0;
    }
}

/// <summary>
/// Holds the identity, title, friend-list state and appearance of one displayed player; the
/// appearance arrays use the same 7 and 20 sizes as the other holders here.
/// </summary>
public class S_AppearPlayer
{
    public int iRoleID;                                             //角色ID
    public string strRoleName;                                      //角色姓名
    public int iTitle;                                              //称号ID
    public bool bFriendFull;                                        //好友列表是否已满
    public int iHairColor;                                          //发色ID
    public int[] sSalonID;                                          //沙龙位置信息
    public int[] sWearID;                                           //服装id

    public S_AppearPlayer()
    {
        sSalonID = new int[7];
        sWearID = new int[20];
        Init();
    }

    public void Init()
    {
        iRoleID = 0;
        strRoleName = string.Empty;
        bFriendFull = false;
        iHairColor = 0;
        for (int i = 0; i < sSalonID.Length; i++)
        {
            sSalonID[i] = 0;
        }
        for (int j = 0; j < sWearID.Length; j++)
        {
            sWearID[j] = 0;
        }
    }
}

public class S_GoodsStoreData
{
    public int iDBFID; //当前显示的店DBFID

    public int iResetCount; //店铺重置了多少次，仅用来判断是否一样

    /// <summary>
    /// Sold-out state is kept as bits of one S_Flag_32, one bit per goods position, separate from
    /// the goods ids in sGoods.
    /// </summary>
    public S_Flag_32 sSoldOutFlag; //售完与否的flag

    public int[] sGoods; //如果是钻石购买礼包，存的是礼包的group,如果是金币购物，存的是GoodsDBF的Id

    public S_GoodsStoreData()
    {
        sSoldOutFlag = new S_Flag_32();
        // Twenty goods positions; Init zeroes them in place and resets the flag object through its
        // own Init.
        sGoods = new int[20];
        Init();
    }

    public void Init()
    {
        iDBFID = 0;
        iResetCount = 0;
        sSoldOutFlag.Init();
        for (int i = 0; i < sGoods.Length; i++)
        {
            sGoods[i] = 0;
        }
    }

    /// <summary>
    /// Passes the goods position straight to S_Flag_32.GetFlag with no range check of its own, so
    /// an out-of-range index behaves however GetFlag handles it.
    /// </summary>
    public bool CheckSoldOut(int goodsIndex)
    {
        return sSoldOutFlag.GetFlag(goodsIndex);
    }
}

public class S_CompanyData
{
    public int iDBFID;                //当前显示的靠谱子DBFID

    public S_Flag_32 sTaktOutFlag;          //快速有期的领取标识

    public int iResetCount;

    /// <summary>
    /// Five notice entries, allocated once and zeroed by Init.
    /// </summary>
    public int[] sNotice;                     //按排的公告任务

    public S_CompanyData()
    {
        sTaktOutFlag = new S_Flag_32();
        sNotice = new int[5];
        Init();
    }

    public void Init()
    {
        iDBFID = 0;
        sTaktOutFlag.Init();
        iResetCount = 0;
        for (int i = 0; i < sNotice.Length; i++)
        {
            sNotice[i] = 0;
        }
    }

    /// <summary>
    /// Reads the bit at index from sTaktOutFlag; as with the store check, any bounds handling is
    /// left to S_Flag_32.
    /// </summary>
    public bool CheckTakeOut(int index)
    {
        return sTaktOutFlag.GetFlag(index);
    }
}

public class S_FansData
{
    public S_Flag_32 sPromiseFlag;     //更新未来粉丝事件的算法的承诺允诺

    public int[] sFansEvent;

    public S_FansData()
    {
        sPromiseFlag = new S_Flag_32();
        // Five fan event entries; the flag object is created before Init because Init calls its
        // Init.
        sFansEvent = new int[5];

        Init();
    }

    public void Init()
    {
        sPromiseFlag.Init();
        for (int i = 0; i < this.sFansEvent.Length; i++)
        {
            sFansEvent[i] = 0;
        }
    }

    /// <summary>
    /// Reads the promise bit at index from sPromiseFlag without checking index here.
    /// </summary>
    public bool ChecksPromiseFlag(int index)
    {
        return sPromiseFlag.GetFlag(index);
    }
}

public class S_SystemMessages
{
    public string strContents;

    public int iTime;

    /// <summary>
    /// Unlike the other classes there is no Init, so a new instance has strContents null and iTime
    /// 0 by the language defaults, not an empty string.
    /// </summary>
    public S_SystemMessages()
    {
    }
}

public class S_QuestDaily
{
    public S_Flag_32 sRewardFlag;

    /// <summary>
    /// Progress counters indexed by the integer value of ENUM_QuestDailyType, 20 slots; they are
    /// separate from the reward bits, which are indexed by quest DBF id.
    /// </summary>
    public int[] sCount;

    public S_QuestDaily()
    {
        sRewardFlag = new S_Flag_32();
        sCount = new int[20];
        Init();
    }

    public void Init()
    {
        sRewardFlag.Init();
        for (int i = 0; i < this.sCount.Length; i++)
        {
            sCount[i] = 0;
        }
    }

    /// <summary>
    /// Looks up the quest template by DBF id, uses its Type as an index into sCount and reports
    /// finished once that count reaches Condition; for Type 2 and Condition 5, sCount[2] of 4 gives
    /// false and 5 or more gives true; a missing template or a Type outside 0 to 19 gives false.
    /// </summary>
    public bool CheckFinish(int questDailyDBFID)
    {
        S_QuestDaily_Tmp questDailyTmp = GameDataDB.QuestDailyDB.GetData(questDailyDBFID);
        if (questDailyTmp == null)
        {
            return false;
        }

        if ((int)questDailyTmp.Type < 0 || (int)questDailyTmp.Type >= sCount.Length)
        {
            return false;
        }

        if (sCount[(int)questDailyTmp.Type] < questDailyTmp.Condition)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The reward bit is indexed by the quest DBF id itself, not by its type, so this reads a
    /// different index than CheckFinish for the same quest.
    /// </summary>
    public bool CheckDirty(int questDailyDBFID)
    {
        return sRewardFlag.GetFlag(questDailyDBFID);
    }

    /// <summary>
    /// Overwrites the counter for type rather than adding to it; returns false and changes nothing
    /// when the type's integer value falls outside 0 to 19.
    /// </summary>
    public bool SetCount(ENUM_QuestDailyType type, int count)
    {
        if ((int)type < 0 || (int)type >= sCount.Length)
        {
            return false;
        }

        sCount[(int)type] = count;

        return true;
    }
}

/// <summary>
/// 挑战数据
/// </summary>
public class S_DateData
{
    public int iHeroID;                   //英雄ID
    public int iSceneID;                  //御见地图DBFID
    public int iPresentItem;              //当前领取的奖励物品GUID

    public ENUM_DateStateType emState;                     //状态
    public int iSecond;                   //延时剩余时间（秒）
    public int iTimestamp;                //时间戳

    public S_DateData()
    {
        Init();
    }

    public void Init()
    {
        iHeroID = 0;
        iSceneID = 0;
        iPresentItem = 0;
        // A reset record starts in the waiting state with no hero, scene, reward or timers.
        emState = ENUM_DateStateType.ENUM_DateStateType_Wait;
        iSecond = 0;
        iTimestamp = 0;
    }
}

/// <summary>
/// 英雄好感度
/// </summary>
public class S_FavorabilityData
{
    public int iDBFID;                    //HeroDBF.csv中的存储ID
    public int iLevel;                    //等级
    public int iValue;                    //经验值
    public int iInviteDate;               //邀请御见次数

    public S_FavorabilityData()
    {
        Init();
    }

    public void Init()
    {
        iDBFID = 0;
        iLevel = 0;
        iValue = 0;
        iInviteDate = 0;
    }
}

/// <summary>
/// Holds the login guid and token strings; Init sets both to empty strings rather than null.
/// </summary>
public class S_LoginAuthData
{
    public string strGuid;

    public string strToken;

    public S_LoginAuthData()
    {
        Init();
    }

    public void Init()
    {
        strGuid = string.Empty;
        strToken = string.Empty;
    }
}

public class S_MessagesData
{
    /// <summary>
    /// ui64ID is held as a string and resets to an empty string.
    /// </summary>
    public string ui64ID;
    public int iRoleID;
    public string strRoleName;
    public int iPortrait;
    public string strContents;
    public string strTime;

    public S_MessagesData()
    {
        Init();
    }

    public void Init()
    {
        ui64ID = string.Empty;
        iRoleID = 0;
        strRoleName = string.Empty;
        iPortrait = 0;
        strContents = string.Empty;
        strTime = string.Empty;
    }
}

public class S_MessagesList
{
    public long iMinID;

    public long iMaxID;

    /// <summary>
    /// The field initializer runs before the constructor body, so the dictionary already exists
    /// when Init calls Clear on it; keys are long message ids.
    /// </summary>
    public Dictionary<long, S_MessagesData> sMessagesData = new Dictionary<long, S_MessagesData>();

    public S_MessagesList()
    {
        Init();
    }

    /// <summary>
    /// Empties the message map and sets both id bounds back to 0; the bounds are not recomputed
    /// from the dictionary anywhere in this class.
    /// </summary>
    public void Init()
    {
        this.sMessagesData.Clear();
        this.iMinID = 0;
        this.iMaxID = 0;
    }
}

public class S_PersonMessagesTitle
{
    public int iRoleID;
    public string strRoleName;
    public int iPortrait;
    public int iLastTime;
    /// <summary>
    /// Stored as a long, the same type used for the keys of S_MessagesList.sMessagesData.
    /// </summary>
    public long iLastReadID;
    public int iUnreadCount;


    public S_PersonMessagesTitle()
    {
        Init();
    }

    public void Init()
    {
        iRoleID = 0;
        strRoleName = string.Empty;
        iPortrait = 0;
        iLastTime = 0;
        iLastReadID = 0;
        iUnreadCount = 0;
    }
}

/// <summary>
/// 黑名单信息
/// </summary>
public class S_Blacklist
{
    public int iRoleID;   //角色ID
    public string strRoleName; //角色姓名
    public int iPortrait; //自定义头像
    public int iEventTime;//事件发生时间

    public S_Blacklist()
    {
        Init();
    }

    public void Init()
    {
        // Resets role, name, portrait and event time; the name becomes an empty string rather than
        // null.
        iRoleID = 0;
        strRoleName = string.Empty;
        iPortrait = 0;
        iEventTime = 0;
    }
}


/// <summary>
/// 演艺事务所
/// </summary>
public class S_StarAgency
{
    //所在艺人GUID
    public int iID;
    //走红值
    public int iViews;

    public S_StarAgency()
    {
        Init();
    }

    public void Init()
    {
        // Both the artist id and the popularity value reset to 0.
        iID = 0;
        iViews = 0;
    }
}

/// <summary>
/// 服装库存槽
/// </summary>
public class S_ClothesStorageSlot
{
    public int iSlot;                                       //槽
    public int[] sClothesDBFID;                             //穿着指定槽里的服装DBFID（对应 ClothesDBF.csv）
    public string strName;                                  //穿着指定槽里的服装名称

    public S_ClothesStorageSlot()
    {
        // Each slot keeps 20 clothes DBF ids; Init zeroes them in place and clears the slot number
        // and name.
        sClothesDBFID = new int[20];
        Init();
    }

    public void Init()
    {
        iSlot = 0;
        for (int i = 0; i < sClothesDBFID.Length; i++)
        {
            sClothesDBFID[i] = 0;
        }
        strName = string.Empty;
    }
}

/// <summary>
/// 玩家家具数据
/// </summary>
public class S_FurnitureData
{
    //各类型家具实际对应的【数据库ID-家具DBF.csv】
    public int[] sItemDBFID;


    /// <summary>
    /// The constructor does not call Reset, but a new int array is already all zeros, so a fresh
    /// instance and a reset one match; there are 10 entries.
    /// </summary>
    public S_FurnitureData()
    {
        sItemDBFID = new int[10];
    }

    /// <summary>
    /// Zeroes the 10 furniture ids in place, keeping the same array object.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < sItemDBFID.Length; i++)
        {
            sItemDBFID[i] = 0;
        }
    }
}

/// <summary>
/// 打造数据
/// </summary>
public class S_CraftData
{
    public int iCostItemConsume;                                    //消耗道具消耗
    public ENUM_DrawingBoxDataAwardType iCostItemType;
    public int iCostItemGUID;                                       //消耗道具GUID（参考Item.csv）
    public int iCostItemCount;                                      //消耗道具个数

    public S_CraftData()
    {
        Init();
    }

    /// <summary>
    /// Init is private, so only the constructor applies these defaults; a reset needs a new
    /// instance.
    /// </summary>
    private void Init()
    {
        iCostItemConsume = 0;
        // The cost type defaults to the item award type, with the consume value, item GUID and
        // count at 0.
        iCostItemType = ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item;
        iCostItemGUID = 0;
        iCostItemCount = 0;
    }
}

/// <summary>
/// 养成数据
/// </summary>
public class S_GrowData
{
    public int    iDBFID;             //偶像DBF ID, 从WeeklySchedule.txt中定义
    public int    iLastRceivedYearDay;//养成获得的一年中的第几天
    public int    iTodayScore;        //今天积分
    public int    iTotalScore;       //总积分

    public S_GrowData()
    {
        Init();
    }

    public void Init()
    {
        // All four fields return to 0, including the stored day of the year and both scores.
        iDBFID = 0;
        iLastRceivedYearDay = 0;
        iTodayScore = 0;
        iTotalScore = 0;
    }
}

/// <summary>
/// 养成排行榜单条
/// </summary>
public class S_GrowRankData
{
    public int    iRoleID;           //玩家RoleID
    public string strRoleName;       //玩家姓名
    public int    iLevel;            //偶像等级
    public int    iScore;            //当前积分
    public int    iRank;             //排名

    public S_GrowRankData()
    {
        Init();
    }

    public void Init()
    {
        iRoleID = 0;
        strRoleName = string.Empty;
        iLevel = 0;
        iScore = 0;
        iRank = 0;
    }
}

/// <summary>
/// 养成排行榜
/// </summary>
public class S_GrowRankingList
{
    /// <summary>
    /// Rank list holder; lastRefreshTS is a plain int timestamp while getRankTime is a DateTime set
    /// from the local clock.
    /// </summary>
    public int lastRefreshTS;        //表租数据刷新TimeStamp

    public DateTime getRankTime;     //排行榜信息获取时间

    public List<S_GrowRankData> listGrowRankData;

    public S_GrowRankingList()
    {
        listGrowRankData = new List<S_GrowRankData>();
        Init();
    }
    
    /// <summary>
    /// Init empties the rank list and stamps getRankTime with DateTime.Now, so resetting marks the
    /// list as fetched at the moment of the reset even though it holds no entries.
    /// </summary>
    public void Init()
    {
        lastRefreshTS = 0;
        getRankTime = DateTime.Now;
        listGrowRankData.Clear();
    }
}

/// <summary>
/// 运营活动-福利-NPC
/// </summary>
public class S_OperationalReward
{
    public ENUM_OperationalRewardType emType;        //运营活动-福利NPC-类型
    public int                        iGroup;        //运营活动-福利NPC-组
    public S_Flag_32                  sFlag;         //运营活动-福利NPC-已领取标识
    public int                        iValue;        //运营活动-福利NPC-全局累计变量
    public int                        iToDayGet;     //运营活动-福利NPC-当天领取了几次，跨天要重置

    public S_OperationalReward()
    {
        sFlag = new S_Flag_32();
        Init();
    }

    public void Init()
    {
        // A reset reward has the Null type and group -1, while its counters and claimed bits go
        // back to 0.
        emType = ENUM_OperationalRewardType.ENUM_OperationalRewardType_Null;
        // The group resets to -1, unlike the other int fields, which reset to 0.
        iGroup = -1;
        sFlag.Init();
        iValue = 0;
        iToDayGet = 0;
    }
}

public class S_StarAgencyRankData
{
    /// <summary>
    /// Init is declared above the fields it assigns; member order has no effect on this in C#, and
    /// the constructor calls it.
    /// </summary>
    public void Init()
    {
        this.iRoleID = 0;
        this.strRoleName = string.Empty;
        this.iScore = 0;
        this.iRank = 0;

    }
    //玩家roldID
    public int iRoleID;

    //玩家姓名
    public string strRoleName;

    //走红积分
    public int iScore;

    //排名
    public int iRank;

    public S_StarAgencyRankData()
    {
        this.Init();
    }
}

public class S_StarAgencyRankingList
{
    ///排行榜信息获取时间
    public DateTime getRankTime;
    public List<S_StarAgencyRankData> listRankData; 
    /// <summary>
    /// The constructor sets the same state Init produces, an empty list and the current local time,
    /// without calling Init.
    /// </summary>
    public S_StarAgencyRankingList()
    {
        this.listRankData = new List<S_StarAgencyRankData>();
        this.getRankTime = DateTime.Now;
    }
    /// <summary>
    /// Builds a new entry from the arguments and appends it; there is no sorting and no duplicate
    /// check, so list order is call order and two calls with the same rank or role both stay in the
    /// list; the null check only matters if the public listRankData was set to null from outside.
    /// </summary>
    public void AddList(int iRank  ,int iRoleID , int iScore , string  iName)
    {
        if(this.listRankData == null)
        {
            return;
        }
        S_StarAgencyRankData StarAgencyRankData = new S_StarAgencyRankData();
        StarAgencyRankData.iRank = iRank;
        StarAgencyRankData.iRoleID = iRoleID;
        StarAgencyRankData.strRoleName = iName;
        StarAgencyRankData.iScore = iScore;
        this.listRankData.Add(StarAgencyRankData);
    }
    /// <summary>
    /// Clears every entry and re-stamps getRankTime with the current local time.
    /// </summary>
    public void Init()
    {
        this.getRankTime = DateTime.Now;
        this.listRankData.Clear();
    }
}

public class S_ActivityNpgReport : IComparable
{
    public int iID;
    public int iRoleID; 
    public string strRoleName;  
    public int iPayDiamond;   
    public int iRewardDiamond;
    public Int32 iSortID;

    public S_ActivityNpgReport()
    {
        Init();
    }
    public void Init()
    {
        iID = 0;
        iRoleID = 0;
        strRoleName = string.Empty;
        iPayDiamond = 0;
        iRewardDiamond = 0;
        iSortID = 0;
    }
    /// <summary>
    /// Orders reports by iSortID ascending: a report with 3 compared to one with 5 returns -1,
    /// equal ids return 0, and larger returns 1; obj is cast directly, so a null obj throws
    /// NullReferenceException and any other type throws InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
        S_ActivityNpgReport RankTemp = (S_ActivityNpgReport)obj;
        if (iSortID > RankTemp.iSortID)
        {
            return 1;
        }
        else if (iSortID == RankTemp.iSortID)
        {
            return 0;
        }
        return -1;
    }
}

public class S_LimtedStoreData
{
    public int[] sBuyCount; //当前持有数量

    public S_LimtedStoreData()
    {
        // Eight buy counters, allocated before Init zeroes them.
        sBuyCount = new int[8];
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < sBuyCount.Length; i++)
        {
            sBuyCount[i] = 0;
        }
    }
}



public class S_AddSavvyExp
{
    public int[] iValue;

    public S_AddSavvyExp()
    {
        // Sixteen experience values, one per ENUM_AddExpType integer value; Set and Get both guard
        // this range.
        iValue = new int[16];

        Init();
    }

    public void Init()
    {
        for (int i = 0; i < iValue.Length; i++)
        {
            iValue[i] = 0;
        }
    }
    /// <summary>
    /// Stores the value at the slot for emType, replacing what was there; a type whose integer
    /// value lies outside 0 to 15 is ignored without error.
    /// </summary>
    public void Set(int iSetValue, ENUM_AddExpType emType)
    {
        if ((int)emType < 0 || (int)emType >= iValue.Length)
        {
            return;
        }

        iValue[(int)emType] = iSetValue;
    }

    /// <summary>
    /// Returns 0 both for an unset slot and for an out-of-range type, so callers cannot tell those
    /// two cases apart.
    /// </summary>
    public int Get(ENUM_AddExpType emType)
    {
        if ((int)emType < 0 || (int)emType >= iValue.Length)
        {
            return 0;
        }
        
        return iValue[(int)emType];
    }
    
    /// <summary>
    /// Maps each of the six listed experience types to its own system sentence from
    /// SentenceManager; any other type gives an empty string.
    /// </summary>
    public static string GetSavvyWord(ENUM_AddExpType type)
    {
        switch (type)
        {
            case ENUM_AddExpType.ENUM_AddExpType_ActingExp:
                return SentenceManager.GetSystemSentence(167);
            case ENUM_AddExpType.ENUM_AddExpType_SongExp:
                return SentenceManager.GetSystemSentence(168);
            case ENUM_AddExpType.ENUM_AddExpType_ModelExp:
                return SentenceManager.GetSystemSentence(169);
            case ENUM_AddExpType.ENUM_AddExpType_HostExp:
                return SentenceManager.GetSystemSentence(170);
            case ENUM_AddExpType.ENUM_AddExpType_DanceExp:
                return SentenceManager.GetSystemSentence(171);
            case ENUM_AddExpType.ENUM_AddExpType_ArtsExp:
                return SentenceManager.GetSystemSentence(172);
            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// Maps five of the experience types to the savvy type of the same name; ArtsExp and any
    /// unlisted type both return ENUM_SavvyType_Max.
    /// </summary>
    public static ENUM_SavvyType GetSavvyExpCahangeToSavvy(ENUM_AddExpType type)
    {
        switch (type)
        {
            case ENUM_AddExpType.ENUM_AddExpType_ActingExp:
                return ENUM_SavvyType.ENUM_SavvyType_Acting;
            case ENUM_AddExpType.ENUM_AddExpType_SongExp:
                return ENUM_SavvyType.ENUM_SavvyType_Song;
            case ENUM_AddExpType.ENUM_AddExpType_ModelExp:
                return ENUM_SavvyType.ENUM_SavvyType_Model;
            case ENUM_AddExpType.ENUM_AddExpType_HostExp:
                return ENUM_SavvyType.ENUM_SavvyType_Host;
            case ENUM_AddExpType.ENUM_AddExpType_DanceExp:
                return ENUM_SavvyType.ENUM_SavvyType_Dance;
            case ENUM_AddExpType.ENUM_AddExpType_ArtsExp:
                return ENUM_SavvyType.ENUM_SavvyType_Max;
            default:
                return ENUM_SavvyType.ENUM_SavvyType_Max;
        }
    }

}

public class S_UpdateListVersion
{
    public string strArtistPortrait;
    public string strAvatar;
    public string strBigData;
    public string strCloseUp;
    public string strDBF;
    public string strEffect;
    public string strGameObjectPrefab;
    public string strRoom;
    public string strSceneMap;
    public string strScenes;
    public string strSound;
    public string strUI;

    public S_UpdateListVersion()
    {
        this.Init();
    }

    /// <summary>
    /// All twelve category strings reset to empty, one per resource group.
    /// </summary>
    public void Init()
    {
        this.strArtistPortrait = string.Empty;
        this.strAvatar = string.Empty;
        this.strBigData = string.Empty;
        this.strCloseUp = string.Empty;
        this.strDBF = string.Empty;
        this.strEffect = string.Empty;
        this.strGameObjectPrefab = string.Empty;
        this.strRoom = string.Empty;
        this.strSceneMap = string.Empty;
        this.strScenes = string.Empty;
        this.strSound = string.Empty;
        this.strUI = string.Empty;
    }
}

/// <summary>
/// 活动公告
/// </summary>
public class S_Announcement
{
    //公告表中的GUID
    public int iGUID;

    //主题
    public string strSubject;

    //内容
    public string strContent;

    //Web版的URL
    public string strWebUrl;

    public S_Announcement()
    {
        Init();
    }

    /// <summary>
    /// Resets the GUID to 0 and subject, content and web URL to empty strings.
    /// </summary>
    public void Init()
    {
        iGUID = 0;
        strSubject = string.Empty;
        strContent = string.Empty;
        strWebUrl = string.Empty;
    }
}


/// <summary>
/// 任务完成后观众反馈及报酬
/// </summary>
public class S_NoticeFinishWage
{
    //报酬表中的GUID
    public int iReferenceServerData;

    public int iWage;//间接工资（万）

    public int iWageViews;//直接工资（走红值）

    public int iWageContribution;//贡献值

    public int  iWageStarAgencyViews; //演艺走红

    public S_NoticeFinishWage()
    {
        Init();
    }

    public void Init()
    {
        // All four wage values and the reference field reset to 0.
        this.iReferenceServerData = 0;
        iWage = 0;
        iWageViews = 0;
        iWageContribution = 0;
        iWageStarAgencyViews = 0;
    }
}

public class S_AchievementData
{
    //成就类型
    public ENUM_AchievementType emType;

    //当前记录数据的GUID，对应Achievement.csv
    public int iDBFID;

    //成就领取状态
    public ENUM_AchievementState emState;

    //当前成就统计值， 例如emType = ENUM_AchievementType_Upgrade时，这里表示当前该DBFID指向的服装的升级次数
    public int iValue;

    public S_AchievementData()
    {
        Init();
    }

    public void Init()
    {
        // A reset achievement uses type 0 and the in-progress state with a zero value.
        emType = ENUM_AchievementType.ENUM_AchievementType_0;
        iDBFID = 0;
        emState = ENUM_AchievementState.ENUM_AchievementState_InProgress;
        iValue = 0;
    }
}

public class S_AwardsData
{
    //奖品GUID，对应Award.csv中的ID项.
    public int iDBFID;

    //拥有奖品数量
    public int iCount;

    public S_AwardsData()
    {
        Init();
    }

    public void Init()
    {
        // Both the award id and the owned count reset to 0.
        iDBFID = 0;
        iCount = 0;
    }
}

public class S_CloseUpData
{
    public int iDBFID;                                              //对应CloseUp.csv的ID项
    public int iPoser;                                              //摆姿势
    public int iHairColor;                                          //发色ID
    public int[] sSalonID = new int[7];                             //沙龙位置信息
    public int[] sWearID = new int[20];                             //服装id

    public S_CloseUpData()
    {
        Init();
    }

    /// <summary>
    /// Unlike most Init methods in this file, this one replaces the arrays with new zeroed ones of
    /// 7 and 20 entries, so code holding the previous arrays keeps their old contents and no longer
    /// shares them with this instance.
    /// </summary>
    public void Init()
    {
        iDBFID = 0;
        iPoser = 0;
        iHairColor = 0;
        sSalonID = new int[7];
        sWearID = new int[20];
    }
}

public class S_ClothesData
{
    public int iDBFID;
    public int iTime;
    public ENUM_ClothesGroup emGroup;                               //生成服装时对应的 升级表格(Upgrade) 中的 Group 数据
    public int iUpgradeCount;                                       //服装升级次数
    /// <summary>
    /// Init assigns a new S_Flag_32 here on every call rather than resetting the existing one, so
    /// any reference to the old flag object stops tracking this instance.
    /// </summary>
    public S_Flag_32 sUpgradeLockFlag;                              //能力锁定标志位
    public int iAddValue1;                                          //能力升级增加数值1
    public int iAddValue2;                                          //能力升级增加数值2
    public int iAddValue3;                                          //能力升级增加数值3
    public int iAddValue4;                                          //能力升级增加数值4

    public S_ClothesData()
    {
        Init();
    }

    public void Init()
    {
        iDBFID = 0;
        iTime = 0;
        iUpgradeCount = 0;
        sUpgradeLockFlag = new S_Flag_32();
        iAddValue1 = 0;
        iAddValue2 = 0;
        iAddValue3 = 0;
        iAddValue4 = 0;
    }

    /// <summary>
    /// 判断当前存储点是否有衣服
    /// </summary>
    /// <returns>【true：没有，false：有】</returns>
    public bool IsEmpty()
    {
        if (this.iDBFID > 0)
            return false;
        return true;
    }

    /// <summary>
    /// 设置升级锁定标志
    /// </summary>
    /// <param name="value">32位标志位</param>
    public void SetUpgradeLockFlag(uint value)
    {
        sUpgradeLockFlag.flagData = value;
    }

    /// <summary>
    /// 设置能力升级锁定标志
    /// </summary>
    /// <param name="flag">ENUM_UpgradeLockFlag</param>
    public void SetUpgradeLockFlag(ENUM_UpgradeLockFlag flag, bool isLock)
    {
        const bool ON = true;
        const bool OFF = false;
        if (isLock == OFF)
        {
            this.sUpgradeLockFlag.SetFlagOff((int)flag);
        }
        else if (isLock == ON)
        {
            this.sUpgradeLockFlag.SetFlagOn((int)flag);
        }
    }

    /// <summary>
    /// 获取能力升级锁定标志
    /// </summary>
    /// <param name="flag">ENUM_UpgradeLockFlag</param>
    /// <returns></returns>
    public bool GetUpgradeLockFlag(ENUM_UpgradeLockFlag flag)
    {
        return this.sUpgradeLockFlag.GetFlag((int)flag);
    }

    /// <summary>
    /// 获取升级品质
    /// </summary>
    /// <returns></returns>
    public ENUM_QualityType GetQuality()
    {
        S_Upgrade_Tmp upgradeTmp = GameDataDB.UpgradeDB.GetData(100);
        if (upgradeTmp == null)
        {
            return ENUM_QualityType.ENUM_QualityType_0;
        }

        if (this.iUpgradeCount >= upgradeTmp.Quality_4)
        {
            return ENUM_QualityType.ENUM_QualityType_4;
        }
        else if (this.iUpgradeCount >= upgradeTmp.Quality_3)
        {
            return ENUM_QualityType.ENUM_QualityType_3;
        }
        else if (this.iUpgradeCount >= upgradeTmp.Quality_2)
        {
            return ENUM_QualityType.ENUM_QualityType_2;
        }
        else if (this.iUpgradeCount >= upgradeTmp.Quality_1)
        {
            return ENUM_QualityType.ENUM_QualityType_1;
        }

        return ENUM_QualityType.ENUM_QualityType_0;
    }

    /// <summary>
    /// 当前升级花费金币
    /// </summary>
    /// <returns></returns>
    public int GetUpdateCostMoney()
    {
        S_Upgrade_Tmp upgradeTmp = GameDataDB.UpgradeDB.GetData(200);
        if (upgradeTmp == null)
        {
            return 9999999;
        }
        return upgradeTmp.GetQualityValue(GetQuality());
    }

    /// <summary>
    /// 当前押注次数(未锁定的)
    /// </summary>
    /// <returns></returns>
    public int GetUpdateAbilityCount()
    {
        S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(iDBFID);
        if (clothesTmp == null)
        {
            return 0;
        }

        int updateCount = 0;
        if (clothesTmp.AbilityValue1 > 0)
        {
            updateCount += 1;
        }
        if (clothesTmp.AbilityValue2 > 0)
        {
            updateCount += 1;
        }
        if (clothesTmp.AbilityValue3 > 0)
        {
            updateCount += 1;
        }
        if (clothesTmp.AbilityValue4 > 0)
        {
            updateCount += 1;
        }
        return updateCount - GetAbilityLockCount();
    }

    /// <summary>
    /// 当前已经锁定的押注次数
    /// </summary>
    /// <returns></returns>
    public int GetAbilityLockCount()
    {
        int LockCount = 0;
        for (int i = 0; i < 4; i++)
        {
            if (GetUpgradeLockFlag((ENUM_UpgradeLockFlag)i))
            {
                LockCount++;
            }
        }
        return LockCount;
    }

    /// <summary>
    /// 获取当前需要花费的道具
    /// </summary>
    /// <returns></returns>
    public int GetUpdateCostItem()
    {
        int itemid = -1;
        switch (GetAbilityLockCount())
        {
            case 0:
                itemid = 205;
                break;
            case 1:
                itemid = 204;
                break;
            case 2:
                itemid = 203;
                break;
            case 3:
                itemid = 202;
                break;
            case 4:
                itemid = 201;
                break;
            default:
                return 999;
        }

        S_Upgrade_Tmp upgradeTmp = GameDataDB.UpgradeDB.GetData(itemid);
        if (upgradeTmp == null)
        {
            return 999;
        }
        return upgradeTmp.GetQualityValue(GetQuality());
    }

    /// <summary>
    /// 当前升级需要道具
    /// </summary>
    /// <returns></returns>
    public int GetUpdateCostItemGUID()
    {
        int itemid = 0;
        switch (GetQuality())
        {
            case ENUM_QualityType.ENUM_QualityType_0:
                itemid = 1;
                break;
            case ENUM_QualityType.ENUM_QualityType_1:
                itemid = 2;
                break;
            case ENUM_QualityType.ENUM_QualityType_2:
                itemid = 3;
                break;
            case ENUM_QualityType.ENUM_QualityType_3:
                itemid = 4;
                break;
            case ENUM_QualityType.ENUM_QualityType_4:
                itemid = 5;
                break;
         }
        return itemid;
    }

    /// <summary>
    /// 获取范围区间最小值
    /// </summary>
    /// <returns></returns>
    public int GetUpdateMinValue()
    {
        S_Upgrade_Tmp upgradeTmp = GameDataDB.UpgradeDB.GetData(300);
        if (upgradeTmp == null)
        {
            return 0;
        }
        return upgradeTmp.GetQualityValue(GetQuality());
    }

    /// <summary>
    /// 获取范围区间最大值
    /// </summary>
    /// <returns></returns>
    public int GetUpdateMaxValue()
    {
        S_Upgrade_Tmp upgradeTmp = GameDataDB.UpgradeDB.GetData(301);
        if (upgradeTmp == null)
        {
            return 0;
        }
        return upgradeTmp.GetQualityValue(GetQuality());
    }

    /// <summary>
    /// 获取当前品质的升级进度百分比
    /// </summary>
    /// <returns></returns>
    public int GetBarPercentage()
    {
        S_Upgrade_Tmp upgradeTmp = GameDataDB.UpgradeDB.GetData(100);
        if (upgradeTmp == null)
        {
            return 0;
        }

        ENUM_QualityType eQualityType = GetQuality();
        if (eQualityType == ENUM_QualityType.ENUM_QualityType_4)
        {
            return 100;
        }

        int iCulQualityValue = upgradeTmp.GetQualityValue(eQualityType);
        int iNextQualityValue = upgradeTmp.GetQualityValue((ENUM_QualityType)((int)eQualityType + 1));
        int iCulIntervalValue = iNextQualityValue - iCulQualityValue;

        if (iCulIntervalValue <= 0)
        {
            return 100;
        }
        return (iUpgradeCount - iCulQualityValue) * 100 / iCulIntervalValue;
    }

    /// <summary>
    /// 计算出来的总战力
    /// </summary>
    /// <returns></returns>
    public int GetPower()
    {
        S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(iDBFID);
        if (clothesTmp == null)
        {
            return 0;
        }

        if ((int)clothesTmp.WearPosition < 0 || (int)clothesTmp.WearPosition > 18)
        {
            return 0;
        }

        S_Upgrade_Tmp upgradeTmp = GameDataDB.UpgradeDB.GetData((int)clothesTmp.WearPosition);
        if (upgradeTmp == null)
        {
            return 0;
        }

        return upgradeTmp.GetQualityValue(GetQuality());
    }

}

public class S_ItemData
{
    public int iDBFID;
    public int iCount;

    public S_ItemData()
    {
        Init();
    }

    public void Init()
    {
        // Both the item id and its count reset to 0.
        iDBFID = 0;
        iCount = 0;
    }
}

public class S_QuestData
{
    //玩家这个任务的数据
    public int iDBFID;

    public ENUM_QuestState emState;

    public ENUM_SyncQuestDataType emSyncType;

    public S_QuestData()
    {
        Init();
    }

    public void Init()
    {
        iDBFID = 0;
        // A reset quest is in progress and marked with the sync type.
        emState = ENUM_QuestState.ENUM_QuestState_InProgress;
        emSyncType = ENUM_SyncQuestDataType.ENUM_SyncQuestDataType_Sync;
    }
}

/// <summary>
/// 战斗中使用--道具攻略（道具使用次数限制）
/// </summary>
public class S_NoticeData
{
    //玩家当前公告数据
    public int iDBFID;

    //时长（秒）
    public int iTotalCount;

    //失败次数
    public int iFailureCount;

    //服务器到期时间,客户端倒计时剩余时间显示使用。
    public DateTime sEndTimeForClient;

    public S_NoticeData()
    {
        Init();
    }

    /// <summary>
    /// Init resets the id and counters but not sEndTimeForClient, which a new instance leaves at
    /// default(DateTime) and a reused one keeps at its earlier value.
    /// </summary>
    public void Init()
    {
        iDBFID = 0;
        iTotalCount = 0;
        iFailureCount = 0;
    }
}
