using System;


// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_MakeSchedules : JSONPG_RequestBase
{
	/// <summary>
	/// Request sent by MakeSchedules; iTimes is also kept client-side so the reply handler knows
	/// how many finish counts to add.
	/// </summary>
	public int iWageEarnersDBFID;						// 行程編號
	public ENUM_RunSchedulesType emType;				// 遊戲類型
	public ENUM_GameEvaluation emGameEvaluation;		// 執行評價
	public ENUM_HelpFriendCheck emCheckType;			// 執行求助類型
	public int iScore;									// 執行分數
	public int iTimes;									// 執行次數

	public JSONPG_CtoM_MakeSchedules( int setPKID, int setRID, int setSID, int setTS
	) : base( setPKID, setRID, setSID, setTS )
	{
		
	}

}

// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_MakeSchedulesResult : JSONPG_ResultBase
{
	/// <summary>
	/// Reply to MakeSchedules; the handler reads it only when Result is 0.
	/// </summary>
	public int			iWageEarnersDBFID;					// 行程編號
	public int			iAddWage;							// 取得金錢

	/// <summary>
	/// sAbility is iterated without a null check, so a successful reply must always carry this
	/// array.
	/// </summary>
	public int[]		sAbility;							// 增加能力(關係值[3], 魅力, 氣質, 感性, 內在)
	public int[]		sExp;								// 增加熟練度[個人, 同事, 小雪, 小高, 未來, 蘇恩, 人偶]
	public int			iArtsExp;							// 增加才藝經驗
	public ENUM_RunSchedulesType emType;					// 遊戲類型
	public ENUM_GameEvaluation	emGameEvaluation;			// 執行評價
	public int			iDemote;							// 降星

	public int			iItemGUID;							// 掉落道具GUID
	public int			iItemCount;							// 掉落道具數量

	/// <summary>
	/// When iItemGUIDs is non-empty it replaces the single iItemGUID/iItemCount pair, and
	/// iItemCounts is expected to match it in length.
	/// </summary>
	public int[]		iItemGUIDs;							// 掉落道具GUID
	public int[]		iItemCounts;						// 掉落道具數量

	public int			iBonusItemGUID;						// 活動掉落道具GUID
	public int			iBonusItemCount;					// 活動掉落道具數量
	public int			iNewPersonalBest;					// 是否為個人最佳表現

	/// <summary>
	/// May be null; the handler then leaves the bonus list empty and keeps the previous bonus arts
	/// exp.
	/// </summary>
	public int[]		sActivityBonusAbility;				// 增加活動能力(友好, 魅力, 氣質)
	public int			iActivityBonusArtsExp;				// 增加活動才藝經驗		

	public JSONPG_MtoC_MakeSchedulesResult()
	{
	}
}


// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_EntryScene : JSONPG_RequestBase
{
	public int iSceneID;						// 入場場景

	public JSONPG_CtoM_EntryScene( int setPKID, int setRID, int setSID, int setTS
	) : base( setPKID, setRID, setSID, setTS )
	{

	}

}

// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_EntrySceneResult : JSONPG_ResultBase
{
	public int iSceneID;				        // 場景ID


	public JSONPG_MtoC_EntrySceneResult()
	{
	}
}


// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_FriendSupportCareers : JSONPG_RequestBase
{
	public int iCostDiamond;					// 消費鑽石

	public JSONPG_CtoM_FriendSupportCareers( int setPKID, int setRID, int setSID, int setTS
	) : base( setPKID, setRID, setSID, setTS )
	{

	}

}

// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_FriendSupportCareersResult : JSONPG_ResultBase
{
	/// <summary>
	/// Copied field by field into HelpFriendData; iFriendFull is turned into a bool, with any
	/// non-zero value meaning full.
	/// </summary>
	public ENUM_HelpFriendBonus	emType;						// 好友類型
	public int			        iTargetRoleID;				// 目標使用者編號
	public string		        strRoleName;				// 使用者暱稱
	public int			        iHairColor;					// 髮色
	public int[]		        sSalonID;					// 換裝沙龍ID
	public int			iFriendFull;						// 好友數量是否已滿

	public JSONPG_MtoC_FriendSupportCareersResult()
	{
	}
}
