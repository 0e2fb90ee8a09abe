/*
 * One operational reward activity row, with its reward columns turned into a list. ParseJson reads
 * iItemIDn, RewardTypen and iCountn for n from 1 to 4 and keeps only the slots whose item GUID
 * parses to non-zero. GetOperationalRewardTmp walks every row of GameDataDB.OperationalRewardDB
 * and returns those whose type and group both match, so it needs that table to be loaded.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using LitJson;

public class S_OperationalReward_Tmp : I_BaseDBF
{
	//------------------------------------------------
	// 開啟限時獎勵活動
	//------------------------------------------------
	public int GUID;																//唯一ID
	public string Name;																//活動名稱
	public string Note;																//活動描述
	public string BulletinAtlas;													//公告圖 圖集
	public string BulletinPic;														//公告圖 檔名
	public string ADAtlas;															//宣傳圖 圖集
	public string ADSprite;															//宣傳圖 檔名
    public ENUM_OperationalRewardType emType;                                       //活動類型
	public int Group;																//活動歸類
	public int Flag;																//活動狀態
	public int StartTime;															//活動開始時間
	public int EndTime;																//活動結束時間
	public string Nevin;															//武道館座位
	public String TimeNote;															//獎勵時程描述
	public int Cost;																//購買價格
	/// <summary>
	/// Null until ParseJson runs. It then holds only the slots with a non-zero RewardGUID, so it
	/// can have fewer than REWARD_MAX_COUNT entries.
	/// </summary>
	public List<OperationalRewardData> m_AllReward;									//獎勵內容	
	/// <summary>
	/// Four slots. _idx shifts them to column suffixes 1 to 4.
	/// </summary>
	private int REWARD_MAX_COUNT = 4;												//獎勵陣列最大值

	//------------------------------------------------
	// 功能: 建構式
	// 傳入: 無
	// 傳出: 無
	// 說明: 初始化這個類別
    //------------------------------------------------
	public S_OperationalReward_Tmp ()
	{
	}

    //------------------------------------------------
    // 功能: 取得這個資料的GUID
    // 傳入: none
    // 傳出: int GUID
    // 說明: GUID是唯一識別資料用的。
    //------------------------------------------------
    public int GetGUID()
    {
        return GUID;
    }

    //------------------------------------------------
    // 功能: 解析這個類別所用的資料
    // 傳入: 未解析的Json字串
    // 傳出: Record v
    // 說明: 當資料第一次讀取時，會自動被call一次。 
    //      一個類別，對應到Record裡面的一行。
    //------------------------------------------------
	public void ParseJson(string JsonString, I_BaseDBF Record)
	{
		JsonData jd = JsonMapper.ToObject(JsonString);

		//-------------------------------------------------
		// 獎勵資料
		//-------------------------------------------------
		m_AllReward = new List<OperationalRewardData>();

		string value;
		string collName;
		for (int idx = 0; idx < REWARD_MAX_COUNT; ++idx)
		{
			OperationalRewardData _data = new OperationalRewardData();

			// The key names have no separator before the number: slot 1 reads iItemID1,
			// RewardType1 and iCount1.
			int _idx = idx + 1;

			// 獎勵GUID
			collName = "iItemID" + _idx.ToString();
			if( jd.hasKey( collName ) == true )
			{
				value = jd[collName.ToString()].ToString();
				int.TryParse( value, out _data.RewardGUID );
			}

			// 獎勵類型
			collName = "RewardType" + _idx.ToString();
			if( jd.hasKey( collName ) == true )
			{
				int intType = 0;
				value = jd[collName.ToString()].ToString();
				if( int.TryParse( value, out intType ) == true )
				{
					_data.RewardType = (ENUM_GoodsType)intType;
				}
			}

			// 獎勵數量
			collName = "iCount" + _idx.ToString();
			if( jd.hasKey( collName ) == true )
			{
				value = jd[collName.ToString()].ToString();
				int.TryParse( value, out _data.RewardCount );
			}

			// 沒有獎勵資料, 不加入陣列中
			if( _data.RewardGUID == 0 )
				continue;

			m_AllReward.Add( _data );
		}
	}

	public static List< S_OperationalReward_Tmp > GetOperationalRewardTmp( ENUM_OperationalRewardType type, int iGroup )
	{
		// After ResetByOrder, the loop calls GetDataByOrder exactly GetDataSize times, once for
		// each row.
		GameDataDB.OperationalRewardDB.ResetByOrder();

		int iMaxCount = GameDataDB.OperationalRewardDB.GetDataSize();
		
		List< S_OperationalReward_Tmp > sData = new List< S_OperationalReward_Tmp > ();
		for( int i = 0; i < iMaxCount; ++i )
		{
			S_OperationalReward_Tmp _data = GameDataDB.OperationalRewardDB.GetDataByOrder();
			// Type and group must both match. Example: when iGroup is 2, a row of the right type
			// but with Group 3 is skipped. An empty table or a search with no match returns an
			// empty list, not null.
			if( _data.emType != type || _data.Group != iGroup )
				continue;

			sData.Add( _data );
		}

		return sData;
	}

	/************************************************** 
	 *  
	 * 子類別
	 * 
	 *************************************************/
	public class OperationalRewardData
	{
		public ENUM_GoodsType RewardType;
		public int RewardGUID;
		public int RewardCount;
	}
}
