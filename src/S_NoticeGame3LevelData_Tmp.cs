using ICSharpCode.SharpZipLib.Zip;

using LitJson;

/// <summary>
/// Settings for one level of the pose minigame. ParseJson does nothing.
/// </summary>
public class S_NoticeGame3LevelData_Tmp : I_BaseDBF
{
	//------------------------------------------------
	// 招表內容資料
	//------------------------------------------------
	public int GUID;
	public int ClothesID_1;				// 主題服裝1
	public int ClothesID_2;				// 主題服裝2
	public int ClothesID_3;				// 主題服裝3
	public int ClothesID_4;				// 主題服裝4
	public int ClothesID_5;				// 主題服裝5
	public int ClothesID_6;				// 主題服裝6
	public int ClothesID_7;				// 主題服裝7
	public int ClothesID_8;				// 主題服裝8
	public int ClothesID_9;				// 主題服裝9
	public int ClothesID_10;			// 主題服裝10
	public int DeportmentGrade_1;		// 評價 1星
	public int DeportmentGrade_2;		// 評價 2星
	public int DeportmentGrade_3;		// 評價 3星
	public int Tip;						// 抽到的題組
	public int TipScore;				// 每選一題的分數
	public int AllTopic;				// 抽題範圍
	public float PlaySpeed;				// 題目秒數
	public int RedBox_Probability;		// 開啟紅包機率
	/// <summary>
	/// Shuffled and PoseButtonShuffled are stored as ints used as flags, not as bools.
	/// </summary>
	public int Shuffled;				// 出題是否打亂
	public int PoseButtonShuffled;		// 打亂選項
	/// <summary>
	/// Each judgement pairs a score with a time window, as PerfectScore/PerfectSec and
	/// GoodScore/GoodSec. BadScore has no window.
	/// </summary>
	public int PerfectScore;			// 完美判定
	public float PerfectSec;			// 完美秒數
	public int GoodScore;				// Good判定
	public float GoodSec;				// Good秒數
	public int BadScore;				// Bad判定
	public int ComboFloor;				// Combo基礎分數
	/// <summary>
	/// The combo value starts at ComboValue and grows by ComboValueAdd per answer, capped at
	/// ComboValueLimit.
	/// </summary>
	public float ComboValue;			// Combo值
	public float ComboValueAdd;			// 每選一題的Combo增值
	public float ComboValueLimit;		// Combo值的上限

	//------------------------------------------------
	// 功能: 建構式
	// 傳入: 無
	// 傳出: 無
	// 說明: 初始化這個類別
	//------------------------------------------------
	public S_NoticeGame3LevelData_Tmp ()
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
