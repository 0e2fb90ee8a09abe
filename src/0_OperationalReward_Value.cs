/*
 * Table row types that each turn one JSON record into typed fields. S_BuyToWin_Tmp and
 * S_StarAgencyReward_Tmp flatten numbered reward columns into lists of small reward objects, and
 * they drop any slot whose GUID parses to zero. S_StarAgencyCompete_Tmp only exposes its fields.
 * All three implement I_BaseDBF: GetGUID returns the GUID field as the record key, and ParseJson
 * runs once when the record is first read. The reward lists exist only after that call.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class S_BuyToWin_Tmp : I_BaseDBF
{
	//------------------------------------------------
	// 開啟限時獎勵活動
	//------------------------------------------------
	public int GUID;																//唯一ID
	public int BuyToWin_Limit;														//限購次數
    public int BuyToWin_Start;                                                      //開始時間
    public int BuyToWin_End;                                                        //結束時間
    public int BuyToWin_Price;                                                      //消費金額
	/// <summary>
	/// ParseJson fills this list, so it is null before that call. It holds only the slots with a
	/// non-zero GUID, in column order. Its Count can be below VALUE_MAX_COUNT, and list indexes
	/// need not match the column suffixes.
	/// </summary>
	public List<ValuePackData> m_ValuPacks;											//獎勵內容	
	/// <summary>
	/// Number of reward slots ParseJson tries, with column suffixes 0 to 4 (ValuePacks_Guid_0 to
	/// ValuePacks_Guid_4). Slots whose columns are absent are skipped without error.
	/// </summary>
	private int VALUE_MAX_COUNT = 5;												//獎勵陣列最大值

	//------------------------------------------------
	// 功能: 建構式
	// 傳入: 無
	// 傳出: 無
	// 說明: 初始化這個類別
	//------------------------------------------------
	public S_BuyToWin_Tmp ()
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
		// JsonMapper.ToObject parses the whole row once; the loop below then reads optional keys
		// from the result.
		JsonData jd = JsonMapper.ToObject(JsonString);

		//-------------------------------------------------
		// 獎勵資料
		//-------------------------------------------------
		m_ValuPacks = new List<ValuePackData>();

		string value;
		string collName;
		// Slots are numbered from 0 here. Example: a row with ValuePacks_Guid_2 = 501 and no GUIDs
		// for 0, 1, 3 or 4 gives a list of one entry whose ValuePackGUID is 501.
		for (int idx = 0; idx < VALUE_MAX_COUNT; ++idx)
		{
			ValuePackData _data = new ValuePackData();

			// 獎勵GUID
			collName = "ValuePacks_Guid_" + idx.ToString();
			if( jd.hasKey( collName ) == true )
			{
				value = jd[collName.ToString()].ToString();
				// If the text is not an integer, TryParse writes 0, and the slot is then dropped
				// by the GUID check below.
				int.TryParse( value, out _data.ValuePackGUID );
			}

			// 獎勵類型
			collName = "ValuePacks_Type_" + idx.ToString();
			if( jd.hasKey( collName ) == true )
			{
				int intType = 0;
				value = jd[collName.ToString()].ToString();
				// The type is assigned only when the parse succeeds, so a bad or absent value
				// leaves the enum at 0 cast to ENUM_GoodsType.
				if( int.TryParse( value, out intType ) == true )
				{
					_data.ValuePackType = (ENUM_GoodsType)intType;
				}
			}

			// 獎勵數量
			collName = "ValuePacks_Value_" + idx.ToString();
			if( jd.hasKey( collName ) == true )
			{
				value = jd[collName.ToString()].ToString();
				int.TryParse( value, out _data.ValuePackCount );
			}

			// 沒有獎勵資料, 不加入陣列中
			if( _data.ValuePackGUID == 0 )
				continue;

			m_ValuPacks.Add( _data );
		}
	}

	/************************************************** 
	 *  
	 * 子類別
	 * 
	 *************************************************/
	public class ValuePackData
	{
		public ENUM_GoodsType ValuePackType;
		public int ValuePackGUID;
		public int ValuePackCount;
	}
}

public class S_StarAgencyReward_Tmp : I_BaseDBF
{
	//------------------------------------------------
	// 開啟限時獎勵活動
	//------------------------------------------------
	public int GUID;																//唯一ID
    public int Rank_Lowest;															//練習生排名獎勵區間
    public int Rank_Highest;                                                        //練習生排名獎勵區間
    public List<RewardData> m_RewardDatas;											//獎勵內容	
    /// <summary>
    /// Four slots, but _idx adds one to the loop index, so the column suffixes run from 1 to 4.
    /// </summary>
    private int VALUE_MAX_COUNT = 4;												//獎勵陣列最大值

	//------------------------------------------------
	// 功能: 建構式
	// 傳入: 無
	// 傳出: 無
	// 說明: 初始化這個類別
	//------------------------------------------------
	public S_StarAgencyReward_Tmp ()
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
		// Returning here skips the list creation below, so a null parse result leaves
		// m_RewardDatas null rather than empty.
		if( jd == null )
		{
			return;
		}
		
		//-------------------------------------------------
		// 獎勵資料
		//-------------------------------------------------
		m_RewardDatas = new List<RewardData>();
		
		string value;
		string collName;
		for (int idx = 0; idx < VALUE_MAX_COUNT; ++idx)
		{
			RewardData _data = new RewardData();

			// Columns are numbered from 1: idx 0 reads AwardGUID_1 and idx 3 reads AwardGUID_4.
			int _idx = idx + 1;
			
			// 獎勵GUID
			collName = "AwardGUID_" + _idx.ToString();
			if( jd.hasKey( collName ) == true )
			{
				value = jd[collName.ToString()].ToString();
				int.TryParse( value, out _data.AwardGUID );
			}
			
			// 獎勵類型
			collName = "AwardType_" + _idx.ToString();
			if( jd.hasKey( collName ) == true )
			{
				int intType = 0;
				value = jd[collName.ToString()].ToString();
				if( int.TryParse( value, out intType ) == true )
				{
					_data.AwardType = (ENUM_GoodsType)intType;
				}
			}
			
			// 獎勵數量
			collName = "AwardCount_" + _idx.ToString();
			if( jd.hasKey( collName ) == true )
			{
				value = jd[collName.ToString()].ToString();
				int.TryParse( value, out _data.AwardCount );
			}
			
			// 沒有獎勵資料, 不加入陣列中
			if( _data.AwardGUID == 0 )
				continue;
			
			m_RewardDatas.Add( _data );
		}
	}
	
	/************************************************** 
	 *  
	 * 子類別
	 * 
	 *************************************************/
	public class RewardData
	{
		public ENUM_GoodsType AwardType;
		public int AwardGUID;
		public int AwardCount;
	}
}

/// <summary>
/// ParseJson is empty, so this row type builds nothing from the JSON. Its fields are plain public
/// values, and GetGUID returns GUID.
/// </summary>
public class S_StarAgencyCompete_Tmp : I_BaseDBF
{
    public int GUID;                                                        //唯一ID
    public int SentenceID;                                                  //任務ID
    public int QuestType;                                                   //任務分類
    public int Count;                                                       //需求數量
    public int StarAgencyViews;                                             //加人氣
    public int Contribution;                                                //加貢獻

    //------------------------------------------------
    // 功能: 建構式
    // 傳入: 無
    // 傳出: 無
    // 說明: 初始化這個類別
    //------------------------------------------------
    public S_StarAgencyCompete_Tmp()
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
    }
}
