/*
 * Plain data holders for a custom character. CustomInfo collects appearance and profile choices,
 * and S_SimpleClothesData wraps one clothes DBF ID, treating zero or less as empty.
 */
using UnityEngine;
using LitJson;

public class CustomInfo
{
	//-------------------------------------
	// 自訂外型參數
	//-------------------------------------
    public int[] sClothesDBFID;                                 // 服裝編號
	public int iHairColor;										// 髮色
	public int iBirthdayM;										// 生日(月)
	public int iBirthdayD;										// 生日(日)
	public ENUM_BloodType emBloodType;							// 血型
	public string strRoleName;									// 玩家輸入的姓名
    public int iAccountPassword;                                // 帳號密碼
    public int iSerialGroup;                                    // 短防
    public CustomInfo()
	{
        // Seven clothes slots, each 0 until set.
        sClothesDBFID = new int[7];
	}
}

public class S_SimpleClothesData
{
	public int iDBFID;											// 服裝編號

	public S_SimpleClothesData()
	{
		Init();
	}

	public void Init()
	{
		iDBFID = 0;
	}

	private bool IsEmpty()
	{
		if( iDBFID <= 0 )
			return true;

		return false;
	}
}
