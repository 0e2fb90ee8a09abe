using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 加载游戏前会先参考这个档案来加载所有资料
/// </summary>
public class S_CreateRole_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号
    /// </summary>
	public int GUID;
    /// <summary>
    /// 默认名字
    /// </summary>
	public string Name;
    /// <summary>
    /// 衣服GUID
    /// </summary>
	public int ClothesDBFID;
    /// <summary>
    /// 衣服色系
    /// </summary>
	public int ColorDBFID;

	/// <summary>
	/// Returns the row's GUID as I_BaseDBF requires; every row type in this file does the same.
	/// </summary>
	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_CreateRole_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 加载游戏前会先参考这个档案来加载所有资料
/// </summary>
public class S_CreateRoleHead_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号
    /// </summary>
	public int GUID;
    /// <summary>
    /// 默认名字
    /// </summary>
	public string Name;
    /// <summary>
    /// 头型-头发
    /// </summary>
	public int HairDBFID;
    /// <summary>
    /// 当前部位颜色
    /// </summary>
	public int ColorDBFID;
    /// <summary>
    /// 头型-眼睛
    /// </summary>
	public int EyesDBFID;
    /// <summary>
    /// 头型-脸颊
    /// </summary>
	public int BlushDBFID;
    /// <summary>
    /// 头型-嘴巴
    /// </summary>
	public int MouthDBFID;
    /// <summary>
    /// 头型-脸型
    /// </summary>
	public int FaceDBFID;
    /// <summary>
    /// 衣服-最底层使用
    /// </summary>
	public int ClothesDBFID1;
    /// <summary>
    /// 衣服-中间使用
    /// </summary>
	public int ClothesDBFID2;
    /// <summary>
    /// 衣服-最上层使用
    /// </summary>
	public int ClothesDBFID3;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
    /// <summary>
    /// 获取全部衣服ID
    /// </summary>
    /// <returns></returns>
    public int[] GetClotheList()
	{
		// The order is fixed: hair, eyes, blush, mouth, face, then the three clothes layers from
		// bottom to top. Callers that read by index depend on this order. ColorDBFID is not part
		// of the list. A new eight-element array is built on each call, so changing it does not
		// touch the row.
		int[] TempIntArray = new int[]
		{            
			HairDBFID,
			EyesDBFID,
			BlushDBFID,
			MouthDBFID,
			FaceDBFID,
			ClothesDBFID1,  
			ClothesDBFID2,
			ClothesDBFID3
		};
		return TempIntArray;
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_CreateRoleHead_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 设定
/// </summary>
public class S_Sentence_Tmp : I_BaseDBF
{
    #region Method
	public int GUID;
	public string Sentence;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_Sentence_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 对话
/// </summary>
public class S_Dialogue_Tmp : I_BaseDBF
{
    #region Method
	public int GUID;
    /// <summary>
    /// 对话类型
    /// </summary>
	public ENUM_DialogueType Type;
    /// <summary>
    /// 左边的Artist
    /// </summary>
	public int ArtistGUID_L;
    /// <summary>
    /// 中间的Artist
    /// </summary>
	public int ArtistGUID_C;
    /// <summary>
    /// 右边的Artist
    /// </summary>
	public int ArtistGUID_R;
    /// <summary>
    /// 说出该句话的人是谁
    /// </summary>
	public ENUM_SpeakerPosType SpeakerPos;
    /// <summary>
    /// 说出该句话的人名字是谁
    /// </summary>
	public string SpeakerName;
    /// <summary>
    /// 说出的话
    /// </summary>
	public string SpeechContent;
    /// <summary>
    /// 左边的表情
    /// </summary>
	public int FacialExpression_L;
    /// <summary>
    /// 中间的表情
    /// </summary>
	public int FacialExpression_C;
    /// <summary>
    /// 右边的表情 
    /// </summary>
	public int FacialExpression_R;
    /// <summary>
    /// 换装
    /// </summary>
	public int ClothesGUID;
    /// <summary>
    /// 改变背景
    /// </summary>
	public int Background;
    /// <summary>
    /// 播放音乐
    /// </summary>
	public string Music;
    /// <summary>
    /// 播放音效
    /// </summary>
	public string Sound;
    /// <summary>
    /// 选项1
    /// </summary>
	public string Option1;
    /// <summary>
    /// 选项2
    /// </summary>
	public string Option2;
    /// <summary>
    /// 选项3
    /// </summary>
	public string Option3;
    /// <summary>
    /// 选项4
    /// </summary>
	public string Option4;
    /// <summary>
    /// 选项1要跳转到的位置
    /// </summary>
	public int Option1_Go;
    /// <summary>
    /// 选项2要跳转到的位置
    /// </summary>
	public int Option2_Go;
    /// <summary>
    /// 选项3要跳转到的位置
    /// </summary>
	public int Option3_Go;
    /// <summary>
    /// 选项4要跳转到的位置
    /// </summary>
	public int Option4_Go;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_Dialogue_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 加载游戏前会先参考这个档案来加载所有资料
/// </summary>
public class S_Color_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号
    /// </summary>
	public int GUID;
    /// <summary>
    /// 色系名字
    /// </summary>
	public string Name;
    /// <summary>
    /// 透明度
    /// </summary>
	public int Alpha;
    /// <summary>
    /// 颜色-红
    /// </summary>
	public int Red;
    /// <summary>
    /// 颜色-绿
    /// </summary>
	public int Green;
    /// <summary>
    /// 颜色-蓝
    /// </summary>
	public int Blue;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_Color_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 随机姓氏的档案表
/// </summary>
public class S_RandomFamilyName_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号
    /// </summary>
	public int GUID;
    /// <summary>
    /// 姓氏
    /// </summary>
	public string Name;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_RandomFamilyName_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 女性随机名字的档案表
/// </summary>
public class S_RandomWomansName_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号
    /// </summary>
	public int GUID;
    /// <summary>
    /// 名字
    /// </summary>
	public string Name;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed 
    // 无参数的构造函数
	public S_RandomWomansName_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 字符过滤
/// </summary>
public class S_StringFilter_Tmp : I_BaseDBF
{
    #region Method
	public int GUID;
	public string Name;
	public string Name2;
	public string Name3;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed 
    // 无参数的构造函数
	public S_StringFilter_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 字符过滤
/// </summary>
public class S_StringFilterChat_Tmp : I_BaseDBF
{
    #region Method
	/// <summary>
	/// Fields match S_StringFilter_Tmp one for one. Keep the two types in step if code treats both
	/// tables alike.
	/// </summary>
	public int GUID;
	public string Name;
	public string Name2;
	public string Name3;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed 
    // 无参数的构造函数
	public S_StringFilterChat_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 字串表
/// </summary>
public class S_StringTablePacket_Tmp : I_BaseDBF
{
    #region Method
	public int GUID;
	public int Show;
	public string Name;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed 
    // 无参数的构造函数
	public S_StringTablePacket_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 奖励
/// </summary>
public class S_Reward_Tmp : I_BaseDBF
{
    #region Method
	public int GUID;
    /// <summary>
    /// 奖励名称
    /// </summary>
	public string Name;
    /// <summary>
    /// 衣服
    /// </summary>
    public int ClothesGUID;
    /// <summary>
    /// 钻石
    /// </summary>
	public int Diamond;
    /// <summary>
    /// 道具
    /// </summary>
	public int ItemGUID;
    /// <summary>
    /// 道具数量
    /// </summary>
	public int ItemCount;
    /// <summary>
    /// 金钱
    /// </summary>
	public int Money;
    /// <summary>
    /// 体力
    /// </summary>
	public int AP;
    /// <summary>
    /// 本业类型
    /// </summary>
	public ENUM_SavvyType ExpType;
    /// <summary>
    /// 本业经验
    /// </summary>
	public int Exp;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed 
    // 无参数的构造函数
	public S_Reward_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 商店
/// </summary>
public class S_Store_Tmp : I_BaseDBF
{
    #region Method
	public int GUID;
    /// <summary>
    /// 商店类型
    /// </summary>
	public ENUM_StoreType Type;
    /// <summary>
    /// 子类型，保留用详情
    /// </summary>
	public ENUM_StoreSubType SubType;
    /// <summary>
    /// 消费钻石
    /// </summary>
	public int CostDiamond;
    /// <summary>
    /// 消费金钱
    /// </summary>
	public int CostMoney;
    /// <summary>
    /// 购买衣服
    /// </summary>
	public int BuyClothes;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_Store_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 沙龙
/// </summary>
public class S_Salon_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号
    /// </summary>
	public int GUID;
    /// <summary>
    /// 解锁等级
    /// </summary>
	public int Level;
    /// <summary>
    /// 花费钻石
    /// </summary>
	public int CostDiamond;
    /// <summary>
    /// 消费金钱
    /// </summary>
	public int CostMoney;
    /// <summary>
    /// 衣服类型与购买数量
    /// </summary>
	public int ClothesGUID;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_Salon_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 道具商城
/// </summary>
public class S_ItemMall_Tmp : I_BaseDBF
{
    #region Method
	/// <summary>
	/// GetBuyNumber reports only one of BuyDiamond, BuyMoney, BuyItemGUID and RecoveryAP per row;
	/// see that method for the order it checks them in.
	/// </summary>
	public int GUID;
    /// <summary>
    /// 购买类型
    /// </summary>
	public ENUM_ItemMallType Type;
    /// <summary>
    /// 消费道具ID
    /// </summary>
	public int CostItemGUID;
    /// <summary>
    /// 重置规则
    /// </summary>
	public int ResetRuleGUID;
    /// <summary>
    /// 直接购买钻石
    /// </summary>
	public int BuyDiamond;
    /// <summary>
    /// 直接购买金钱
    /// </summary>
	public int BuyMoney;
    /// <summary>
    /// 直接购买道具
    /// </summary>
	public int BuyItemGUID;
    /// <summary>
    /// 直接购买道具数量
    /// </summary>
	public int BuyItemCount;
    /// <summary>
    /// 恢复体力
    /// </summary>
	public int RecoveryAP;
    /// <summary>
    /// 解锁沙龙
    /// </summary>
	public int SalonLevelUp;
    /// <summary>
    /// 图标名称
    /// </summary>
	public string IconName;
    /// <summary>
    /// 记录档用字串
    /// </summary>
	public string LogNote;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
    /// <summary>
    /// 取得购买数量
    /// </summary>
    /// <returns></returns>
    public int GetBuyNumber()
	{
		// Returns the amount of the first kind of purchase with a positive value, checked in the
		// order diamond, money, item, AP. A row that sets several kinds reports only the first.
		// For example, BuyDiamond 0, BuyMoney 500, BuyItemGUID 7 and BuyItemCount 3 gives 500. The
		// result is 0 when none of the four is positive, which includes rows that only set
		// CostItemGUID, ResetRuleGUID or SalonLevelUp. Reordering these checks changes the number
		// shown for any row that fills more than one kind.
		if ( BuyDiamond > 0 )
		{
			return BuyDiamond;
		}        

		if ( BuyMoney > 0 )
		{
			return BuyMoney;
		}

		// This branch tests the item GUID but returns BuyItemCount. A row with a valid item GUID
		// and a count of 0 therefore returns 0 here and never reaches the RecoveryAP check.
		if ( BuyItemGUID > 0 )
		{
			return BuyItemCount;
		}

		if ( RecoveryAP > 0 )
		{
			return RecoveryAP;
		}

		return 0;
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_ItemMall_Tmp( ) : base()
	{
	}
	#endregion
	
}
/// <summary>
/// 使用者产生出来的名字
/// </summary>
public class S_RandomName_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号
    /// </summary>
	public int GUID;
    /// <summary>
    /// 姓氏
    /// </summary>
	public string FamilyName;
    /// <summary>
    /// 名字
    /// </summary>
	public string Name;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_RandomName_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 本地服务器
/// </summary>
public class S_LocalList_Tmp : I_BaseDBF
{
    #region Method
	public int GUID;
	public string IP;
	public string Patch;
	public int FunctionSwitchIndex;
	public string VersionIP;
	public int VersionPort;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed 
    // 无参数的构造函数
	public S_LocalList_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 服务器
/// </summary>
public class S_WorldList_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号
    /// </summary>
	public int GUID;
    /// <summary>
    /// 本地服务器GUID
    /// </summary>
	public int LocalListGUID;
    /// <summary>
    /// 世界的名字
    /// </summary>
	public string Name;
    /// <summary>
    /// 服务器网址
    /// </summary>
	public string GatewayIP;
    /// <summary>
    /// 端口
    /// </summary>
	public int Port;
    /// <summary>
    /// 服务器编号
    /// </summary>
	public int ListIndex;
    /// <summary>
    /// 游戏服ID
    /// </summary>
	public string ServerID;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_WorldList_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 打工系统
/// </summary>
public class S_WageEarners_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号
    /// </summary>
	public int GUID;
    /// <summary>
    /// 打工类型
    /// </summary>
	public ENUM_WageEarnersType Type;
    /// <summary>
    /// 打工名字
    /// </summary>
	public string JobsName;
    /// <summary>
    /// 场景ID
    /// </summary>
	public int SceneGUID;
    /// <summary>
    /// 打工图示
    /// </summary>
	public string JobsIcon;
    /// <summary>
    /// 打工基础动作
    /// </summary>
	public string JobsBase;
    /// <summary>
    /// 打工工作动作
    /// </summary>
	public string JobsAct;
    /// <summary>
    /// 前置解锁属性
    /// </summary>
	public ENUM_AbilityType CheckAbility;
    /// <summary>
    /// 解锁所需属性数值
    /// </summary>
	public int CheckAbilityValue;
    /// <summary>
    /// 下一个打工ID
    /// </summary>
	public int NextGUID;
    /// <summary>
    /// 定时OTA都会有简称显示在上面图标
    /// </summary>
	public string ShortName;
    /// <summary>
    /// 触发提示资料表ID
    /// </summary>
	public int WageGUID;
    /// <summary>
    /// 总打工次数 
    /// </summary>
	public int WageFinishCount;
    /// <summary>
    /// 触发后启动的开始任务ID
    /// </summary>
	public int QuestGUID;
    /// <summary>
    /// 该打工任务目标
    /// </summary>
	public int QuestMilestone;
    /// <summary>
    /// 完成旗标
    /// </summary>
	public int EventFlag;
    /// <summary>
    /// 限制空间群组
    /// </summary>
	public ENUM_SavvyType TitleGroup;
    /// <summary>
    /// 等级要求
    /// </summary>
	public int TitleLevel;
    /// <summary>
    /// 基本薪资
    /// </summary>
	public int Wage;
    /// <summary>
    /// 消费体力
    /// </summary>
	public int CostAP;
    /// <summary>
    /// 消费金钱
    /// </summary>
	public int CostMoney;
    /// <summary>
    /// 消费钻石
    /// </summary>
	public int CostDiamond;
    /// <summary>
    /// 演技
    /// </summary>
	public int Acting;
    /// <summary>
    /// 歌唱
    /// </summary>
	public int Song;
    /// <summary>
    /// 气质
    /// </summary>
	public int Manners;
    /// <summary>
    /// 口才
    /// </summary>
	public int Eloquence;
    /// <summary>
    /// 动态
    /// </summary>
	public int Dynamic;
    /// <summary>
    /// 机智
    /// </summary>
	public int Wit;
    /// <summary>
    /// 自信
    /// </summary>
	public int Confidence;
    /// <summary>
    /// 体能
    /// </summary>
	public int Physical;
    /// <summary>
    /// 性感
    /// </summary>
	public int Sexy;
    /// <summary>
    /// 反骨
    /// </summary>
	public int Rebellion;
    /// <summary>
    /// 亲和
    /// </summary>
	public int Affinity;
    /// <summary>
    /// 时尚
    /// </summary>
	public int Fashion;
    /// <summary>
    /// 知名度 
    /// </summary>
	public int Fame;
    /// <summary>
    /// 印象
    /// </summary>
	public int Views;
    /// <summary>
    /// 压力
    /// </summary>
	public int Pressure;
    /// <summary>
    /// 属性封顶
    /// </summary>
	public int Maximum;
    /// <summary>
    /// 演技经验
    /// </summary>
	public int Exp_Acting;
    /// <summary>
    /// 歌唱经验
    /// </summary>
	public int Exp_Song;
    /// <summary>
    /// 模特经验
    /// </summary>
	public int Exp_Model;
    /// <summary>
    /// 主持经验
    /// </summary>
	public int Exp_Host;
    /// <summary>
    /// 舞蹈经验
    /// </summary>
	public int Exp_Dance;
    /// <summary>
    /// 工作通知Notice
    /// </summary>
	public int NoticeRewardGUID;
    /// <summary>
    /// 打工关卡ID
    /// </summary>
	public int StageID;
    /// <summary>
    /// 消耗回馈券
    /// </summary>
	public int CostCoupon;

	public int GetGUID()
	{
		return GUID;
	}
	/// <summary>
	/// Lists the display word of every ability this job changes, in a fixed order from acting to
	/// pressure. Any non-zero value counts, so a negative change is listed too. Maximum and the
	/// Exp_ columns are not checked here. When all fifteen values are zero, the result is an empty
	/// list, never null.
	/// </summary>
	public List< string > GetChangeWord()
	{
		// A new list is built on each call, so callers may keep or change it.
		List< string > TempStringList = new List< string >();
		if ( 0 != Acting )
		{
            // S_Ability.GetAbilityWord supplies the text for each type. The order of the checks
            // below sets the order of the list.
            TempStringList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Acting));
		}

		if ( 0 != Song )
		{
            TempStringList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Song));
        }

		if ( 0 != Manners )
		{
            TempStringList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Manners));
        }

		if ( 0 != Eloquence )
		{
            TempStringList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Eloquence));
        }

		if ( 0 != Dynamic )
		{
            TempStringList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Dynamic));
        }

		if ( 0 != Wit )
		{
            TempStringList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Wit));
        }

		if ( 0 != Confidence )
		{
            TempStringList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Confidence));
        }

		if ( 0 != Physical )
		{
            TempStringList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Physical));
        }

		if ( 0 != Sexy)
		{
            TempStringList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Sexy));
        }

		if ( 0 != Rebellion )
		{
            TempStringList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Rebellion));
        }

		if ( 0 != Affinity )
		{
            TempStringList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Affinity));
        }

		if ( 0 != Fashion )
		{
            TempStringList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Fashion));
        }

		if ( 0 != Fame )
		{
            TempStringList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Fame));
        }

		if ( 0 != Views )
		{
            TempStringList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Views));
        }

		if ( 0 != Pressure )
		{
            TempStringList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Pressure));
        }

		return TempStringList;
	}

	/// <summary>
	/// Uses the same fifteen checks in the same order as GetChangeWord, so index i in both lists
	/// names the same ability. Adding, removing or reordering a check in one method without the
	/// other breaks that pairing.
	/// </summary>
	public List< ENUM_AbilityType > GetChangeType()    
	{
		// A new list is built on each call. It is empty, never null, when no ability changes.
		List< ENUM_AbilityType > TempList = new List< ENUM_AbilityType >();
		if ( 0 != Acting )
		{
			TempList.Add( ENUM_AbilityType.ENUM_AbilityType_Acting );
		}

		if ( 0 != Song )
		{
			TempList.Add( ENUM_AbilityType.ENUM_AbilityType_Song );
		}

		if ( 0 != Manners )
		{
			TempList.Add( ENUM_AbilityType.ENUM_AbilityType_Manners );
		}

		if ( 0 != Eloquence )
		{
			TempList.Add( ENUM_AbilityType.ENUM_AbilityType_Eloquence );
		}

		if ( 0 != Dynamic )
		{
			TempList.Add( ENUM_AbilityType.ENUM_AbilityType_Dynamic );
		}

		if ( 0 != Wit )
		{
			TempList.Add( ENUM_AbilityType.ENUM_AbilityType_Wit );
		}

		if ( 0 != Confidence )
		{
			TempList.Add( ENUM_AbilityType.ENUM_AbilityType_Confidence );
		}

		if ( 0 != Physical )
		{
			TempList.Add( ENUM_AbilityType.ENUM_AbilityType_Physical );
		}

		if ( 0 != Sexy)
		{
			TempList.Add( ENUM_AbilityType.ENUM_AbilityType_Sexy );
		}

		if ( 0 != Rebellion )
		{
			TempList.Add( ENUM_AbilityType.ENUM_AbilityType_Rebellion );
		}

		if ( 0 != Affinity )
		{
			TempList.Add( ENUM_AbilityType.ENUM_AbilityType_Affinity );
		}

		if ( 0 != Fashion )
		{
			TempList.Add( ENUM_AbilityType.ENUM_AbilityType_Fashion );
		}

		if ( 0 != Fame )
		{
			TempList.Add( ENUM_AbilityType.ENUM_AbilityType_Fame );
		}

		if ( 0 != Views )
		{
			TempList.Add( ENUM_AbilityType.ENUM_AbilityType_Views );
		}

		if ( 0 != Pressure )
		{
			TempList.Add( ENUM_AbilityType.ENUM_AbilityType_Pressure );
		}

		return TempList;
	}

	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_WageEarners_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 这里是解锁显示的部分
