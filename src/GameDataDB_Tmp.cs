using System.Collections.Generic;
using System;
using UnityEngine;
using LitJson;

#region Tmp文件记录
public class S_ActivityCB_Tmp : I_BaseDBF //游戏連絡簿
{
    public int GUID;                        //Index
    public string Name;                     //名称
    public string Note;                     //Note
    public string BulletinAtlas;            //公告图ATLAS
    public string BulletinPic;              //公告图图片名
    public int Begin_Date;                  //开始日期
    public int End_Date;                    //结束日期

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}
public class S_Teletext_Tmp : I_BaseDBF  //文字公告
{
    public int GUID;            //Index
    public string Name;         //名稱
    public string ButtonText;   //按鈕文字
    public int SentenceGUID;        //文本 datasentencesystem GUID
    public int SentenceGUID_2;      //文本 datasentencesystem GUID
    public int SentenceGUID_3;      //文本 datasentencesystem GUID
    public int SentenceGUID_4;      //文本 datasentencesystem GUID
    public int SentenceGUID_5;      //文本 datasentencesystem GUID
    public int SentenceGUID_6;      //文本 datasentencesystem GUID
    public int SentenceGUID_7;      //文本 datasentencesystem GUID
    public int SentenceGUID_8;      //文本 datasentencesystem GUID
    public int SentenceGUID_9;      //文本 datasentencesystem GUID
    public int SentenceGUID_10;     //文本 datasentencesystem GUID
    public string Picture_Atlas_1;  //图片 Atlas
    public string Picture_Atlas_2;  //图片 Atlas
    public string Picture_Atlas_3;  //图片 Atlas
    public string Picture_Atlas_4;  //图片 Atlas
    public string Picture_Atlas_5;  //图片 Atlas
    public string Picture_Atlas_6;  //图片 Atlas
    public string Picture_Atlas_7;  //图片 Atlas
    public string Picture_Atlas_8;  //图片 Atlas
    public string Picture_Atlas_9;  //图片 Atlas
    public string Picture_Atlas_10;  //图片 Atlas
    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}
public class S_FriendVisitTopic_Tmp : I_BaseDBF  //互访谈话内容
{
    public int GUID;                        //Index
    public ENUM_FriendVisitTopicType Type;         //类型
    public string TopicContent;             //话题内容
    public string Answer_1;                 //答案1
    public string Answer_2;                 //答案2
    public string Answer_3;                 //答案3
    public string Answer_4;                 //答案4

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}

public class S_LimitedOnSell_Tmp : I_BaseDBF // 限时贩售
{
    public int GUID;		//Index
    public string Name;		//名称
    public string Note;		//Note
    public string OnSell_Atlas;//活动中心图片 Atlas
    public int Begin_Date;		//开始日期
    public int End_Date;		//结束日期
    public int Hours;		//开始日期 時
    public int CostDiamond;		//花費鑽石數量
    public int RewardGUID_0;		//領取內容 datarewardsystem GUID
    public int RewardGUID_1;		//領取內容 datarewardsystem GUID
    public int RewardGUID_2;		//領取內容 datarewardsystem GUID
    public int RewardGUID_3;		//領取內容 datarewardsystem GUID
    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}
public class S_ResetRule_Tmp : I_BaseDBF  //可重複刷新規則
{
    public int GUID;                //Index
    /// <summary>
    /// Index 0 is the first reset of the day. A value of 0 means the reset is free and -1 means no
    /// reset is allowed. GetResetPrice relies on both meanings.
    /// </summary>
    public int ResetPrice_00;       //第0次刷新費用(0表示免費刷新，-1表示不能刷新)
    public int ResetPrice_01;       //第1次刷新費用
    public int ResetPrice_02;       //第2次刷新費用
    public int ResetPrice_03;       //第3次刷新費用
    public int ResetPrice_04;       //第4次刷新費用
    public int ResetPrice_05;       //第5次刷新費用
    public int ResetPrice_06;       //第6次刷新費用
    public int ResetPrice_07;       //第7次刷新費用
    public int ResetPrice_08;       //第8次刷新費用
    public int ResetPrice_09;       //第9次刷新費用

    public int GetGUID() { return GUID; }
    public void ParseJson(string JsonString, I_BaseDBF Record) { }

    /// <summary>
    /// Maps a daily reset count to its price. Negative counts and negative table prices both return
    /// invalidCost, so a caller can treat any result at or above it as "cannot reset". A count past
    /// the last slot reuses ResetPrice_09. Example: count 12 returns ResetPrice_09, and if
    /// ResetPrice_09 is -1 the result is 999999999.
    /// </summary>
    public int GetResetPrice(int dailyResetCount)
    {
        // Sentinel returned when no reset is allowed. It sits far above any plausible price, so a
        // plain "can afford" check fails on its own.
        int invalidCost = 999999999;

        int[] allCost = {
            ResetPrice_00 ,
            ResetPrice_01 ,
            ResetPrice_02 ,
            ResetPrice_03 ,
            ResetPrice_04 ,
            ResetPrice_05 ,
            ResetPrice_06 ,
            ResetPrice_07 ,
            ResetPrice_08 ,
            ResetPrice_09
        };
        int maxIndex = allCost.Length;
        int retValue = 0;

        if (dailyResetCount < 0)
        {
            return invalidCost;
        }
        else if (dailyResetCount >= maxIndex)
        {
            // Counts at or beyond the table length clamp to the last slot, so the final price
            // applies to every later reset that day.
            retValue = allCost[maxIndex-1];
        }
        else
        {
            retValue = allCost[dailyResetCount];
        }

        // A table value of -1 means the reset is forbidden. It turns into the sentinel so that no
        // caller ever sees a negative cost.
        if (retValue < 0)
        {
            return invalidCost;
        }

        return retValue;
    }
}
public class S_FunctionSwitch_Tmp : I_BaseDBF   // 功能开关设置
{
    public int GUID;                    //Index
    public string Name;                 //参数名称
    public int Value;                   //判断式所使用的值
    public int Value_0;                 //各版本使用的值
    public int Value_1;                 //各版本使用的值
    public int Value_2;                 //各版本使用的值
    public int Value_3;                 //各版本使用的值
    public int Value_4;                 //各版本使用的值
    public int Value_5;                 //各版本使用的值
    public int Value_6;                 //各版本使用的值
    public int Value_7;                 //各版本使用的值

    /// <summary>
    /// Returns the row's Value field, or 0 when no row exists for the GUID. A missing switch
    /// therefore reads the same as a switch set to 0.
    /// </summary>
    public static int GetValue(int guid)
    {
        S_FunctionSwitch_Tmp _pTmp = GameDataDB.FunctionSwitchDB.GetData(guid);
        if (_pTmp == null) return 0;
        return _pTmp.Value;
    }

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}

