/*
 * Shows the ability stats of the item the player currently wears in one clothing category,
 * refreshing each time the component is enabled. OnEnable maps clothesType to a wear slot, or to a
 * fallback chain of slots, and looks up the item. It then clears abilityInfo or fills it in shop
 * or normal mode.
 */
using UnityEngine;

public class Avatar_ShowSelectClothesAbility : MonoBehaviour {
	
	public enum ClothesType
	{
		None = 0,
		UpperBody = 1,
		Body = 2,
		Shoes = 3,
		Accessory = 4,
		Jewwlry = 5,
		Suit = 6
	}
	
	public ClothesType clothesType;
	
	public Avatar_ClothesAbilityInfo abilityInfo;
	
	public bool atShop = false;
	
	/// <summary>
	/// Kept between enables. For None the switch assigns nothing, so the previous ID (0 on the
	/// first enable) is looked up again.
	/// </summary>
	int clothesID;
	S_Clothes_Tmp clothesTmp;
	
	
	void Start ()
	{
	
	}

	void OnEnable()
	{
		SetClothesAbilityInfo();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
	}
	
	void SetClothesAbilityInfo()
	{
		switch(clothesType)
		{
			case ClothesType.None:
				break;
			case ClothesType.Suit:
				clothesID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_13];
				break;
			case ClothesType.UpperBody:
				clothesID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_10];
				break;
			case ClothesType.Body:
				clothesID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_11];
				break;
			case ClothesType.Shoes:
				clothesID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_14];
				break;
			case ClothesType.Accessory:
				// Slots 4, 15, 16, 17 and 18 are tried in order, and the first non-zero GUID wins;
				// Jewwlry does the same with slots 1 and 2.
				clothesID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_4];
                if (clothesID == 0)
                {
                    clothesID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_15];
                }
                if (clothesID == 0)
                {
                    clothesID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_16];
                }
                if (clothesID == 0)
                {
                    clothesID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_17];
                }
                if (clothesID == 0)
                {
                    clothesID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_18];
                }
				break;	
			case ClothesType.Jewwlry:
				clothesID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_1];
                if (clothesID == 0)
                {
                    clothesID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_2];
                }
				break;		
		}
		
		// An empty slot (0) or an unknown GUID yields no record, and the panel is cleared.
		clothesTmp = GameDataDB.ClothesDB.GetData(clothesID);
		if( clothesTmp==null )
		{
			abilityInfo.ResetClothesAbilityInfo();
			return;
		}

		SWDApplication.UniWarningDebug("SetClothesAbiltyInfo");		
		if( atShop==true )
		{
			abilityInfo.SetAbilityInformationShopMode(clothesID);
		}
		else
		{
			abilityInfo.SetAbilityInformation(clothesID);
		}
	}
}
