/*
 * One limited-store schedule row: a name, a note, a sale window and a list of store slots.
 * ParseJson reads Type_n, StoreID_n, Heap_n, CostDiamond_n and MaxCount_n for n from 0 to
 * GameDefine.DEF_LIMIT_STORE_ARRAY minus one (0 to 7 at the current value of 8) into LimtedStore
 * entries. GetGUID returns GUID.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

using LitJson;

public class S_LimtedStore_Tmp : I_BaseDBF
{
	//------------------------------------------------
	// 商品時程表
	//------------------------------------------------
	public int GUID;
    public string Name;						//商品時程表名稱
    public string Note;						//備註說明
    public int Begin_Date;					//商品開始販賣時間
    public int End_Date;						//商品結束販賣時間
	/// <summary>
	/// Null until ParseJson runs, and still null if the JSON parses to null. Otherwise it holds
	/// exactly DEF_LIMIT_STORE_ARRAY entries, one per slot, including slots with no columns.
	/// </summary>
	public List< LimtedStore > m_LimtedStores;
	
	//------------------------------------------------
	// 功能: 建構式
	// 傳入: 無
	// 傳出: 無
	// 說明: 初始化這個類別
	//------------------------------------------------
	public S_LimtedStore_Tmp ()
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
	//		一個類別，對應到Record裡面的一行。
	//------------------------------------------------
	public void ParseJson(string JsonString, I_BaseDBF Record)
	{
		JsonData jd = JsonMapper.ToObject(JsonString);
		if( jd == null )
		{
			return;
		}
		
		//-------------------------------------------------
		// 商品
		//-------------------------------------------------
		m_LimtedStores = new List< LimtedStore >();
		
		string value;
		string collName;
		// The slot count comes from GameDefine, so changing DEF_LIMIT_STORE_ARRAY changes both
		// which columns are read and how many entries the list gets.
		for (int idx = 0; idx < GameDefine.DEF_LIMIT_STORE_ARRAY; ++idx)
		{
			LimtedStore _data = new LimtedStore();

			int _idx = idx;
			
			// 商品類型
			collName = "Type_" + _idx.ToString();
			if( jd.hasKey( collName ) == true )
			{
				int intType = 0;
				value = jd[collName.ToString()].ToString();
				int.TryParse(value, out intType);
                // The cast runs even when TryParse fails. In that case intType is 0, so Type
                // becomes ENUM_GoodsType value 0.
                _data.Type = (ENUM_GoodsType)intType;
			}
			
			// 商品GUID
			collName = "StoreID_" + _idx.ToString();
			if( jd.hasKey( collName ) == true )
			{
				int intType = 0;
				value = jd[collName.ToString()].ToString();
				int.TryParse(value, out _data.StoreID);
			}

			// 一包的數量
			collName = "Heap_" + _idx.ToString();
			if (jd.hasKey(collName) == true)
			{
				value = jd[collName.ToString()].ToString();
				int.TryParse(value, out _data.Heap);
			}
			
			// 花費鑽石數量
			collName = "CostDiamond_" + _idx.ToString();
			if (jd.hasKey(collName) == true)
			{
				value = jd[collName.ToString()].ToString();
				int.TryParse(value, out _data.CostDiamond);
			}

			// 最大數量
			collName = "MaxCount_" + _idx.ToString();
			if( jd.hasKey( collName ) == true )
			{
				value = jd[collName.ToString()].ToString();
				int.TryParse(value, out _data.MaxCount);
			}
			
			m_LimtedStores.Add( _data );
		}
	}
	
	/************************************************** 
	 *  
	 * 子類別
	 * 
	 *************************************************/
	public class LimtedStore
	{
		public ENUM_GoodsType Type;
        public int StoreID;
        public int Heap;
		public int CostDiamond;
		public int MaxCount;
	}
}