public class S_ItemMallNote_Tmp : I_BaseDBF                 //道具說明表
{
    public int GUID;            //Index
    public int Type;            //道具類型
    public string IconName;     //最底部的小圖示名稱
    public string ItemNote;     //說明文字

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}
public class S_ActivityWheel_Tmp : I_BaseDBF //轉盤活動
{
    public int GUID;                //Index
    public string Name;             //名稱
    public string Note;             //Note
    public string BulletinAtlas;    //公告图ATLAS
    public string BulletinPic;      //公告图图片名
    public string BackgroundAtlas;  //活動背景圖Atlas
    public int Begin_Date;          //开始日期
    public int End_Date;            //结束日期
    public int Money;               //抽一次所需的金钱数量
    public int Diamond;             //抽一次所需的钻石数量
    /// <summary>
    /// A value of -1 means unlimited free draws per day.
    /// </summary>
    public int MoneyFreeTimes;      //每天1次免费抽金币次数 -1 == 无限次免费
    public int DiamondFreeTimes;    //每天1次免费抽钻次数 -1 == 无限次免费
    public int MoneyLargerRate;     //再抽出Money下方指定道具的机率（X%）
    public int DiamondLargerRate;   //再抽出Diamond下方指定道具的机率（X%）
    public int MoneyActivityWheelReward;    //Money再抽出额外奖励
    public int DiamondActivityWheelReward;  //Diamond再抽出额外奖励
    public int StressReliever;              //拿到释压札记数量
    public int IncreaseAP;                  //补足体力数量
    /// <summary>
    /// The refill takes effect only while the current AP is below this value.
    /// </summary>
    public int IncreaseAP_Limit;            //补足体力的AP小于于现在的AP数值才作用

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}
public class S_ActivityWheelRewaed_Tmp : I_BaseDBF//转盘活动转出道具指定列表
{
    public int GUID;                    //Index
    public int ShotRewardGUID_0;        //转出奖励的 GUID，datarewardsystem的GUID
    public int ShotRewardGUID_1;        //转出奖励的 GUID，datarewardsystem的GUID
    public int ShotRewardGUID_2;        //转出奖励的 GUID，datarewardsystem的GUID
    public int ShotRewardGUID_3;        //转出奖励的 GUID，datarewardsystem的GUID

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}

public class S_CGMemories_Tmp : I_BaseDBF //剧情图片
{
    public int GUID;                        //Index
    public ENUM_MemoriesType Story;		        //故事线(0:转盘，1:帅气故事，2:恋人故事，3:特殊balbal)
    public int Chapter;		                //章节次序
    public int Section;		                //小节次序
    public int Type;		                //类型
    public int NPC;		                    //角色ID
    public string Name;		                //名称
    public int MainQuestGUID;		        //前导任务编号 dataquestsystem的GUID
    public int QuestMilestone;		        //步骤数值
    public int EventFlag_Check;		        //开启金钱 DataMoney底下的GUID
    public int ConditionFlag;		        //多个旗标判断式，使用;切分 ex:1;2;3
    public string PicName;		            //图片档名
    public int UnlockDiamond;		        //解锁花费钻石
    public int DialogueID_1;		        //大厅对白
    public int DialogueID_2;		        //大厅对白2
    public int DialogueID_3;		        //电视盲点对白
    public int DialogueID_4;		        //事件对白
    public string AtlsaName;                //图集名称

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}
#endregion
# region 18.服飾套裝
public class S_Suit_Tmp : I_BaseDBF
{//服飾套裝  datasuit

    /// <summary>
    /// 套裝編號
    /// </summary>
    public int GUID;
    /// <summary>
    /// 套裝名稱
    /// </summary>
    public string Name;
    /// <summary>
    /// Note
    /// </summary>
    public string Note;
    /// <summary>
    /// 分類
    /// </summary>
    public ENUM_SuitGroup Type;
    /// <summary>
    /// 所需類型配件數量
    /// </summary>
    public int Flag;
    /// <summary>
    /// 图片名称
    /// </summary>
    public string PicName;
    /// <summary>
    /// 特殊属性1属性类型
    /// </summary>
    public int AbilityType1;
    /// <summary>
    /// 特殊属性2属性类型
    /// </summary>
    public int AbilityType2;
    /// <summary>
    /// 特殊属性3属性类型
    /// </summary>
    public int AbilityType3;
    /// <summary>
    /// 特殊属性4属性类型
    /// </summary>
    public int AbilityType4;
    /// <summary>
    /// 特殊属性1属性值
    /// </summary>
    public int AbilityValue1;
    /// <summary>
    /// 特殊属性2属性值
    /// </summary>
    public int AbilityValue2;
    /// <summary>
    /// 特殊属性3属性值 
    /// </summary>
    public int AbilityValue3;
    /// <summary>
    /// 特殊属性4属性值
    /// </summary>
    public int AbilityValue4;
    /// <summary>
    /// 服裝組合1
    /// </summary>
    public int ClothesGUID_0;
    /// <summary>
    /// 服裝組合2
    /// </summary>
    public int ClothesGUID_1;
    /// <summary>
    /// 服裝組合3
    /// </summary>
    public int ClothesGUID_2;
    /// <summary>
    /// 服裝組合4
    /// </summary>
    public int ClothesGUID_3;
    /// <summary>
    /// 服裝組合5
    /// </summary>
    public int ClothesGUID_4;
    /// <summary>
    /// 服裝組合6
    /// </summary>
    public int ClothesGUID_5;
    /// <summary>
    /// 服裝組合7
    /// </summary>
    public int ClothesGUID_6;
    /// <summary>
    /// 服裝組合8
    /// </summary>
    public int ClothesGUID_7;
    /// <summary>
    /// 服裝組合9
    /// </summary>
    public int ClothesGUID_8;
    /// <summary>
    /// 服裝組合10
    /// </summary>
    public int ClothesGUID_9;
    /// <summary>
    /// 完成套裝獎勵(avg分支)
    /// </summary>
    public int RewardGUID;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }

    /// <summary>
    /// Returns the localized group name through fixed system sentence IDs. Any group not listed
    /// returns string.Empty rather than null.
    /// </summary>
    public static string GetGroupName(ENUM_SuitGroup group)
    {
        switch (group)
        {
            case ENUM_SuitGroup.ENUM_SuitGroup_Festival: return SentenceManager.GetSystemSentence(3201);
            case ENUM_SuitGroup.ENUM_SuitGroup_FairyTale: return SentenceManager.GetSystemSentence(3202);
            case ENUM_SuitGroup.ENUM_SuitGroup_Banquet: return SentenceManager.GetSystemSentence(3203);
            case ENUM_SuitGroup.ENUM_SuitGroup_Delight: return SentenceManager.GetSystemSentence(3204);
            case ENUM_SuitGroup.ENUM_SuitGroup_Leisure: return SentenceManager.GetSystemSentence(3205);
        }

        return string.Empty;
    }

}
# endregion
# region 20.商店结构表
public class S_GoodsStore_Tmp : I_BaseDBF
{//商店结构表  datagoodsstore

    /// <summary>
    /// Index
    /// </summary>
    public int GUID;
    /// <summary>
    /// 商店名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 商店类型
    /// </summary>
    public ENUM_GoodsStoreType StoreType;
    /// <summary>
    /// 商品总存活量
    /// </summary>
    public int ListLimit;
    /// <summary>
    /// 可重复刷新規則
    /// </summary>
    public int ResetRuleGUID;
    /// <summary>
    /// 进入商店指定道具
    /// </summary>
    public int CostItemGUID;
    /// <summary>
    /// 商店色调
    /// </summary>
    public int ColorGUID;
    /// <summary>
    /// 商店色调说明
    /// </summary>
    public string Note;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }

}
# endregion
# region 21.商品
public class S_Goods_Tmp : I_BaseDBF
{//商品  datagoods

