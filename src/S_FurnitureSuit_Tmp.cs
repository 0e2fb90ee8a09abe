using ICSharpCode.SharpZipLib.Zip;

using LitJson;

/// <summary>
/// One furniture set row. Each GUID field names the piece needed for that room slot, and RewardGUID
/// is the reward once the set is complete.
/// </summary>
public class S_FurnitureSuit_Tmp : I_BaseDBF
{
	//------------------------------------------------
	// 家給組合表
	//------------------------------------------------
	public int GUID;
	public string Name;						// 表性名稱
	public string PicAtlas;
	public string PicSprite;
	public int Flag;
	public int RewardGUID;					// 達成後對主角提升某個能力
	/// <summary>
	/// AbilityTypeN goes with AbilityValueN. The four pairs are read by position.
	/// </summary>
	public int AbilityType1;
	public int AbilityType2;
	public int AbilityType3;
	public int AbilityType4;
	public int AbilityValue1;
	public int AbilityValue2;
	public int AbilityValue3;
	public int AbilityValue4;
	public int FloorGUID;					// 地板
	public int WallGUID;					// 牆壁
	public int MuralGUID;					// 壁畫
	public int CarpetGUID;					// 地毯
	public int BesideTableGUID;				// 床頭櫃
	public int WardrobeGUID;				// 衣櫃
	public int BedGUID;						// 床
	public int DresserGUID;					// 梳妝台
	public int ChairGUID;					// 椅子
		
	//------------------------------------------------
	// 功能: 建構式
	// 傳入: 無
	// 傳出: 無
	// 說明: 初始化這個類別
	//------------------------------------------------
	public S_FurnitureSuit_Tmp ()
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
