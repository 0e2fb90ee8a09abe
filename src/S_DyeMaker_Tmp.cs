using ICSharpCode.SharpZipLib.Zip;

using LitJson;

/// <summary>
/// Dye maker recipe row. ParseJson does nothing, so every field, including the four cost pairs, is
/// filled elsewhere.
/// </summary>
public class S_DyeMaker_Tmp : I_BaseDBF
{
	//------------------------------------------------
	// 染色機管理表
	//------------------------------------------------
	public int GUID;								// 唯一識別碼
	public string Name;								// 染色機描述
	public int RecipeStart;							// PRC活動開始時間
	public int RecipeEnd;							// PRC活動結束時間
	public int RecipeShowEvent;						// 染色系統更換圖示執行的事件
	public int RecipeHideEvent;						// 染色系統更換圖示執行的事件
	public int ProductItemGUID;						// 染色劑的ItemGUID
    /// <summary>
    /// A random value is drawn between MinValue and MaxValue, so MinValue should not be above
    /// MaxValue.
    /// </summary>
    public int MinValue;                        // 染色劑改變時的隨機數值範圍
    public int MaxValue;                        // 染色劑改變時的隨機數值範圍

    public int SubItemGUID;                     // 扣除的ITEM GUID
    public int SubItemCount;                    // 扣除的數量

	/// <summary>
	/// CostItemGUID_N goes with CostItemCount_N, for N from 0 to 3.
	/// </summary>
	public int CostItemGUID_0;						// 消耗道具
	public int CostItemCount_0;						// 消耗道具的數量
	public int CostItemGUID_1;						// 消耗道具
	public int CostItemCount_1;						// 消耗道具的數量
	public int CostItemGUID_2;						// 消耗道具
	public int CostItemCount_2;						// 消耗道具的數量
	public int CostItemGUID_3;						// 消耗道具
	public int CostItemCount_3;						// 消耗道具的數量

	//------------------------------------------------
	// 功能: 建構式
	// 傳入: 無
	// 傳出: 無
	// 說明: 初始化這個類別
	//------------------------------------------------
	public S_DyeMaker_Tmp ()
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
	}
}