    /// <summary>
    /// Index
    /// </summary>
    public int GUID;
    /// <summary>
    /// 商店GUID
    /// </summary>
    public int GoodsStoreGUID;
    /// <summary>
    /// 购买指定消耗道具
    /// </summary>
    public int CostItemGUID;
    /// <summary>
    /// 购买指定道具消耗数量
    /// </summary>
    public int CostItemCount;
    /// <summary>
    /// 商品类型
    /// </summary>
    public ENUM_GoodsType GoodsType;
    /// <summary>
    /// 给予指定道具
    /// </summary>
    public int GiveItemGUID;
    /// <summary>
    /// 每次点选给予几个商品
    /// </summary>
    public int GoodsHeap;
    /// <summary>
    /// 给予免花钱服装
    /// </summary>
    public int GiveClothesGUID;
    /// <summary>
    /// 可购买重复次数(-1:无限制)
    /// </summary>
    public int MaxCount;
    /// <summary>
    /// 网购名称
    /// </summary>
    public string NetworkStoreName;
    /// <summary>
    /// 网购店家网站
    /// </summary>
    public string StoreSite;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }

}
# endregion
# region 22.每日日常
public class S_QuestDaily_Tmp : I_BaseDBF
{

    /// <summary>
    /// Index
    /// </summary>
    public int GUID;
    /// <summary>
    /// 任务名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 任务类型，用于判断执行的任务内容
    /// </summary>
    public ENUM_QuestDailyType Type;
    /// <summary>
    /// 对应任务类型的条件数值
    /// </summary>
    public int Condition;
    public string Note;
    /// <summary>
    /// 完成任务奖励
    /// </summary>
    public int RewardGUID;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }

}
# endregion
#region 03_Others
public class S_DefineValueInt_Tmp : I_BaseDBF
{//值定义（整数）

    /// <summary>
    /// Index
    /// </summary>
    public int GUID;
    /// <summary>
    /// 数值
    /// </summary>
    public int ValueInt;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }

}
public class S_DefineValueFloat_Tmp : I_BaseDBF
{//值定义（浮点数）

    /// <summary>
    /// Index
    /// </summary>
    public int GUID;
    /// <summary>
    /// 数值
    /// </summary>
    public double ValueFloat;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }

}
#endregion
# region 23.女友约会
public class S_NpcLoveDate_Tmp : I_BaseDBF
{//女友约会
    public int GUID;                    //Index
    public int BeginNumber;             //亲密度下界，允许约会
    public int EndNumber;               //亲密度上界，允许约会
    public string NpcNote;              //NPC约会说明
    public string LoveDialogue;         //约会成功文字
    public string FailDialogue;         //约会失败文字
    public int DialogueGUID_1;          //亲密度500对白（500~699）
    public int DialogueGUID_2;          //亲密度700对白（700~999）
    public int DialogueGUID_3;          //亲密度1000对白（1000~1499）
    public int DialogueGUID_4;          //亲密度1500对白（1500~1999）
    public int DialogueGUID_5;          //亲密度2000对白（2000~2999）
    public int DialogueGUID_6;          //亲密度3000对白（3000~以上）

    public int GetGUID() { return GUID; }
    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}
public class S_TopicLoveDate_Tmp : I_BaseDBF
{//抉擇分支

    /// <summary>
    /// Index
    /// </summary>
    public int GUID;
    /// <summary>
    /// DialogueGUID
    /// </summary>
    public int DialogueGUID;
    /// <summary>
    /// 选项1
    /// </summary>
    public int Option1;
    /// <summary>
    /// 选项2
    /// </summary>
    public int Option2;
    /// <summary>
    /// 选项3
    /// </summary>
    public int Option3;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }

}
# endregion
# region 24.职业时逸能量
public class S_ProvideAP_Tmp : I_BaseDBF
{//依照职业不同，供给体力参数

    public int GUID;
    /// <summary>
    /// 开始时间（小时） 0~23
    /// </summary>
    public int BeginHour;
    /// <summary>
    /// 结束时间（小时） 1~24
    /// </summary>
    public int EndHour;
    /// <summary>
    /// 增加体力
    /// </summary>
    public int AddAP;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }

}
#endregion
# region 25.VIP等级
public class S_VipLevel_Tmp : I_BaseDBF
{//VIP等级

    /// <summary>
    /// VIP等级,即Index
    /// </summary>
    public int GUID;
    /// <summary>
    /// 升级所需沙晶粉末
    /// </summary>
    public int Exp;
    /// <summary>
    /// 可购买时逸能量次数（-1无限次）
    /// </summary>
    public int BuyApCount;
    /// <summary>
    /// 可挑战Sunny之绘次数(-1无限次，基本上是0)
    /// </summary>
    public int BattleTimes;
    /// <summary>
    /// 拜访奖励次数（-1无限次）
    /// </summary>
    public int VisitRewardTimes;
    /// <summary>
    /// 远程留言次数(-1无限次)
    /// </summary>
    public int TakeNoticeTimes;
    /// <summary>
    /// 登錄額外獲得 時逸能量
    /// </summary>
    public int LoginItemCount_0;
    /// <summary>
    /// 登錄額外獲得 SP
    /// </summary>
    public int LoginItemCount_1;
    /// <summary>
    /// 登錄額外獲得 沙晶嵌晶
    /// </summary>
    public int LoginItemCount_2;
    /// <summary>
    /// 登錄額外獲得 勋章
    /// </summary>
    public int LoginItemCount_3;
    /// <summary>
    /// 登錄額外獲得 蓝钻
    /// </summary>
    public int LoginItemCount_4;
    /// <summary>
    /// 禮包類型_01
    /// </summary>
    public ENUM_DrawingBoxDataAwardType VipGift_Type_0;
    /// <summary>
    /// 禮包物件甬_01
    /// </summary>
    public int VipGift_Guid_0;
    /// <summary>
    /// 禮包數量_01
    /// </summary>
    public int VipGift_Count_0;
    /// <summary>
    /// 禮包類型_02
    /// </summary>
    public ENUM_DrawingBoxDataAwardType VipGift_Type_1;
    /// <summary>
    /// 禮包物件甬_02
    /// </summary>
    public int VipGift_Guid_1;
    /// <summary>
    /// 禮包數量_02
    /// </summary>
    public int VipGift_Count_1;
    /// <summary>
    /// 禮包類型_03
    /// </summary>
    public ENUM_DrawingBoxDataAwardType VipGift_Type_2;
    /// <summary>
    /// 禮包物件甬_03
    /// </summary>
    public int VipGift_Guid_2;
    /// <summary>
    /// 禮包數量_03
    /// </summary>
    public int VipGift_Count_2;
    /// <summary>
    /// 禮包類型_04
    /// </summary>
    public ENUM_DrawingBoxDataAwardType VipGift_Type_3;
    /// <summary>
    /// 禮包物件甬_04
    /// </summary>
    public int VipGift_Guid_3;
    /// <summary>
    /// 禮包數量_04
    /// </summary>
    public int VipGift_Count_3;
    /// <summary>
    /// 禮包類型_05
    /// </summary>
    public ENUM_DrawingBoxDataAwardType VipGift_Type_4;
    /// <summary>
    /// 禮包物件甬_05
    /// </summary>
    public int VipGift_Guid_4;
    /// <summary>
    /// 禮包數量_05
    /// </summary>
    public int VipGift_Count_4;
    /// <summary>
    /// 可重复刷新次数(-1无限制,0禁止刷新)Sunny之绘
    /// </summary>
    public int ResetRule_Battle;
    /// <summary>
    /// 可重复刷新次数(-1无限制,0禁止刷新)Goods
    /// </summary>
    public int ResetRule_Goods;
    /// <summary>
    /// 可重复刷新次数(-1无限制,0禁止刷新)Goods2
    /// </summary>
    public int ResetRule_Goods2;
    /// <summary>
    /// 可重复刷新次数(-1无限制,0禁止刷新)TakeNotice 远程留言
    /// </summary>
    public int ResetRule_TakeNotice;
    /// <summary>
    /// 可重复刷新次数(-1无限制,0禁止刷新)TakeFans 外出赚钱
    /// </summary>
    public int ResetRule_TakeFans;
    /// <summary>
    /// VIP等级 最大好友数（（-1无上限））
    /// </summary>
    public int RoleLevel_MaxFriend;
    /// <summary>
    /// VIP等级 最大时逸能量数（（-1无上限））
    /// </summary>
    public int RoleLevel_MaxAP;
    /// <summary>
    /// 额外对战奖励加成
    /// </summary>
    public int BattleBonus;
    /// <summary>
    /// 额外外出赚钱加成
    /// </summary>
    public int WageBonus;
    /// <summary>
    /// 所属角色造型存放上限
    /// </summary>
    public int MaxOutfitStorage;
    /// <summary>
    /// 角色造型可装备背景数量
    /// </summary>
    public int MaxWearStorage;
    /// <summary>
    /// 角色服装拥有最大上限
    /// </summary>
    public int MaxClothesCount;

