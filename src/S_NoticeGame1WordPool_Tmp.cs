using ICSharpCode.SharpZipLib.Zip;

using LitJson;

/// <summary>
/// One entry of the memory minigame word pool, keyed by GUID.
/// </summary>
public class S_NoticeGame1WordPool_Tmp : I_BaseDBF
{
	//------------------------------------------------
	// 記憶遊戲字庫
	//------------------------------------------------
	public int GUID;
	/// <summary>
	/// Kept as the raw string from the table. Nothing here checks it or changes it.
	/// </summary>
	public string Word;						// 字的字碼
	
	//------------------------------------------------
	// 功能: 建構式
	// 傳入: 無
	// 傳出: 無
	// 說明: 初始化這個類別
	//------------------------------------------------
	public S_NoticeGame1WordPool_Tmp ()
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
