using ICSharpCode.SharpZipLib.Zip;

using LitJson;

/// <summary>
/// Mail message row. ParseJson only replaces null text with empty strings.
/// </summary>
public class S_RewardMessage_Tmp : I_BaseDBF
{
	//------------------------------------------------
	// 招表內容資料
	//------------------------------------------------
	public int GUID;
	public string Content;									// 信件內容
	public string UrlButtonName;							// URL按鈕名稱
	public string URL;										// WEB 執行的URL


	//------------------------------------------------
	// 功能: 建構式
	// 傳入: 無
	// 傳出: 無
	// 說明: 初始化這個類別
	//------------------------------------------------
	public S_RewardMessage_Tmp ()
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
		// This runs after the fields are set, so display code never meets null. A missing URL
		// becomes an empty string, not null.
		if(Content == null)
			Content = string.Empty;
			
		if(UrlButtonName == null)
			UrlButtonName = string.Empty;
		
		if(URL == null)
			URL = string.Empty;
	}
}