    /// <summary>
    /// Filled only by ParseJson. It stays null until that method has run for this record.
    /// </summary>
    public List<VipLevelewardData> m_AllReward;

    private int REWARD_MAX_COUNT = 5;
    public struct VipLevelewardData
    {
        public ENUM_GoodsType RewardType;
        public int RewardGUID;
        public int RewardCount;
    }

    /// <summary>
    /// Returns the Exp value stored on the given level's row, or 0 when the level has no row. It
    /// can return 0 past the last level.
    /// </summary>
    public static int GetNextExp(int level)
    {
        S_VipLevel_Tmp vipTmp = GameDataDB.VipLevelDB.GetData(level);
        if (vipTmp == null)
        {
            return 0;
        }

        return vipTmp.Exp;
    }

    public int GetGUID() { return GUID; }

    /// <summary>
    /// Builds m_AllReward from the keys VipGift_Guid_1 to VipGift_Guid_5, with matching Type and
    /// Count keys. These key suffixes start at 1, while the VipGift_*_0 fields are numbered from 0,
    /// so the field names and the JSON keys are offset by one. The list is rebuilt on every call.
    /// </summary>
    public void ParseJson(string JsonString, I_BaseDBF Record)
    {
        JsonData _pJD = JsonMapper.ToObject(JsonString);

        m_AllReward = new List<VipLevelewardData>();

        string code;
        string key;

        for (int i = 0; i < REWARD_MAX_COUNT; ++i)
        {
            VipLevelewardData sData = new VipLevelewardData();

            // The JSON key suffix is one-based, so loop index 0 reads "VipGift_Guid_1".
            int index = i + 1;

            key = "VipGift_Guid_" + index.ToString();
            if (_pJD.hasKey(key))
            {
                code = _pJD[key.ToString()].ToString();
                int.TryParse(code, out sData.RewardGUID);
            }


            key = "VipGift_Type_" + index.ToString();
            if (_pJD.hasKey(key))
            {
                int type = 0;
                code = _pJD[key.ToString()].ToString();
                // The type is applied only when it parses. Otherwise RewardType keeps its default
                // enum value of 0.
                if (int.TryParse(code, out type))
                {
                    sData.RewardType = (ENUM_GoodsType)type;
                }
            }

            key = "VipGift_Count_" + index.ToString();
            if (_pJD.hasKey(key))
            {
                code = _pJD[key.ToString()].ToString();
                int.TryParse(code, out sData.RewardCount);
            }

            // A slot with no GUID, whether missing or unparsable, is treated as empty and dropped.
            // The list can therefore hold fewer than REWARD_MAX_COUNT entries, and can be empty.
            if (sData.RewardGUID == 0)
            {
                continue;
            }

            m_AllReward.Add(sData);

        }
    }
}
#endregion
# region 26.任务日志奖励表
public class S_NoticeReward_Tmp : I_BaseDBF
{//任務日志奖励

    /// <summary>
    /// 奖励Index（即完成进度为何种状态）
    /// </summary>
    public int GUID;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }

}
# endregion
# region 27.职业排序表
public class S_Company_Tmp : I_BaseDBF
{//职业排序

    public int GUID;
    public ENUM_CompanyGroupType GroupType;
    /// <summary>
    /// Scene GUID
    /// </summary>
    public int SceneGUID;
    public int ListLimit;
    /// <summary>
    /// 可重复刷新規則GUID
    /// </summary>
    public int CanResetList;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}
#endregion
#region 05_Portrait
public class S_Portrait_Tmp : I_BaseDBF
{//头像框编号

    /// <summary>
    /// Index
    /// </summary>
    public int GUID;
    /// <summary>
    /// 头像图来源Atlas名
    /// </summary>
    public string IconAtlas;
    /// <summary>
    /// 头像图片名
    /// </summary>
    public string IconSprite;
    /// <summary>
    /// 开通花费钻石数量
    /// </summary>
    public int CostDiamond;
    public int CostMoney;
    public int VipLevel;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }

}
#endregion
#region 06_ArtistTitle
public class S_ArtistTitleGroup_Tmp : I_BaseDBF
{//畫商稱號群組表

    /// <summary>
    /// 畫商稱號群組Index
    /// </summary>
    public int GUID;
    public string Name;
    public int Level_0;
    public int Level_1;
    public int Level_2;
    public int Level_3;
    public int Level_4;
    public int Level_5;
    public int Level_6;
    public int Level_7;
    public int Level_8;
    public int Level_9;

    public int GetGUID() { return GUID; }

    /// <summary>
    /// Allocates a new ten-element array on every call, in the order Level_0 to Level_9. The array
    /// index is the title level.
    /// </summary>
    public int[] GetTitleGUIDs()
    {
        int[] titleArray =
        {
            Level_0 ,
            Level_1 ,
            Level_2 ,
            Level_3 ,
            Level_4 ,
            Level_5 ,
            Level_6 ,
            Level_7 ,
            Level_8 ,
            Level_9 ,
        };

        return titleArray;
    }

