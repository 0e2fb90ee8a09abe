/*
 * Declares the serializable packet classes for social and visiting features, in request/reply
 * pairs. Each CtoM request derives from JSONPG_RequestBase and forwards its packet ID, RID, SID
 * and timestamp header to the base constructor. Each MtoC reply derives from JSONPG_ResultBase and
 * has a parameterless constructor. Several classes add no fields, so the base members alone carry
 * their data.
 */
using System;


// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_SearchRoleID : JSONPG_RequestBase
{
	/// <summary>
	/// Role ID to look up; the reply echoes it in its own iTargetRoleID.
	/// </summary>
	public int			iTargetRoleID;			// 目標使用者編號

	public JSONPG_CtoM_SearchRoleID( int setPKID, int setRID, int setSID, int setTS
	) : base( setPKID, setRID, setSID, setTS )
	{

	}

}

// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_SearchRoleIDResult : JSONPG_ResultBase
{
	/// <summary>
	/// JSONPG_MtoC_FriendRecommendData below declares this same field set in the same order.
	/// </summary>
	public int			iTargetRoleID;					// 目標使用者編號
	public int			iServerDBFID;					// 伺服器DB編號
	public string		strRoleName;					// 使用者暱稱
	public int			iLevel;							// 等級
	public int			iTitle;							// 稱號
	public int			iLastLoginYearDay;				// 最後上線日期
	/// <summary>
	/// Int flag rather than bool. Its values are not interpreted in this class.
	/// </summary>
	public int			iFriendFull;					// 好友數量是否已滿
	public int			iHairColor;						// 髮色
	/// <summary>
	/// Int array of salon IDs for the found role's appearance; it also appears in the visit and
	/// recommendation packets.
	/// </summary>
	public int[]		sSalonID;						// 換裝沙龍ID


	public JSONPG_MtoC_SearchRoleIDResult()
	{
	}
}


// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_ApplyForSocial : JSONPG_RequestBase
{
	public int			iTargetRoleID;			// 目標使用者編號

	public JSONPG_CtoM_ApplyForSocial( int setPKID, int setRID, int setSID, int setTS
	) : base( setPKID, setRID, setSID, setTS )
	{

	}

}

// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_ApplyForSocialResult : JSONPG_ResultBase
{


	/// <summary>
	/// Carries no fields of its own, so success or failure comes only from the inherited result
	/// data.
	/// </summary>
	public JSONPG_MtoC_ApplyForSocialResult()
	{
	}
}


// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_DeleteSocial : JSONPG_RequestBase
{
	public int			iTargetRoleID;			// 目標使用者編號

	public JSONPG_CtoM_DeleteSocial( int setPKID, int setRID, int setSID, int setTS
	) : base( setPKID, setRID, setSID, setTS )
	{

	}

}

// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_DeleteSocialResult : JSONPG_ResultBase
{


	public JSONPG_MtoC_DeleteSocialResult()
	{
	}
}


// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_ExamineSocial : JSONPG_RequestBase
{
	public int			iID;					// ID編號
	/// <summary>
	/// Its enum type matches the emType in JSONPG_MtoC_ExamineSocialResult.
	/// </summary>
	public ENUM_ExamineSocialType		emType;	// 判斷類型

	public JSONPG_CtoM_ExamineSocial( int setPKID, int setRID, int setSID, int setTS
	) : base( setPKID, setRID, setSID, setTS )
	{

	}

}

// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_ExamineSocialResult : JSONPG_ResultBase
{
	public ENUM_ExamineSocialType		emType;	// 判斷類型


	public JSONPG_MtoC_ExamineSocialResult()
	{
	}
}


// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_Visit : JSONPG_RequestBase
{
	public ENUM_VisitType	emType;				// 類型
	public int			iTargetRoleID;			// 目標使用者編號
	/// <summary>
	/// Sent together with emType and the target role ID; the meaning of its values is not defined
	/// in this class.
	/// </summary>
	public int			iPeriod;				// 串門子期間

	public JSONPG_CtoM_Visit( int setPKID, int setRID, int setSID, int setTS
	) : base( setPKID, setRID, setSID, setTS )
	{

	}

}

// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_VisitResult : JSONPG_ResultBase
{
	/// <summary>
	/// The same enum type as the request. The fields from sWearID on are described as filled for
	/// the Arrivaling case.
	/// </summary>
	public ENUM_VisitType emType;					// 類型:發生(Arrivaling)/結束(Arrived)
	public int			iTargetRoleID;				// 目標使用者編號

    // Arrivaling:發生
	public int[]		sWearID;					// 服裝ID
	public int			iFriendFull;				// 好友數量是否已滿
	public int			iHairColor;					// 髮色
	public int[]		sSalonID;					// 換裝沙龍ID
	public int			iRoomLevel;					// 住房等級
	public string		strRoleName;				// 使用者暱稱
	public int			iLevel;						// 使用者等級
	public int			iTitle;						// 使用者稱號
	/// <summary>
	/// Furniture layout as a plain int array.
	/// </summary>
	public int[]		sFurnitureData;				// 家具配置


	public JSONPG_MtoC_VisitResult()
	{
	}
}


// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_VisitTopic : JSONPG_RequestBase
{
	public int			iTargetRoleID;				// 目標使用者編號
	/// <summary>
	/// Player's answer, sent with the target role ID.
	/// </summary>
	public ENUM_FriendVisitRewardAnswer	emAnswer;	// 答案

	public JSONPG_CtoM_VisitTopic( int setPKID, int setRID, int setSID, int setTS
	) : base( setPKID, setRID, setSID, setTS )
	{

	}

}

// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_VisitTopicResult : JSONPG_ResultBase
{
	public ENUM_FriendVisitRewardType	emRewardType;	// 獎勵類型
	/// <summary>
	/// Amount for the reward kind given in emRewardType.
	/// </summary>
	public int			iRewardValue;					// 獎勵數量
	public int			iAddWit;						// 機智增加

	public JSONPG_MtoC_VisitTopicResult()
	{
	}
}


// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_ComeToVisitReward : JSONPG_RequestBase
{
	public int			iID;				// ID編號
	
	public JSONPG_CtoM_ComeToVisitReward(int setPKID, int setRID, int setSID, int setTS
	) : base(setPKID, setRID, setSID, setTS)
	{
		
	}
	
}

// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_ComeToVisitRewardResult : JSONPG_ResultBase
{
	public int			iTargetRoleID;				// 目標使用者編號
	/// <summary>
	/// Visit value gained, returned together with the target role ID.
	/// </summary>
	public int			iAddVisit;					// 獲取拜訪增加值
	
	public JSONPG_MtoC_ComeToVisitRewardResult()
	{
	}
}


// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_ViewingTargetAwards : JSONPG_RequestBase
{
	public int			iTargetRoleID;			// 目標使用者編號
	
	public JSONPG_CtoM_ViewingTargetAwards(int setPKID, int setRID, int setSID, int setTS
	) : base(setPKID, setRID, setSID, setTS)
	{
		
	}
	
}

// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_ViewingTargetAwardsResult : JSONPG_ResultBase
{

	
	/// <summary>
	/// Holds only the inherited result members.
	/// </summary>
	public JSONPG_MtoC_ViewingTargetAwardsResult()
	{
	}
}


// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_GetRecommendList : JSONPG_RequestBase
{

	
	/// <summary>
	/// Request with only the base header, no fields of its own.
	/// </summary>
	public JSONPG_CtoM_GetRecommendList(int setPKID, int setRID, int setSID, int setTS
	) : base(setPKID, setRID, setSID, setTS)
	{
		
	}
	
}

// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_GetRecommendListResult : JSONPG_ResultBase
{


	
	public JSONPG_MtoC_GetRecommendListResult()
	{
	}
}


// Packet:MS->CS
[Serializable]
public class JSONPG_MtoC_FriendRecommendData : JSONPG_ResultBase
{
    /// <summary>
    /// A result-type class whose fields mirror JSONPG_MtoC_SearchRoleIDResult. Code that reads one
    /// shape can read the other.
    /// </summary>
    public int iTargetRoleID;               // 目標使用者編號
    public int iServerDBFID;                // 伺服器DB編號
    public string strRoleName;              // 使用者暱稱
    public int iLevel;                      // 等級
    public int iTitle;                      // 稱號
    public int iLastLoginYearDay;           // 最後上線日期
    public int iFriendFull;                 // 好友數量是否已滿
    public int iHairColor;                  // 髮色
    public int[] sSalonID;                  // 換裝沙龍ID
    public JSONPG_MtoC_FriendRecommendData()
    {
    }
}


// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_SocialShareReward : JSONPG_RequestBase
{
	/// <summary>
	/// Share type sent with the header; the reply adds no fields.
	/// </summary>
	public ENUM_SocialType	emType;				//分享任務類型
	
	public JSONPG_CtoM_SocialShareReward(int setPKID, int setRID, int setSID, int setTS
	) : base(setPKID, setRID, setSID, setTS)
	{
		
	}
	
}

// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_SocialShareRewardResult : JSONPG_ResultBase
{


	
	public JSONPG_MtoC_SocialShareRewardResult()
	{
	}
}
