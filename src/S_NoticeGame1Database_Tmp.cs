using ICSharpCode.SharpZipLib.Zip;

using LitJson;


/// <summary>
/// One level of the memory minigame. CharNum_N and TrapChar_N describe round N, for rounds 1 to 5.
/// </summary>
public class S_NoticeGame1Database_Tmp : I_BaseDBF
{
	//------------------------------------------------
	// 記憶遊戲題庫表
	//------------------------------------------------
	public int GUID;
	public string Name;						// 表性名稱
	public int GameLevel;					// 遊戲等級
	public int CharNum_1;					// 第1回合 字碼的數量
	public int CharNum_2;					// 第2回合 字碼的數量			
	public int CharNum_3;					// 第3回合 字碼的數量		
	public int CharNum_4;					// 第4回合 字碼的數量
	public int CharNum_5;					// 第5回合 字碼的數量		
	/// <summary>
	/// These trap entries are kept as raw strings and nothing here parses them.
	/// </summary>
	public string TrapChar_1;				// 第1回合 陷阱抽選列表編號	
	public string TrapChar_2;				// 第2回合 陷阱抽選列表編號
	public string TrapChar_3;				// 第3回合 陷阱抽選列表編號	
	public string TrapChar_4;				// 第4回合 陷阱抽選列表編號
	public string TrapChar_5;				// 第5回合 陷阱抽選列表編號
		
	//------------------------------------------------
	// 功能: 建構式
	// 傳入: 無
	// 傳出: 無
	// 說明: 初始化這個類別
	//------------------------------------------------
	public S_NoticeGame1Database_Tmp ()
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