    /// <summary>
    /// Maps a zero-based level to its title record through the Level_0 to Level_9 fields. Levels
    /// outside 0 to 9 return null, and a level whose slot holds an unknown GUID returns whatever
    /// GetData gives for that GUID.
    /// </summary>
    public S_ArtistTitleData_Tmp GetTitleTmp(int level)
    {
        int[] titleArray = GetTitleGUIDs();
        if (level < 0 || level >= titleArray.Length)
        {
            return null;
        }

        return GameDataDB.ArtistTitleDataDB.GetData(titleArray[level]);
    }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }

}

# endregion
#region 17.活動桌面
public class S_ActivityGrow_Tmp : I_BaseDBF
{

    /// <summary>
    /// 活动Index
    /// </summary>
    public int GUID;
    /// <summary>
    /// 活动名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 活动Note
    /// </summary>
    public string Note;
    /// <summary>
    /// 活动旁加Note
    /// </summary>
    public string SubNote;
    /// <summary>
    /// 公告图ATLAS
    /// </summary>
    public string BulletinAtlas;
    /// <summary>
    /// 公告图图片名
    /// </summary>
    public string BulletinPic;
    /// <summary>
    /// 标题图图片名
    /// </summary>
    public string TitlePic;
    /// <summary>
    /// 开始日期
    /// </summary>
    public int Begin_Date;
    /// <summary>
    /// 结束日期
    /// </summary>
    public int End_Date;
    /// <summary>
    /// 领取所需指定道具
    /// </summary>
    public int ItemGUID;
    /// <summary>
    /// 领取所需指定道具数量
    /// </summary>
    public int ItemCount;
    /// <summary>
    /// 禮包獎勵
    /// </summary>
    public int RewardGUID;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }

}
public class S_StarAgency_Tmp : I_BaseDBF
{//明星事務所

    public int GUID;
    /// <summary>
    /// 明星事務所名稱
    /// </summary>
    public string Name;
    /// <summary>
    /// Npc 來源datanpcsystem GUID
    /// </summary>
    public int NpcDataGUID;
    /// <summary>
    /// 商店來源datagoodsstore GUID
    /// </summary>
    public int GoodsStoreGUID;
    /// <summary>
    /// 商店Note
    /// </summary>
    public string Note;
    /// <summary>
    /// 關於Note
    /// </summary>
    public string About;
    /// <summary>
    /// 換商品次數用完Note
    /// </summary>
    public string ChangeList;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}
public class S_StarAgencyInvest_Tmp : I_BaseDBF
{//投资天元室

    public int GUID;
    /// <summary>
    /// 杯面
    /// </summary>
    public int CostItemGUID;
    /// <summary>
    /// 杯面數量
    /// </summary>
    public int CostItemCount;
    /// <summary>
    /// 天元室瀏覽次數增加
    /// </summary>
    public int StarAgencyViews;
    /// <summary>
    /// 事務所所有貢獻值增加
    /// </summary>
    public int Contribution;
    /// <summary>
    /// 次數Note
    /// </summary>
    public string Note;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}
#endregion

# region 28.卡池与奖品设定
public class S_DrawingBox_Tmp : I_BaseDBF
{//卡池主要设定

    /// <summary>
    /// Index
    /// </summary>
    public int GUID;
    /// <summary>
    /// 卡池标题使用
    /// </summary>
    public string Name;
    /// <summary>
    /// 商店GUID datagoodsstore (客戶端用)
    /// </summary>
    public int GoodsStoreGUID;
    /// <summary>
    /// 抽奖背景图 Atlas
    /// </summary>
    public string LotteryBGAtlas;
    /// <summary>
    /// 背景RGB色调
    /// </summary>
    public string LotteryBGColor;
    /// <summary>
    /// 0:无免费 1：每天免费一次	2：免费有时间限制	3:N次免费
    /// </summary>
    public ENUM_DrawingBoxFreeType FreeType;
    /// <summary>
    /// 抽奖花费钻石数
    /// </summary>
    public int CostDiamond;
    /// <summary>
    /// 抽奖花费点数
    /// </summary>
    public int CostCoupon;
    /// <summary>
    /// 累计点数（服务器计算使用）
    /// </summary>
    public int PrizePoint;
    /// <summary>
    /// 抽奖赠送道具 datagoods
    /// </summary>
    public int GiftItem;
    /// <summary>
    /// 抽奖赠送道具 datagoods
    /// </summary>
    public int GiftItemCount;
    /// <summary>
    /// 显示抽奖赠送道具 datagoods
    /// </summary>
    public int OnSaleType;
    /// <summary>
    /// 显示抽奖赠送道具Title
    /// </summary>
    public string OnSaleTitle;
    /// <summary>
    /// 显示抽奖赠送道具Sentence
    /// </summary>
    public string OnSaleSentence;
    /// <summary>
    /// 角色ID（0表示主角，不填表示没有角色出场）
    /// </summary>
    public int ShowNPC;
    /// <summary>
    /// 奖池 开始日期
    /// </summary>
    public int Begin_Date;
    /// <summary>
    /// 奖池 结束日期
    /// </summary>
    public int End_Date;
    /// <summary>
    /// NPC服飾(儀式服)1
    /// </summary>
    public int ClothesID_1;
    /// <summary>
    /// NPC服飾(儀式服)2
    /// </summary>
    public int ClothesID_2;
    /// <summary>
    /// NPC服飾(儀式服)3
    /// </summary>
    public int ClothesID_3;
    /// <summary>
    /// NPC服飾(儀式服)4
    /// </summary>
    public int ClothesID_4;
    /// <summary>
    /// NPC服飾(儀式服)5
    /// </summary>
    public int ClothesID_5;
    /// <summary>
    /// NPC服飾(儀式服)6
    /// </summary>
    public int ClothesID_6;
    /// <summary>
    /// NPC服飾(儀式服)7
    /// </summary>
    public int ClothesID_7;
    /// <summary>
    /// NPC服飾(儀式服)8
    /// </summary>
    public int ClothesID_8;
    /// <summary>
    /// NPC服飾(儀式服)9
    /// </summary>
    public int ClothesID_9;
    /// <summary>
    /// NPC服飾(儀式服)10
    /// </summary>
    public int ClothesID_10;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}
public class S_DrawingBoxData_Tmp : I_BaseDBF
{//奖品设定

    /// <summary>
    /// Index
    /// </summary>
    public int GUID;
    /// <summary>
    /// 所屬卡池GUID
    /// </summary>
    public int DrawingBoxGUID;
    /// <summary>
    /// 中獎率（0～99）
    /// </summary>
    public int AwardRate;
    /// <summary>
    /// 単抽抽中任一明星，且尚未抽完所有项目为此项物件
    /// </summary>
    public int FirstAward;
    /// <summary>
    /// 使用廣播系統對外廣播設定
    /// </summary>
    public int BroadCast;
    /// <summary>
    /// 獎勵物件類別
    /// </summary>
    public ENUM_DrawingBoxDataAwardType AwardType;
    /// <summary>
    /// 獎勵物件GUID
    /// </summary>
    public int AwardGUID;
    /// <summary>
    /// 獎勵物件數量
    /// </summary>
    public int AwardCount;
    /// <summary>
    /// 抽完此獎勵後，所取代的獎勵物件GUID
    /// </summary>
    public int AlternatesGUID;
    /// <summary>
    /// 抽完此獎勵後，所取代的獎勵物件数量
    /// </summary>
    public int AlternatesCount;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}
