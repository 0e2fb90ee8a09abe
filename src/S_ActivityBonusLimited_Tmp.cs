using ICSharpCode.SharpZipLib.Zip;

using LitJson;

/// <summary>
/// One bonus wheel event row, active between Begin_Date and End_Date.
/// </summary>
public class S_ActivityBonusLimited_Tmp : I_BaseDBF
{
	//------------------------------------------------
	// 行程獎勵圓盤設定
	//------------------------------------------------
	public int GUID;								// 唯一識別碼
	public string Name;								// 活動名稱
	public int Begin_Date;							// 開始時間
	public int End_Date;							// 結束時間
    /// <summary>
    /// Notice, Wage, Train, Exp, Views and Money are bonus ratios stored as ints. The unit they are
    /// scaled by is not set here.
    /// </summary>
    public int Notice;                              //行程獎勵-通告加成比例
    public int Wage;                                //行程獎勵-薪資加成比例
    public int Train;                               //行程獎勵-能力加成比例
    /// <summary>
    /// Up to four recommended abilities, picked using AttributeProbability.
    /// </summary>
    public ENUM_AbilityType AbilityType1;                  //指定能力推薦的能力1
    public ENUM_AbilityType AbilityType2;                  //指定能力推薦的能力2
    public ENUM_AbilityType AbilityType3;                  //指定能力推薦的能力3
    public ENUM_AbilityType AbilityType4;                  //指定能力推薦的能力4
    public int AttributeProbability;                //行程獎勵-指定能力機率
    public int Exp;                                 //行程獎勵-EXP經驗值加成比例
    public int Views;                               //行程獎勵-人氣值加成比例
    public int Money;                               //行程獎勵-$金錢加成比例
    public int NoticeRewardProbability;             //通告獎勵-機率加成比例

	//------------------------------------------------
	// 功能: 建構式
	// 傳入: 無
	// 傳出: 無
	// 說明: 初始化這個類別
	//------------------------------------------------
	public S_ActivityBonusLimited_Tmp ()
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
