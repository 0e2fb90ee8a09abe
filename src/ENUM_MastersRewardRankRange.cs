using UnityEngine;

//大师赛历次排名奖励类型
public enum ENUM_MastersRewardRankRange
{
	/// <summary>
	/// Each value is the last rank in its band. A rank matches the first member whose value is not
	/// less than the rank.
	/// </summary>
	ENUM_MastersRewardRankRange_1 = 1,//获得第一排名
	ENUM_MastersRewardRankRange_2 = 2,//获得第二排名
	ENUM_MastersRewardRankRange_3 = 3,//获得第三排名
	/// <summary>
	/// Example: rank 7 is greater than 3 and at most 10, so it falls in 4_10.
	/// </summary>
	ENUM_MastersRewardRankRange_4_10 = 10,//获得第4-10名
	ENUM_MastersRewardRankRange_11_20 = 20,//获得第11-20名
	ENUM_MastersRewardRankRange_21_30 = 30, //获得第21-30名
	ENUM_MastersRewardRankRange_31_50 = 50,//获得第31-50名
	ENUM_MastersRewardRankRange_51_80 = 80,//获得第51-80名
	ENUM_MastersRewardRankRange_81_130 = 130,//获得第81-130名
	ENUM_MastersRewardRankRange_131_200 = 200,//获得第131-200名
	ENUM_MastersRewardRankRange_201_300 = 300,//获得第201-300名
	ENUM_MastersRewardRankRange_301_500 = 500,//获得第301-500名
	ENUM_MastersRewardRankRange_501_1000 = 1000,//获得第501-1000名
	ENUM_MastersRewardRankRange_1001_2000 = 2000,//获得第1001-2000名
	/// <summary>
	/// 5000 is the highest band. Ranks above it match no member.
	/// </summary>
	ENUM_MastersRewardRankRange_2001_5000 = 5000,//获得第2001-5000名
};