# endregion
# region 29.家具配件
public class S_FurnitureType_Tmp : I_BaseDBF
{//家具配件屬性
    public int GUID;
    /// <summary>
    /// 配件類型名稱
    /// </summary>
    public string Name;
    /// <summary>
    /// 存取配件類型圖片集名字
    /// </summary>
    public string IconAtlas;
    /// <summary>
    /// 配件類型圖片名
    /// </summary>
    public string IconSprite;
    /// <summary>
    /// 0入口後景，1入口前景，2遠景，3副遠景，4中遠景，5中景，6副近景，7近景，8進景，9前景01，10前景02
    /// </summary>
    public int Depth;
    /// <summary>
    /// 場景類別標記(0:全部，1:傢俬，2:化妝台，3:床位，4:電視機，5:書桌)
    /// </summary>
    public int Depth1;
    /// <summary>
    /// 場景類別標記(0:全部，1:傢俬，2:化妝台，3:床位，4:電視機，5:書桌)
    /// </summary>
    public int Depth2;
    /// <summary>
    /// 配件衝突類型屬性1
    /// </summary>
    public int Conflict_1;
    /// <summary>
    /// 配件衝突類型屬性2
    /// </summary>
    public int Conflict_2;
    /// <summary>
    /// 配件衝突類型屬性3
    /// </summary>
    public int Conflict_3;
    /// <summary>
    /// 配件衝突類型屬性4
    /// </summary>
    public int Conflict_4;
    /// <summary>
    /// 配件衝突類型屬性5
    /// </summary>
    public int Conflict_5;
    /// <summary>
    /// 配件衝突類型屬性6
    /// </summary>
    public int Conflict_6;
    /// <summary>
    /// 配件衝突類型屬性7
    /// </summary>
    public int Conflict_7;
    /// <summary>
    /// 配件衝突類型屬性8
    /// </summary>
    public int Conflict_8;
    /// <summary>
    /// 配件衝突類型屬性9
    /// </summary>
    public int Conflict_9;
    /// <summary>
    /// 配件衝突類型屬性10
    /// </summary>
    public int Conflict_10;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }

    /// <summary>
    /// Returns a new ten-element array holding Conflict_1 to Conflict_10 in order. Unused slots
    /// keep the value stored in the table, so callers must filter them themselves.
    /// </summary>
    public int[] GetConflictFurnitures()
    {
        int[] almostAllConflict =
        {
            Conflict_1 ,
            Conflict_2 ,
            Conflict_3 ,
            Conflict_4 ,
            Conflict_5 ,
            Conflict_6 ,
            Conflict_7 ,
            Conflict_8 ,
            Conflict_9 ,
            Conflict_10 ,
        };

        return almostAllConflict;
    }
}
public class S_CreateRoleFurniture_Tmp : I_BaseDBF
{//角色建立家具配件
    public int GUID;
    /// <summary>
    /// 初级爆发物品型录表配方GUID
    /// </summary>
    public int ItemGUID_Lv1;
    /// <summary>
    /// 高级爆发物品型录表配方GUID
    /// </summary>
    public int ItemGUID_Lv2;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }

}
# endregion
# region 30.组合制作
public class S_Craft_Tmp : I_BaseDBF
{//可开启制作配方
    public int GUID;                    //Index
    public ENUM_CraftGroup RecipeType;             //组合制作大类（0店头配件,1商品,2家具,3材料）
    public int RecipeLevel;                 //配方评价，A，S，SS，SSS 这4样
    public int RecipeStart;                 //配方开始
    public int RecipeEnd;                   //配方结束
    public int RecipeShowEvent;             //显示配方条件，flag index
    public int RecipeHideEvent;             //隐藏列表配方条件，flag index
    public int CostCurrencyType;            //制作配方花费货币类别
    public int CostCurrencyValue;           //制作配方花费货币数值
    public ENUM_DrawingBoxDataAwardType ProductItemType;           //产出类型 datadrawingbox中的AwardType类型
    public int ProductItemGUID;             //产出编号 datagoods中的guid 来制作平台使用
    /// <summary>
    /// The actual output quantity is AwardCount from the drawing box data multiplied by
    /// ProductValue. Example: AwardCount 3 and ProductValue 2 yield 6.
    /// </summary>
    public int ProductValue;                //产出物件数量，这个数量是指有几笔，需要搭配datadrawingbox中的AwardCount*ProductValue
    /// <summary>
    /// Filled only by ParseJson. It stays null until then, and after parsing it always has
    /// MAX_COUNT entries.
    /// </summary>
    public MaterialContent[] allMaterial;

    public struct MaterialContent
    {
        /// <summary>
        /// 首次需要的材料，之后消耗materialConsume（0表示只有首次产出需要该材料，1表示每次产出都需要该材料）
        /// </summary>
        public int CostItemConsume;                //指定道具使用时是否消耗（0不消耗，1消耗）
        /// <summary>
        /// 材料物件类型
        /// </summary>
        public ENUM_DrawingBoxDataAwardType CostItemType;              //材料物件类型（1门票，2道具，3货币，4角色素材，5贵宾，※7footsystem）
        /// <summary>
        /// 材料物耗
        /// </summary>
        public int CostItemGUID;                   //材料物耗（※7footsystem GUID）
        /// <summary>
        /// 材料物件数量
        /// </summary>
        public int CostItemCount;                  //材料物件数量
    }

    public int GetGUID() { return GUID; }

    private int MAX_COUNT = 10;

    /// <summary>
    /// Fills exactly MAX_COUNT material slots from the keys CostItemConsume_0, CostItemType_0 and
    /// so on, numbered from 0 to 9. A missing key or an unparsable value leaves that field at 0, so
    /// unused slots are zeroed entries rather than being removed.
    /// </summary>
    public void ParseJson(string JsonString, I_BaseDBF Record)
    {
        JsonData _pJD = JsonMapper.ToObject(JsonString);

        // The array always has MAX_COUNT entries. Callers must skip slots whose CostItemGUID or
        // CostItemCount is 0.
        allMaterial = new MaterialContent[MAX_COUNT];

        string code;
        string key;

        for(int i = 0; i < MAX_COUNT; ++i)
        {
            key = "CostItemConsume_" + i.ToString();
            if (_pJD.hasKey(key))
            {
                code = _pJD[key.ToString()].ToString();
                // TryParse writes 0 into the field when parsing fails, so a bad value reads the
                // same as an absent one.
                int.TryParse(code, out allMaterial[i].CostItemConsume);
            }

            key = "CostItemType_" + i.ToString();
            if (_pJD.hasKey(key))
            {
                code = _pJD[key.ToString()].ToString();
                int result = 0;
                int.TryParse(code, out result);
                allMaterial[i].CostItemType = (ENUM_DrawingBoxDataAwardType)result;
            }

            key = "CostItemGUID_" + i.ToString();
            if (_pJD.hasKey(key))
            {
                code = _pJD[key.ToString()].ToString();
                int.TryParse(code, out allMaterial[i].CostItemGUID);
            }

            key = "CostItemCount_" + i.ToString();
            if (_pJD.hasKey(key))
            {
                code = _pJD[key.ToString()].ToString();
                int.TryParse(code, out allMaterial[i].CostItemCount);
            }
        }
    }

}
public class S_CraftLevel_Tmp : I_BaseDBF
{//配方經驗值

