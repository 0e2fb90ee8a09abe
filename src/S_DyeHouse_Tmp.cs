/*
 * One dye-machine row: event times, a currency cost, the result clothes, the requested dye GUID
 * and up to six material slots. ParseJson fills allMaterial from CostItemGUID_n and
 * CostItemCount_n for n from 0 to 5, and GetGUID returns GUID.
 */
using ICSharpCode.SharpZipLib.Zip;

using LitJson;

public class S_DyeHouse_Tmp : I_BaseDBF
{
	//------------------------------------------------
	// 染色機管理表
	//------------------------------------------------
	private const int MAX_COUNT = 6;

	public int GUID;								// 唯一識別碼
	public string Name;								// 染色機描述
	public int RecipeStart;							// PRC活動開始時間
	public int RecipeEnd;							// PRC活動結束時間
	public int RecipeShowEvent;						// 染色系統更換圖示執行的事件
	public int RecipeHideEvent;						// 染色系統更換圖示執行的事件
	public int CostCurrencyType;					// 消耗金錢類別
	public int CostCurrencyValue;					// 消耗金錢數量

	public int ClothesGUID;							// 成品的ClothesDBFID
	public int RequestGUID;							// 指定色染色劑的GUID

	/// <summary>
	/// Slots stay in column order, including unused ones. Because MaterialContent is a struct, an
	/// unused slot reads as GUID 0 with count 0.
	/// </summary>
	public MaterialContent[] allMaterial;			// 合成材料

	// 材料
	public struct MaterialContent
	{
		public int			CostItemGUID;	
		public int			CostItemCount;
	}
	
	//------------------------------------------------
	// 功能: 建構式
	// 傳入: 無
	// 傳出: 無
	// 說明: 初始化這個類別
	//------------------------------------------------
	public S_DyeHouse_Tmp ()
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
		if( string.IsNullOrEmpty( JsonString ) )
		{
			// Null or empty input still allocates the array, so allMaterial is set after this
			// early return as well.
			allMaterial = new MaterialContent[MAX_COUNT];
			return;
		}
		JsonData jd = JsonMapper.ToObject (JsonString);

		// -------------------------------------------------
		// 合成材料資料
		// -------------------------------------------------

		allMaterial = new MaterialContent[MAX_COUNT];
		string value;
		string collName;
		for( int idx = 0; idx < MAX_COUNT; ++idx )
		{
			// 合成材料1
			collName = "CostItemGUID_" + idx.ToString();
			if( jd.hasKey( collName ) == true )
			{
				value = jd[collName.ToString()].ToString();
				// allMaterial[idx].CostItemGUID can be passed as out because array elements of a
				// struct type are variables, so the parsed value is written straight into the
				// slot.
				int.TryParse(value, out allMaterial[idx].CostItemGUID );
			}
			
			// 合成材料1數量
			collName = "CostItemCount_" + idx.ToString();
			if( jd.hasKey( collName ) == true )
			{
				value = jd[collName.ToString()].ToString();
				int.TryParse(value, out allMaterial[idx].CostItemCount );
			}
		}
	}
}
