/*
 * One fund-activity row: a purchase window, a purchase-count limit, bulletin art and up to six
 * reward tiers. ParseJson turns the numbered columns Fund_Pay_n, Fund_Reward_n and
 * Fund_Reward_Max_n into FundData entries, and GetGUID returns GUID as the record key.
 */
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

using LitJson;

public class S_ActivityNpg_Tmp : I_BaseDBF 
{
	//------------------------------------------------
	// 			NPG日限時委託活動1
	//------------------------------------------------
	public int GUID;																	// 唯一識別碼
	public int Fund_Start;																// 購買開始日期
	public int Fund_End;																// 購買結束日期
	public string Fund_Info;															// 計算時距格式
	public int Fund_Count;																// 購買次數限制
	public List< FundData > m_FundDatas;												// 獎勵值
	/// <summary>
	/// Six tiers, read with column suffixes 0 to 5.
	/// </summary>
	private int DEF_ACTIVITY_NPG_FUND_ARRAY = 6;										// 最大獎勵數
	public string ActBulletin_Atlas;													// 公告用atlas
	public string ActBulletin_Pic;														// 公告用pic

	//------------------------------------------------
	// 功能: 建構式
	// 傳入: 無
	// 傳出: 無
	// 說明: 初始化基金活動
	//------------------------------------------------
	public S_ActivityNpg_Tmp ()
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
	// 		一個類別，對應到Record裡面的一行。
	//------------------------------------------------
	public void ParseJson(string JsonString, I_BaseDBF Record)
	{
		JsonData jd = JsonMapper.ToObject(JsonString);
		// A null parse result returns early and leaves m_FundDatas null.
		if (jd == null)
		{
			return;
		}
		
		m_FundDatas = new List< FundData >();
		string value;
		string collName;
		
		for(int idx = 0; idx < DEF_ACTIVITY_NPG_FUND_ARRAY; idx ++)
		{
			FundData _data = new FundData();
			
            // _idx equals idx, so the columns start at suffix 0.
            int _idx = idx;
			
			// Fund_Pay
			collName = "Fund_Pay_" + _idx.ToString();
			if (jd.hasKey(collName) == true)
			{
				value = jd[collName.ToString()].ToString();
				// TryParse leaves 0 in any field whose text is not an integer.
				int.TryParse(value, out _data.Fund_Pay);
			}
			
			// Fund_Reward
			collName = "Fund_Reward_" + _idx.ToString();
			if (jd.hasKey(collName) == true)
			{
				int intType = 0;
				value = jd[collName.ToString()].ToString();				
				int.TryParse(value, out _data.Fund_Reward);
			}
			
			// Fund_Reward_Max
			collName = "Fund_Reward_Max_" + _idx.ToString();
			if (jd.hasKey(collName) == true)
			{
				value = jd[collName.ToString()].ToString();
				int.TryParse(value, out _data.Fund_Reward_Max);
			}
			
			// Every tier is added, with no skip for empty slots, so once the loop runs the list
			// holds exactly six entries. A tier with no columns stays all zero.
			m_FundDatas.Add (_data);
		}
		return;
	}
	
	public class FundData
	{
		public int Fund_Pay;
		public int Fund_Reward;
		public int Fund_Reward_Max;
	}
}