    /// <summary>
    /// 配方等級Index
    /// </summary>
    public int GUID;
    /// <summary>
    /// 此等級升級所需要的累積經驗
    /// </summary>
    public int Exp;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }

    /// <summary>
    /// Writes the experience span of the current craft level and the player's progress within it,
    /// both measured from the previous level's cumulative total. Example: level 3 needs 500
    /// cumulative, level 2 needs 300, and the player holds 420, so iMaxExp is 200 and iNowExp is
    /// 120.
    /// </summary>
    public static void GetMaxExp(int iNowLevel ,ref int iMaxExp , ref int iNowExp)
    {
        int cur_exp = 0;
        int pre_exp = 0;
        S_CraftLevel_Tmp cur_tmp = (S_CraftLevel_Tmp)GameDataDB.CraftLevelDB.GetData(iNowLevel);
        // For level 1 (or a missing row) this lookup returns null, so pre_exp stays 0 and progress
        // is counted from zero.
        S_CraftLevel_Tmp pre_tmp = (S_CraftLevel_Tmp)GameDataDB.CraftLevelDB.GetData(iNowLevel - 1);

        if (cur_tmp != null)
            cur_exp = cur_tmp.Exp;

        if (pre_tmp != null)
            pre_exp = pre_tmp.Exp;

        int exp = cur_exp - pre_exp;
        // Reads the player's cumulative craft experience from the live role system, so this call
        // needs the player data to be loaded first.
        int now_exp = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCraftExp - pre_exp;
        // Both outputs are clamped at 0. A missing current row or experience below the previous
        // threshold then shows as empty progress rather than a negative value.
        iMaxExp = exp > 0 ? exp : 0;
        iNowExp = now_exp > 0 ? now_exp : 0;
        return ;
    }
}
# endregion
# region 31.角色好感度等级
public class S_FavorabilityLevel_Tmp : I_BaseDBF
{//角色好感度等级

    /// <summary>
    /// Index
    /// </summary>
    public int GUID;
    /// <summary>
    /// 好感度等级称号
    /// </summary>
    public string Title;
    /// <summary>
    /// 此等级升级亲密度
    /// </summary>
    public int Exp;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }

    /// <summary>
    /// Returns the highest GUID in the favorability table, capped by the defined integer value 15.
    /// Example: rows up to 12 with a cap of 10 give 10.
    /// </summary>
    public static int GetMaxLevel()
    {
        // ResetByOrder rewinds the shared iteration cursor. Without it GetDataByOrder would
        // continue from wherever an earlier walk stopped. Any other walk over this table done in
        // between will move the same cursor.
        GameDataDB.FavorabilityLevelDB.ResetByOrder();
        int maxSize = GameDataDB.FavorabilityLevelDB.GetDataSize();

        int max_level = 0;
        for (int i = 0; i < maxSize; i++)
        {
            S_FavorabilityLevel_Tmp sTmp = (S_FavorabilityLevel_Tmp)GameDataDB.FavorabilityLevelDB.GetDataByOrder();
            if (sTmp.GUID > max_level)
            {
                max_level = sTmp.GUID;
            }
        }

        max_level = Mathf.Min(max_level, SentenceManager.GetDefineValueInt(15));
        return max_level;
    }

    /// <summary>
    /// Returns the lowest level whose Exp is strictly greater than the given favorability, meaning
    /// the level currently being worked toward, capped at GetMaxLevel. Example: rows with Exp 100,
    /// 300 and 600 and favorability 300 give the row with Exp 600.
    /// </summary>
    public static int GetLevel(int currFavorability)
    {
        GameDataDB.FavorabilityLevelDB.ResetByOrder();
        int maxSize = GameDataDB.FavorabilityLevelDB.GetDataSize();

        // Starts at int.MaxValue so that any matching row wins. If no row exceeds the
        // favorability, the later Min with GetMaxLevel brings the result down to the cap.
        int level = int.MaxValue;
        for (int i = 0; i < maxSize; i++)
        {
            S_FavorabilityLevel_Tmp sTmp = (S_FavorabilityLevel_Tmp)GameDataDB.FavorabilityLevelDB.GetDataByOrder();
            if (sTmp.Exp > currFavorability)
            {
                if (sTmp.GUID < level)
                {
                    level = sTmp.GUID;
                }
            }
        }

        // GetMaxLevel walks the table again with the same cursor. This is only sound because the
        // loop above has already finished.
        level = Mathf.Min(level , GetMaxLevel());
        return level;
    }

    public static int GetNextFavorability(int currFavorability)
    {
        int level = GetLevel(currFavorability);
        return GetNextFavorabilityForLevel(level);
    }
    /// <summary>
    /// Returns the Exp of that level's row, or 0 when the level has no row.
    /// </summary>
    public static int GetNextFavorabilityForLevel(int level)
    {
        S_FavorabilityLevel_Tmp tmp = (S_FavorabilityLevel_Tmp)GameDataDB.FavorabilityLevelDB.GetData(level);
        if (tmp != null)
        {
            return tmp.Exp;
        }
        return 0;
    }

    /// <summary>
    /// Returns null rather than an empty string when the level has no row, so callers must
    /// null-check before display.
    /// </summary>
    public static string GetTitleForLevel(int level)
    {
        S_FavorabilityLevel_Tmp tmp = (S_FavorabilityLevel_Tmp)GameDataDB.FavorabilityLevelDB.GetData(level);
        if (tmp != null)
        {
            return tmp.Title;
        }
        return null;
    }
}
#endregion
# region 32.登錄有禮活動表
public class S_ActivityLoginReward_Tmp : I_BaseDBF
{//登錄有禮活動

    public int GUID;
    /// <summary>
    /// 活動名稱
    /// </summary>
    public string Title;
    /// <summary>
    /// 活動說明
    /// </summary>
    public string Note;
    /// <summary>
    /// 公告圖ATLAS
    /// </summary>
    public string BulletinAtlas;
    /// <summary>
    /// 公告圖圖片名
    /// </summary>
    public string BulletinPic;
    /// <summary>
    /// 活動標題圖
    /// </summary>
    public string TitlePic;
    /// <summary>
    /// 服裝1
    /// </summary>
    public int ClothesID_1;
    /// <summary>
    /// 服裝2
    /// </summary>
    public int ClothesID_2;
    /// <summary>
    /// 服裝3
    /// </summary>
    public int ClothesID_3;
    /// <summary>
    /// 服裝4
    /// </summary>
    public int ClothesID_4;
    /// <summary>
    /// 服裝5
    /// </summary>
    public int ClothesID_5;
    /// <summary>
    /// 服裝6
    /// </summary>
    public int ClothesID_6;
    /// <summary>
    /// 服裝7
    /// </summary>
    public int ClothesID_7;
    /// <summary>
    /// 服裝8
    /// </summary>
    public int ClothesID_8;
    /// <summary>
    /// 服裝9
    /// </summary>
    public int ClothesID_9;
    /// <summary>
    /// 服裝10
    /// </summary>
    public int ClothesID_10;

