using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;

using LitJson;

/// <summary>
/// One prize row of the item lottery. Rows with the same Group make up one draw pool.
/// </summary>
public class S_ItemLotteryData_Tmp : I_BaseDBF
{
	//------------------------------------------------
	// 招表內容資料
	//------------------------------------------------
	public int GUID;
	public int Group;														//抽獎分組
	/// <summary>
	/// FirstAward and BroadCast are ints used as flags.
	/// </summary>
	public int FirstAward;													//是否為保證獎
	public int BroadCast;													//是否真人中獎播報
	public ENUM_DrawingBoxDataAwardType AwardType;							//獎勵類型
	public int AwardGUID;													//獎勵GUID
	public int AwardCount;													//獎勵數量
	/// <summary>
	/// The alternate prize and its count are stored next to the main prize.
	/// </summary>
	public int AlternatesGUID;												//候補獎GUID
	public int AlternatesCount;												//候補獎數量

	//------------------------------------------------
	// 功能: 建構式
	// 傳入: 無
	// 傳出: 無
	// 說明: 初始化這個類別
	//------------------------------------------------
	public S_ItemLotteryData_Tmp ()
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
