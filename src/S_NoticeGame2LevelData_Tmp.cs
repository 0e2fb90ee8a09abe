using ICSharpCode.SharpZipLib.Zip;

using LitJson;

/// <summary>
/// Settings for one level of the music minigame. ParseJson does nothing, so the fields are filled
/// elsewhere.
/// </summary>
public class S_NoticeGame2LevelData_Tmp : I_BaseDBF
{
	//------------------------------------------------
	// 音樂遊戲2關卡資料表
	//------------------------------------------------
	public int GUID;
	public string Name;						// 表性名稱
	/// <summary>
	/// Score thresholds for 1, 2 and 3 stars.
	/// </summary>
	public int MusicGrade_1;				// 評價 1星
	public int MusicGrade_2;				// 評價 2星
	public int MusicGrade_3;				// 評價 3星
	public int MusicLife;					// 生命值
	public int MusicLifeValue;				// 生命值扣除倍率
	/// <summary>
	/// This field is a float in seconds. The comment gives 0.3 s as the window before a note is
	/// judged.
	/// </summary>
	public float MusicComboTime;			// Combo經過時間(進入0.3s前判定音符)
	public int RainbowTime;					// 彩虹音符持續時間(s)
	public int RainbowComboValue;			// 彩虹音符 加乘倍率
	/// <summary>
	/// Notes appear at an interval between the lower and upper bound, so the lower bound should not
	/// be above the upper.
	/// </summary>
	public float MusicShowTimer_Min;		// 出現音符時間間隔下限
	public float MusicShowTimer_Max;		// 出現音符時間間隔上限
	public int MusicShowLimit;				// 畫面最大音符出現數量
	/// <summary>
	/// Note speeds for five lanes, from easiest (01) to hardest (05).
	/// </summary>
	public float MusicRoad01_Speed;			// 音符流速 幼稚
	public float MusicRoad02_Speed;			// 音符流速 中階
	public float MusicRoad03_Speed;			// 音符流速 高階
	public float MusicRoad04_Speed;			// 音符流速 職人
	public float MusicRoad05_Speed;			// 音符流速 誇張	
	public int MusicBallTotal;				// 報名3名身分動態，報名數量𣇉異常，STEP2開唱，判定主持人的音符總數	
	public int MusicBallValue;				// 判定主持人的音符分數分配 普通
	public int MusicBallPerfect;			// 判定主持人的音符分數分配 Perfect
	public int MusicBallCombo;				// 判定主持人的音符分數分配 Combo
	public int MusicBallRainbow;			// 判定主持人的音符分數分配 彩虹
	public int GarbleBallTotal;				// 出現特殊音符情況 1，音符總數
	public int GarbleBallValue;				// 出現特殊音符情況 1，分數分配
	public int HalfBallTotal;				// 出現特殊音符情況 2，音符總數
	public float HalfBallTime;				// 出現特殊音符情況 2，NORMAL分數減半時間
	public int DoubleBallTotal;				// 出現特殊音符情況 3，音符總數
	public float DoubleBallTime;			// 出現特殊音符情況 3，DOUBLE分數加倍時間

	//------------------------------------------------
	// 功能: 建構式
	// 傳入: 無
	// 傳出: 無
	// 說明: 初始化這個類別
	//------------------------------------------------
	public S_NoticeGame2LevelData_Tmp ()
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