    /// <summary>
    /// Like ClothesData, this is populated only by ParseJson and stays null before that call.
    /// </summary>
    public List<LoginRewardData> m_AllReward;
    public int[] ClothesData;
    private int REWARD_MAX_COUNT = 8;
    private int CLOTHES_MAX_COUNT = 10;

    public class LoginRewardData
    {
        public ENUM_GoodsType RewardType;
        public int RewardGUID;
        public int RewardCount;
    }

    public int GetGUID() { return GUID; }

    /// <summary>
    /// Reads ClothesID_1 to ClothesID_10 into ClothesData, where index 0 holds ClothesID_1, and
    /// reads RewardGUID_1 to RewardGUID_8 with their Type and Count into m_AllReward. Rewards with
    /// a GUID of 0 are skipped, but clothes slots are kept even when they are 0.
    /// </summary>
    public void ParseJson(string JsonString, I_BaseDBF Record)
    {
        JsonData _pJD = JsonMapper.ToObject(JsonString);

        ClothesData = new int[CLOTHES_MAX_COUNT];
        string code;
        string key;
        for (int i = 0; i <CLOTHES_MAX_COUNT; ++i)
        {
            int index = i + 1;

            key = "ClothesID_" + index.ToString();
            if (_pJD.hasKey(key))
            {
                code = _pJD[key.ToString()].ToString();
                // A missing or unparsable clothes key leaves this slot at 0. The array length
                // always stays CLOTHES_MAX_COUNT.
                int.TryParse(code, out ClothesData[i]);
            }
        }

        m_AllReward = new List<LoginRewardData>();

        for (int i = 0; i < REWARD_MAX_COUNT; ++i)
        {
            LoginRewardData sData = new LoginRewardData();

            int index = i + 1;

            key = "RewardGUID_" + index.ToString();
            if (_pJD.hasKey(key))
            {
                code = _pJD[key.ToString()].ToString();
                int.TryParse(code, out sData.RewardGUID);
            }


            key = "RewardType_" + index.ToString();
            if (_pJD.hasKey(key))
            {
                int type = 0;
                code = _pJD[key.ToString()].ToString();
                if (int.TryParse(code, out type))
                {
                    sData.RewardType = (ENUM_GoodsType)type;
                }
            }

            key = "RewardCount_" + index.ToString();
            if (_pJD.hasKey(key))
            {
                code = _pJD[key.ToString()].ToString();
                int.TryParse(code, out sData.RewardCount);
            }

            // Empty reward slots are dropped, so list positions do not match the JSON slot
            // numbers.
            if (sData.RewardGUID == 0)
            {
                continue;
            }

            m_AllReward.Add(sData);
        }
    }


    /// <summary>
    /// Walks the whole table using the shared order cursor and skips any row whose GUID is 0. It
    /// returns a new list each call, which may be empty.
    /// </summary>
    public static List<S_ActivityLoginReward_Tmp> GetAllTmp()
    {
        // The cursor is rewound first. Otherwise the walk would start mid-table after an earlier
        // GetDataByOrder pass.
        GameDataDB.ActivityLoginRewardDB.ResetByOrder();
        int maxSize = GameDataDB.ActivityLoginRewardDB.GetDataSize();

        List<S_ActivityLoginReward_Tmp> tmpList = new List<S_ActivityLoginReward_Tmp>();
        for (int i = 0; i < maxSize; i++)
        {
            S_ActivityLoginReward_Tmp sTmp = (S_ActivityLoginReward_Tmp)GameDataDB.ActivityLoginRewardDB.GetDataByOrder();
            if (sTmp.GUID == 0)
            {
                continue;
            }

            tmpList.Add(sTmp);
        }
        return tmpList;
    }

    /// <summary>
    /// Returns the record for that GUID as-is. The result can be null when no row matches.
    /// </summary>
    public static S_ActivityLoginReward_Tmp GetTmp(int GUID)
    {
        S_ActivityLoginReward_Tmp sTmp = (S_ActivityLoginReward_Tmp)GameDataDB.ActivityLoginRewardDB.GetData(GUID);
        return sTmp;
    }

}
# endregion
# region 整合官方平台
public class S_PayListInGame_Tmp : I_BaseDBF//正統支付系統項目列表(遊戲道具表)
{
    /// <summary>
    /// 道具編號索引
    /// </summary>
    public int GUID;
    /// <summary>
    /// 網站用編號
    /// </summary>
    public int WebItemID;
    /// <summary>
    /// 道具編號
    /// </summary>
    public string ItemID;
    /// <summary>
    /// 商品名稱
    /// </summary>
    public string PurchaseName;
    /// <summary>
    /// 商品說明
    /// </summary>
    public string PurchaseNote;
    /// <summary>
    /// 商品售出金額
    /// </summary>
    public string CostCash;
    /// <summary>
    /// 商品給予鑽石數量
    /// </summary>
    public int GiveDiamond;
    /// <summary>
    /// 該商品須走的 SDK 種類
    /// </summary>
    public ENUM_SDKType SdkType;
    /// <summary>
    /// 該商品的綁定帳號類型
    /// </summary>
    public int BindingAccount;
    /// <summary>
    /// 特定玩家購買次數增加
    /// </summary>
    public int DoubleQuantity;
    /// <summary>
    /// 是否為月卡類型商品
    /// </summary>
    public int MonthCard;
    /// <summary>
    /// 圖片名稱
    /// </summary>
    public string Icon_Sprite;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}
public class S_BindingAccountType_Tmp : I_BaseDBF //綁定帳號類型
{
    /// <summary>
    /// 綁定編號索引
    /// </summary>
    public int GUID;
    /// <summary>
    /// 名稱
    /// </summary>
    public string Name;
    /// <summary>
    /// 階層數
    /// </summary>
    public int AccountLimit;
    /// <summary>
    /// 玩家帳號付款來源
    /// </summary>
    public string PaymentCheck;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}
public class S_ActBulletin_Tmp : I_BaseDBF //遊戲活動公告
{
    /// <summary>
    /// 道具編號索引
    /// </summary>
    public int GUID;
    /// <summary>
    /// 活動公告Note
    /// </summary>
    public string ActBulletin_Note;
    /// <summary>
    /// 活動公告Atlas
    /// </summary>
    public string ActBulletin_Atlas;
    /// <summary>
    /// 活動公告Pic
    /// </summary>
    public string ActBulletin_Pic;
    /// <summary>
    /// 活動連結型態
    /// </summary>
    public int ActBulletin_Type;
    /// <summary>
    /// 外部連結活動URL
    /// </summary>
    public string ActURL;
    /// <summary>
    /// GUID(活動號碼)
    /// </summary>
    public int ActBulletin_GUID;
    /// <summary>
    /// 活動小標誌IconAtlas
    /// </summary>
    public string ActBulletin_IconAtlas;
    /// <summary>
    /// 活動小標誌IconPic
    /// </summary>
    public string ActBulletin_IconPic;
    /// <summary>
    /// 活動公告開始時間
    /// </summary>
    public int StartTime;
    /// <summary>
    /// 活動公告結束時間
    /// </summary>
    public int EndTime;

    public int GetGUID() { return GUID; }

    public void ParseJson(string JsonString, I_BaseDBF Record) { }
}

# endregion