/// </summary>
public class S_RoleLevel_Tmp : I_BaseDBF
{
    #region Method
	public int GUID;
    /// <summary>
    /// 需求经验
    /// </summary>
	public int Exp;
    /// <summary>
    /// 提升体力上限
    /// </summary>
	public int MaxAP;
    /// <summary>
    /// 开放好友数量
    /// </summary>
	public int MaxFriend;
    /// <summary>
    /// 赠与体力
    /// </summary>
	public int GiveAP;
    /// <summary>
    /// 升等奖励
    /// </summary>
	public int RewardGUID;
    /// <summary>
    /// 升等通知表
    /// </summary>
	public int UpgradeNotice;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_RoleLevel_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 技能等级
/// </summary>
public class S_SavvyLevel_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号
    /// </summary>
	public int GUID;
    /// <summary>
    /// 需求经验
    /// </summary>
	public int Exp;
    /// <summary>
    /// 解锁人物等级
    /// </summary>
	public int RoleLevel;
    /// <summary>
    /// 能力上限微调
    /// </summary>
	public int MaxAbility;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
    /// <summary>
    /// 取得技术等级升级需要的经验值
    /// </summary>
    /// <param name="savvy"></param>
    /// <returns></returns>
    public static int GetSavvyExp(int savvy)
	{
		// Looks up the skill-level row for the given level and returns the experience it requires.
		S_SavvyLevel_Tmp TempStruct = GameDataDB.SavvyLevelDB.GetData( savvy );
		if ( null != TempStruct )
		{
			return TempStruct.Exp;
		}
		// A level with no row gives 0 instead of throwing, so callers need no null check.
		return 0;
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_SavvyLevel_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 衣服
/// </summary>
public class S_Clothes_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 衣服id
    /// </summary>
	public int GUID;
    /// <summary>
    /// 衣服名称
    /// </summary>
	public string Name;
    /// <summary>
    /// 衣服在精品店的类型
    /// </summary>
	public ENUM_SalonPosition SalonPosition;
    /// <summary>
    /// 衣服穿戴的类型
    /// </summary>
	public ENUM_WearPosition WearPosition;
    /// <summary>
    /// 售卖类型,Gold或是Diamond
    /// </summary>
	public ENUM_ClothesSellingPriceType CoinType;
    /// <summary>
    /// 出售价格
    /// </summary>
	public int SellingPrice;
    /// <summary>
    /// Icon图档名
    /// </summary>
	public string IconAtlas;
    /// <summary>
    /// 图档路径
    /// </summary>
	public string IconPath;
    /// <summary>
    /// 单件的备注
    /// </summary>
	public string Note;
    /// <summary>
    /// 等级Mark衣服等级：C级 ＞ B级 s > A级 ＞ S级 ＞ X级
    /// </summary>
	public int ClothesLv;
    /// <summary>
    /// 衣服的性别
    /// </summary>
    public ENUM_SexType Sex;
    /// <summary>
    /// 装上附加数值1
    /// </summary>
	public ENUM_AbilityType AbilityType1;
    /// <summary>
    /// 附加数值1
    /// </summary>
	public int AbilityValue1;
    /// <summary>
    /// 装上附加数值2
    /// </summary>
	public ENUM_AbilityType AbilityType2;
    /// <summary>
    /// 附加数值2
    /// </summary>
	public int AbilityValue2;
    /// <summary>
    /// 装上附加数值3
    /// </summary>
	public ENUM_AbilityType AbilityType3;
    /// <summary>
    /// 附加数值3
    /// </summary>
	public int AbilityValue3;
    /// <summary>
    /// 装上附加数值4
    /// </summary>
	public ENUM_AbilityType AbilityType4;
    /// <summary>
    /// 附加数值4
    /// </summary>
	public int AbilityValue4;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
    /// <summary>
    /// 取得穿戴类型
    /// </summary>
    /// <returns></returns>
    public int GetPosition()
	{
		// The wear position wins whenever it lies in 0 to 19. The salon position is only used when
		// the wear position is outside that range, and only if it lies in 0 to 6. A row with
		// WearPosition 3 and SalonPosition 2 returns 3. A row with WearPosition -1 and
		// SalonPosition 4 returns 4.
		if ( (int)WearPosition >= 0 && (int)WearPosition < 20 )
		{
			return (int)WearPosition;
		}
		else if ( (int)SalonPosition >= 0 && (int)SalonPosition < 7 )
		{
			return (int)SalonPosition;
		}
		// Returned when neither position is in range. GetGirlClothesTypeGUID passes this through
		// unchanged for clothes that are not salon clothes.
		return -1;
	}
    /// <summary>
    /// 取得衣服类型包含沙龙精品店
    /// </summary>
    /// <returns></returns>
    public bool IsSalon()
	{
		// Any non-negative SalonPosition counts here, with no upper bound. This differs from the 0
		// to 6 range that GetPosition checks, so the two methods can disagree on the same row.
		if ( (int)SalonPosition >= 0  )
		{
			return true;
		}
		return false;
	}
    /// <summary>
    /// 创角用，取的衣服类型
    /// </summary>
    /// <returns></returns>
    public int GetGirlClothesTypeGUID()
	{
		// Salon clothes are moved up by 100 so their type numbers stay in a range apart from the
		// plain positions, which run 0 to 19. GetPosition still prefers the wear position, so
		// WearPosition 3 with SalonPosition 2 gives 103, and WearPosition -1 with SalonPosition 4
		// gives 104.
		if ( IsSalon() )
		{
			return GetPosition() + 100;
		}
		else
		{
            // Clothes that are not salon clothes get the position unchanged, or -1 when it is out
            // of range.
            return GetPosition();
        }
	}
    /// <summary>
    /// 取得这件衣服的切换版面
    /// </summary>
    /// <returns></returns>
    public ENUM_ClothesGroup ClothesPositionToGroup()
	{
		// The lookup uses the raw WearPosition value, not GetPosition. The salon position plays no
		// part in choosing the group, even for clothes whose wear position is out of range.
		S_GirlClothesType_Tmp Datas = GameDataDB.GirlClothesTypeDB.GetData((int)WearPosition);
		
		// A wear position with no matching part row maps to the None group instead of failing, so
		// callers always get a group value back.
		if (Datas == null)
		{
			return ENUM_ClothesGroup.ENUM_ClothesGroup_None;
		}
		
		return Datas.Group;
	}
    /// <summary>
    /// 取得衣服附加属性
    /// </summary>
    /// <returns></returns>
    public List< string > GetAddAbilityWord()
	{
		// A new list is built on each call. It is empty when all four slots are Empty.
		List< string > StringList = new List< string >();
		// Empty slots are skipped, so the list can hold fewer than four entries and its indices
		// need not match the slot numbers. If only slots 1 and 3 are filled, the list has two
		// entries and slot 3 is at index 1. Each entry is the ability word followed by a plus sign
		// and the value; a value of 5 adds "+5" after the word.
		if ( ENUM_AbilityType.ENUM_AbilityType_Empty != AbilityType1 )
		{
			StringList.Add( S_Ability.GetAbilityWord( AbilityType1 ) + "+" + AbilityValue1 );
		}

		if ( ENUM_AbilityType.ENUM_AbilityType_Empty != AbilityType2 )
		{
			StringList.Add( S_Ability.GetAbilityWord( AbilityType2 ) + "+" + AbilityValue2 );
		}

		if ( ENUM_AbilityType.ENUM_AbilityType_Empty != AbilityType3 )
		{
			StringList.Add( S_Ability.GetAbilityWord( AbilityType3 ) + "+" + AbilityValue3 );
		}

		if ( ENUM_AbilityType.ENUM_AbilityType_Empty != AbilityType4 )
		{
			StringList.Add( S_Ability.GetAbilityWord( AbilityType4 ) + "+" + AbilityValue4 );
		}

		return StringList;
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_Clothes_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 所有星座的基础数据
/// </summary>
public class S_Constellation_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号
    /// </summary>
	public int GUID;
    /// <summary>
    /// 星座大名
    /// </summary>
	public string Name;
	public int DayLimit;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_Constellation_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 衣服穿戴部位
/// </summary>
public class S_GirlClothesType_Tmp : I_BaseDBF
{
    #region Method
	/// <summary>
	/// ClothesPositionToGroup looks rows of this table up with a clothes row's WearPosition value.
	/// Renumbering these rows changes which group each piece of clothing lands in.
	/// </summary>
	public int GUID;
    /// <summary>
    /// 群组供精品店与衣橱分类
    /// </summary>
	public ENUM_ClothesGroup Group;
    /// <summary>
    /// 部位图示
    /// </summary>
	public string PositionIconName;
    /// <summary>
    /// 部位关联的GameObject1
    /// </summary>
	public string ChangePart1;
    /// <summary>
    /// 部位关联的GameObject2
    /// </summary>
	public string ChangePart2;
    /// <summary>
    /// 部位关联的GameObject3
    /// </summary>
	public string ChangePart3;
    /// <summary>
    /// 部位关联的GameObject4
    /// </summary>
	public string ChangePart4;
    /// <summary>
    /// 部位关联的GameObject5
    /// </summary>
	public string ChangePart5;
    /// <summary>
    /// 部位关联的GameObject6
    /// </summary>
	public string ChangePart6;
    /// <summary>
    /// 部位关联的GameObject7
    /// </summary>
	public string ChangePart7;
    /// <summary>
    /// 部位关联的GameObject8
    /// </summary>
	public string ChangePart8;
    /// <summary>
    /// 部位关联的GameObject9
    /// </summary>
	public string ChangePart9;
    /// <summary>
    /// 部位关联的GameObject10
    /// </summary>
	public string ChangePart10;
    /// <summary>
    /// 部位关联的GameObject11
    /// </summary>
	public string ChangePart11;
    /// <summary>
    /// 部位关联的GameObject12
    /// </summary>
	public string ChangePart12;
    /// <summary>
    /// 部位关联的GameObject13
    /// </summary>
	public string ChangePart13;
    /// <summary>
    /// 部位关联的GameObject14
    /// </summary>
	public string ChangePart14;
    /// <summary>
    /// 部位关联的GameObject15
    /// </summary>
	public string ChangePart15;
    /// <summary>
    /// 部位关联的GameObject16
    /// </summary>
	public string ChangePart16;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
    public string[] GetChangeParts()
    {
        // Index 0 holds ChangePart1 and index 15 holds ChangePart16. A new array is built on each
        // call, and the strings are passed through as stored, so unused parts come through as
        // whatever the row holds for them.
        string[] TempChangeParts = new string[] { ChangePart1, ChangePart2, ChangePart3, ChangePart4, ChangePart5, ChangePart6, ChangePart7, ChangePart8, ChangePart9, ChangePart10,
													ChangePart11,ChangePart12,ChangePart13,ChangePart14,ChangePart15,ChangePart16};
        return TempChangeParts;
    }
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_GirlClothesType_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 艺人称号DB
/// </summary>
public class S_ArtistTitleData_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号
    /// </summary>
	public int GUID;
    /// <summary>
    /// 艺名
    /// </summary>
	public string TitleName;
    /// <summary>
    /// 判定为该称号需求的性别
    /// </summary>
    public ENUM_SexType Sex;
    /// <summary>
    /// 解锁条件 类型-知名度
    /// </summary>
    public ENUM_NoticeTargetGroup NoticeGroup1;
	/// <summary>
	/// Threshold paired with NoticeGroup1; the group and this value are read together as one
	/// condition.
	/// </summary>
	public int NoticeValue1;
    /// <summary>
    /// 解锁条件 类型-粉丝
    /// </summary>
    public ENUM_NoticeTargetGroup NoticeGroup2;
	/// <summary>
	/// Threshold paired with NoticeGroup2.
	/// </summary>
	public int NoticeValue2;
    /// <summary>
    /// 解锁条件 类型-章系
    /// </summary>
    public ENUM_NoticeTargetGroup NoticeGroup3;
	/// <summary>
	/// Threshold paired with NoticeGroup3.
	/// </summary>
	public int NoticeValue3;
    /// <summary>
    /// 得奖条件 Awards类型
    /// </summary>
    public ENUM_NoticeTargetGroup AwardsTargetGroup;
    /// <summary>
    /// Together with AwardsValue, this completes the award condition whose group is
    /// AwardsTargetGroup.
    /// </summary>
    public ENUM_AwardsLevel AwardsLevel;
	public int AwardsValue;
    /// <summary>
    /// 属性-演技
    /// </summary>
	public int Acting;
    /// <summary>
    /// 属性-歌唱
    /// </summary>
	public int Song;
    /// <summary>
    /// 属性-气质
    /// </summary>
	public int Manners;
    /// <summary>
    /// 属性-口才
    /// </summary>
	public int Eloquence;
    /// <summary>
    /// 属性-动态
    /// </summary>
	public int Dynamic;
    /// <summary>
    /// 属性-机智
    /// </summary>
	public int Wit;
    /// <summary>
    /// 属性-自信
    /// </summary>
	public int Confidence;
    /// <summary>
    /// 属性-体能
    /// </summary>
	public int Physical;
    /// <summary>
    /// 属性-性感
    /// </summary>
	public int Sexy;
    /// <summary>
    /// 属性-反骨
    /// </summary>
	public int Rebellion;
    /// <summary>
    /// 属性-亲和
    /// </summary>
	public int Affinity;
    /// <summary>
    /// 属性-时尚
    /// </summary>
	public int Fashion;
    /// <summary>
    /// 属性-知名度
    /// </summary>
	public int Fame;
    /// <summary>
    /// 属性-印象
    /// </summary>
	public int Views;
    /// <summary>
    /// 备注-题目
    /// </summary>
	public string Note1;
    /// <summary>
    /// 备注-阅读
    /// </summary>
	public string Note2;
    /// <summary>
    /// 备注-观赏
    /// </summary>
	public string Note3;
    /// <summary>
    /// 备注-参与
    /// </summary>
	public string Note4;
    /// <summary>
    /// 备注-访问
    /// </summary>
	public string Note5;
    // 防止过度创建类别
    public S_Ability sAbility;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}

    /// <summary>
    /// Fills and returns the one S_Ability this row owns instead of making a new one on each call.
    /// Every call overwrites all fifteen values in that same object, so a caller that kept the
    /// result of an earlier call sees it change. Copy the values out if they must outlive the next
    /// call, on this row or from any other code holding the same reference.
    /// </summary>
    public S_Ability GetAbility()
    {
        // Values are read from this row's columns on each call, so a change to a column after
        // loading shows up on the next call.
        sAbility.Set(Acting,    ENUM_AbilityType.ENUM_AbilityType_Acting);
        sAbility.Set(Song,      ENUM_AbilityType.ENUM_AbilityType_Song);
        sAbility.Set(Manners,   ENUM_AbilityType.ENUM_AbilityType_Manners);
        sAbility.Set(Eloquence, ENUM_AbilityType.ENUM_AbilityType_Eloquence);
        sAbility.Set(Dynamic,   ENUM_AbilityType.ENUM_AbilityType_Dynamic);
        sAbility.Set(Wit,       ENUM_AbilityType.ENUM_AbilityType_Wit);
        sAbility.Set(Confidence,ENUM_AbilityType.ENUM_AbilityType_Confidence);
        sAbility.Set(Physical,  ENUM_AbilityType.ENUM_AbilityType_Physical);
        sAbility.Set(Sexy,      ENUM_AbilityType.ENUM_AbilityType_Sexy);
        sAbility.Set(Rebellion, ENUM_AbilityType.ENUM_AbilityType_Rebellion);
        sAbility.Set(Affinity,  ENUM_AbilityType.ENUM_AbilityType_Affinity);
        sAbility.Set(Fashion,   ENUM_AbilityType.ENUM_AbilityType_Fashion);
        sAbility.Set(Fame,      ENUM_AbilityType.ENUM_AbilityType_Fame);
        sAbility.Set(Views,     ENUM_AbilityType.ENUM_AbilityType_Views);
        // This table has no pressure column, so Pressure is set to 0 on every call rather than
        // left at whatever an earlier caller wrote into the shared object.
        sAbility.Set(0,         ENUM_AbilityType.ENUM_AbilityType_Pressure);
        // Returns the shared instance, not a copy, so two calls give the same reference.
        return sAbility;
    }

    #endregion
    #region Constructed function
    // 无参数的构造函数
    public S_ArtistTitleData_Tmp() : base()
    {
        // Allocated once per row here. GetAbility relies on this being non-null and never replaces
        // it, so do not clear it after construction.
        sAbility = new S_Ability();
    }
    #endregion
}
/// <summary>
/// 场景
/// </summary>
public class S_Scene_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号
    /// </summary>
	public int GUID;
    /// <summary>
    /// 场景类型
    /// </summary>
	public ENUM_SceneType Type;
    /// <summary>
    /// 场景名称
    /// </summary>
	public string Name;
    /// <summary>
    /// 场景图档
    /// </summary>
	public string ImagePath;
    /// <summary>
    /// 解锁场景等级
    /// </summary>
	public int SceneLv;
    /// <summary>
    /// 解锁场景任务
    /// </summary>
	public int EventFlag;
    /// <summary>
    /// 约会对象
    /// </summary>
	public int LoveDateType;
    /// <summary>
    /// 音乐
    /// </summary>
	public string MusicName;
    /// <summary>
    /// 查看建筑图档
    /// </summary>
	public string IconPic;
    /// <summary>
    /// 建筑X
    /// </summary>
	public int Icon_X;
    /// <summary>
    /// 建筑Y
    /// </summary>
	public int Icon_Y;
    /// <summary>
    /// 建筑高
    /// </summary>
	public int Icon_H;
    /// <summary>
    /// 建筑NPC
    /// </summary>
	public int NpcID;
    /// <summary>
    /// 首次建筑对话
    /// </summary>
	public int DialogueID1;
    /// <summary>
    /// 建筑对话
    /// </summary>
	public int DialogueID2;
    /// <summary>
    /// 道具商店起点
    /// </summary>
	public int StoreID_Begin;
    /// <summary>
    /// 道具商店终点
    /// </summary>
	public int StoreID_End;
    /// <summary>
    /// 场景消耗体力
    /// </summary>
	public int CostAP;
    /// <summary>
    /// 该据点最大探索值
    /// </summary>
	public int MaxExploreValue;
    /// <summary>
    /// 该据点探索奖励
    /// </summary>
	public int ExploreGUID;
    /// <summary>
    /// 该据点必备NPC
    /// </summary>
	public int NpcGUID_0;
    /// <summary>
    /// 该据点NPC2
    /// </summary>
	public int NpcGUID_1;
    /// <summary>
    /// 该据点NPC3
    /// </summary>
	public int NpcGUID_2;
    /// <summary>
    /// 该据点NPC4
    /// </summary>
	public int NpcGUID_3;
    /// <summary>
    /// 该据点NPC5
    /// </summary>
	public int NpcGUID_4;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_Scene_Tmp( ) : base()
	{
	}
	#endregion


}
/// <summary>
/// 事件
/// </summary>
public class S_Event_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号
    /// </summary>
	public int GUID;
    /// <summary>
    /// 检查Eventflag是否为打开状态，0=false,1=true
    /// </summary>
	public int EventFlag_Set;
    /// <summary>
    /// 此事件触发外挂条件。
    /// </summary>
	public ENUM_EventDisplay Display;
    /// <summary>
    /// 艺人GUID
    /// </summary>
	public int ArtistGUID;
    /// <summary>
    /// 检查开始时间
    /// </summary>
	public int StartDate;
    /// <summary>
    /// 检查结束时间
    /// </summary>
	public int EndDate;
    /// <summary>
    /// 衣服DB GUID,艺人事件在主菜单底部换装
    /// </summary>
	public int ClothesGUID;
    /// <summary>
    /// 衣服DB GUID,艺人事件在衣橱直接使用直接穿着该衣服
    /// </summary>
	public int ClothesWearGUID;
    /// <summary>
    /// 装饰套组DB GUID
    /// </summary>
	public int SuitGUID;
    /// <summary>
    /// 对应道具DB GUID
    /// </summary>
	public int ItemGUID;
    /// <summary>
    /// 对应家具DB GUID
    /// </summary>
	public int FurnitureSuitGUID;
    /// <summary>
    /// 检查等级，1开始
    /// </summary>
	public int Level;
    /// <summary>
    /// 检查好感度等级的经验百分比
    /// </summary>
	public int ExpPercentage;
    /// <summary>
    /// 检查数字要求类型
    /// </summary>
	public ENUM_AbilityType AbilityType;
    /// <summary>
    /// 检查数字数值
    /// </summary>
	public int AbilityValue;
    /// <summary>
    /// 检查Eventflag是否为打开状态
    /// </summary>
	public int EventFlag_Check;
    /// <summary>
    /// 检查Eventflag是否为打开状态，0=false,1=true
    /// </summary>
	public int EventFlag_Check2;
    /// <summary>
    /// 检查任务是否完成
    /// </summary>
	public int QuestGUID;
    /// <summary>
    /// 检查主线任务是否完成
    /// </summary>
	public int MainQuestGUID;
    /// <summary>
    /// 检查目前的阶段里程碑是否完成
    /// </summary>
	public int QuestMilestone;
    /// <summary>
    /// 检查场景 GUID
    /// </summary>
	public int SceneGUID;
    /// <summary>
    /// 检查NPC是否在据点
    /// </summary>
	public int NpcGUID;
    /// <summary>
    /// 检查好感度
    /// </summary>
	public int Favorability;
    /// <summary>
    /// 检查已经看过的对话
    /// </summary>
	public int DialogueGUID;
    /// <summary>
    /// 主题如喧嚣夜晚、可爱加恶魔等
    /// </summary>
	public string Theme;
    /// <summary>
    /// 子主题时间久了会出现第N部等
    /// </summary>
	public string SubTheme;
    /// <summary>
    /// 主图片
    /// </summary>
	public string AtlasName;
    /// <summary>
    /// 子图片
    /// </summary>
	public string PicName;
    /// <summary>
    /// 抽奖奖池序GUID
    /// </summary>
	public int AwardsListGUID_1;
    /// <summary>
    /// 抽奖奖池序GUID
    /// </summary>
	public int AwardsListGUID_2;
    /// <summary>
    /// 抽奖奖池序GUID
    /// </summary>
	public int AwardsListGUID_3;
    /// <summary>
    /// 抽奖奖池序GUID
    /// </summary>
	public int AwardsListGUID_4;
    /// <summary>
    /// 主业类型复合类型
    /// </summary>
	public ENUM_TriggerAwardsType Awards;
    /// <summary>
    /// 增加类型
    /// </summary>
	public ENUM_AbilityType AddAbilityType_1;
    /// <summary>
    /// 属性数值
    /// </summary>
	public int AddAbilityValue_1;
    /// <summary>
    /// 增加好感度NPC
    /// </summary>
	public int AddFavorabilityNpc_1;
    /// <summary>
    /// 增加好感度数值
    /// </summary>
	public int AddFavorabilityValue_1;
    /// <summary>
    /// 增加对话Eventflag
    /// </summary>
	public int EventFlag_1;
    /// <summary>
    /// 宝物匣
    /// </summary>
	public int Reward_1;
    /// <summary>
    /// 增加类型
    /// </summary>
	public ENUM_AbilityType AddAbilityType_2;
    /// <summary>
    /// 属性数值
    /// </summary>
	public int AddAbilityValue_2;
    /// <summary>
    /// 增加好感度NPC
    /// </summary>
	public int AddFavorabilityNpc_2;
    /// <summary>
    /// 增加好感度数值
    /// </summary>
	public int AddFavorabilityValue_2;
    /// <summary>
    /// 增加对话Eventflag
    /// </summary>
	public int EventFlag_2;
    /// <summary>
    /// 宝物匣
    /// </summary>
	public int Reward_2;
    /// <summary>
    /// 增加类型
    /// </summary>
	public ENUM_AbilityType AddAbilityType_3;
    /// <summary>
    /// 属性数值
    /// </summary>
	public int AddAbilityValue_3;
    /// <summary>
    /// 增加好感度NPC
    /// </summary>
	public int AddFavorabilityNpc_3;
    /// <summary>
    /// 增加好感度数值
    /// </summary>
	public int AddFavorabilityValue_3;
    /// <summary>
    /// 增加对话Eventflag
    /// </summary>
	public int EventFlag_3;
    /// <summary>
    /// 宝物匣
    /// </summary>
	public int Reward_3;
    /// <summary>
    /// 通知大厅
    /// </summary>
	public int GiveNoticeGUID;
    /// <summary>
    /// 支线任务
    /// </summary>
	public int BranchQuest;
    /// <summary>
    /// 回忆GUID
    /// </summary>
	public int CGMemoriesGUID;
    /// <summary>
    /// 编辑档用备注
    /// </summary>
	public string Name;
    /// <summary>
    /// 解锁通知ID
    /// </summary>
	public int CheckNoticeGUID;
    /// <summary>
    /// 检查主线任务是否完成
    /// </summary>
	public int CheckQuestGUID;
    /// <summary>
    /// 简易备注
    /// </summary>
	public string CGMemoriesNote;
    /// <summary>
    /// 回忆室排序用
    /// </summary>
	public int Sorting;
    /// <summary>
    /// 1=Home隐藏按钮不显示
    /// </summary>
	public int Hide;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
    /// <summary>
    /// 确认该对话类型是否显示于Home
    /// </summary>
    /// <returns></returns>
    public bool DisplayInHome()
	{
		// Events whose Display is 0 or ShortMessage stay off the Home screen. Every other display
		// value returns true, including values the enum does not name.
		if ( 0 == (int)Display || ENUM_EventDisplay.ENUM_EventDisplay_ShortMessage == Display )
		{
			return false;
		}
		return true;
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_Event_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 事务所各种支援
/// </summary>
public class S_Support_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号
    /// </summary>
	public int GUID;
    /// <summary>
    /// 类型
    /// </summary>
	public ENUM_SupportType Type;
    /// <summary>
    /// 等级
    /// </summary>
	public int Level;
    /// <summary>
    /// 经验值百分比
    /// </summary>
	public int ExpPercentage;
    /// <summary>
    /// 解锁对话
    /// </summary>
	public int DialogueGUID;
    /// <summary>
    /// 解锁主题
    /// </summary>
	public string Theme;
    /// <summary>
    /// 解锁情报花费钻石
    /// </summary>
	public int UnlockDiamond;
    /// <summary>
    /// 经纪人技能压力值减少
    /// </summary>
	public int LessenViews;
    /// <summary>
    /// 经纪人技能金钱增加
    /// </summary>
	public int GiveMoney;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_Support_Tmp( ) : base()
	{
	}
	#endregion


}
/// <summary>
/// 事件上游任务表
/// </summary>
public class S_Quest_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号YYMMDDXXX
    /// </summary>
	public int GUID;
    /// <summary>
    /// 任务顺序，若有选单提示不同路线
    /// </summary>
	public int NextQuest;
    /// <summary>
    /// 整个任务的达成的目标数字
    /// </summary>
	public int Milestone;
    /// <summary>
    /// 支线任务，主任务为-1
    /// </summary>
	public int BranchQuest;
    /// <summary>
    /// Random打工 = 以打工为类型执行产出
    /// </summary>
	public ENUM_QuestType Type;
    /// <summary>
    /// 任务名称
    /// </summary>
	public string QuestName;
    /// <summary>
    /// 任务会显示的备注说明
    /// </summary>
	public string Note;
    /// <summary>
    /// 进度催促选单，主线任务不可催促，支线任务可催促
    /// </summary>
	public string Urge;
    /// <summary>
    /// 任务完成后解锁功能类型
    /// </summary>
	public ENUM_MainQuestOpenFunction OpenFunction;
    /// <summary>
    /// 任务完成后解锁功能参数
    /// </summary>
	public int OpenFunctionParameters;
    /// <summary>
    /// 任务完成进度增加
    /// </summary>
	public ENUM_QuestCompleteType QuestComplete;
    /// <summary>
    /// 本任务连结资料：场景
    /// </summary>
	public int SceneID;
    /// <summary>
    /// 本任务连结资料：自订目标次数
    /// </summary>
	public int Custom;
    /// <summary>
    /// 本任务连结资料：打工起始ID
    /// </summary>
	public int WageEarnersGUID_Begin;
    /// <summary>
    /// 本任务连结资料：打工终点ID
    /// </summary>
	public int WageEarnersGUID_End;
    /// <summary>
    /// 本任务连结资料：打工或是约会次数
    /// </summary>
	public int FinishCount;
    /// <summary>
    /// 本任务连结资料：属性
    /// </summary>
	public ENUM_AbilityType AbilityType;
    /// <summary>
    /// 属性数值
    /// </summary>
	public int AbilityValue;
    /// <summary>
    /// 本任务连结资料：达成提示类型
    /// </summary>
	public ENUM_NoticeTargetType NoticeTargetType;
    /// <summary>
    /// 本任务连结资料：达成提示分类
    /// </summary>
	public ENUM_NoticeTargetGroup NoticeTargetGroup;
    /// <summary>
    /// 本任务连结资料：达成提示次数
    /// </summary>
	public int NoticeCount;
    /// <summary>
    /// 本任务连结资料：达成人物等级
    /// </summary>
	public int RoleLevel;
    /// <summary>
    /// 本任务连结资料：达成业绩分类
    /// </summary>
	public ENUM_SavvyType TitleGroup;
    /// <summary>
    /// 本任务连结资料：达成业绩等级
    /// </summary>
	public int TitleLevel;
    /// <summary>
    /// 本任务连结资料：检查旗标
    /// </summary>
	public int CheckEventFlag;
    /// <summary>
    /// 本任务连结资料：对话表ID
    /// </summary>
	public int DialogueID;
    /// <summary>
    /// 本任务连结资料：已知晓对话表终点ID
    /// </summary>
	public int FinishedDialogueID;
    /// <summary>
    /// 增通知GUID
    /// </summary>
	public int GiveNoticeGUID;
    /// <summary>
    /// 完成后解锁新的事件
    /// </summary>
	public int OpenEventFlag;
    /// <summary>
    /// 衣服
    /// </summary>
	public int ClothesGUID;
    /// <summary>
    /// 金钱
    /// </summary>
	public int Money;
    /// <summary>
    /// 钻石
    /// </summary>
	public int Diamond;
    /// <summary>
    /// 体力
    /// </summary>
	public int AP;
    /// <summary>
    /// 本业类型
    /// </summary>
	public int ExpType;
    /// <summary>
    /// 本业经验值
    /// </summary>
	public int Exp;
    /// <summary>
    /// 道具GUID
    /// </summary>
	public int ItemGUID;
    /// <summary>
    /// 道具数量
    /// </summary>
	public int ItemCount;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_Quest_Tmp( ) : base()
	{
	}
	#endregion
}
/// <summary>
/// 通知类型表
/// </summary>
public class S_NoticeType_Tmp : I_BaseDBF
{
    #region Method
    /// <summary>
    /// 流水号
    /// </summary>
	public int GUID;
    /// <summary>
    /// 类型名
    /// </summary>
	public string TypeName;
    /// <summary>
    /// 通知图标
    /// </summary>
	public string NoticeIcon;
    /// <summary>
    /// 通知基础动作
    /// </summary>
	public string NoticeBase;
    /// <summary>
    /// 通知动作
    /// </summary>
	public string NoticeAct;

	public int GetGUID()
	{
		return GUID;
	}
	// ---Override I_BaseDBF
	public void ParseJson( string JsonString ,I_BaseDBF Record )
	{
	}
	#endregion
	
	#region Constructed function
    // 无参数的构造函数
	public S_NoticeType_Tmp( ) : base()
	{
	}
	#endregion


}
