/*
 * Sends the new character built from values that role creation stored in tempDataSystem. OnClick
 * checks the name first, whereas the static CreateRole skips that check. CreateRole packs
 * birthday, five appearance parts, hair colour and name into a CustomInfo for the login request.
 */
using UnityEngine;

public class Login_CreateRole : MonoBehaviour {
	

	void OnClick()
	{
		//Avatar Name
		string charName = SWDApplication.instance.tempDataSystem.createRole_Name;
		// An illegal name stops here and no request is sent.
		if(!S_Tools.CheckRoleNameLegality(charName))
			return;	

		CreateRole();
	}

	public static void CreateRole()
	{
		CustomInfo tmpInfo = new CustomInfo();

		//Birthday
		tmpInfo.iBirthdayM =  SWDApplication.instance.tempDataSystem.createRole_BirthdayM;
		tmpInfo.iBirthdayD =  SWDApplication.instance.tempDataSystem.createRole_BirthdayD;
		
		//Clothes
		tmpInfo.sClothesDBFID[0] = SWDApplication.instance.tempDataSystem.createRole_HairType;
		// Slots 0 to 4 follow the same order as sSalonData in Login_SelectDefaultIdle: hair, eyes,
		// lips, blush, head. Slots 5 and 6 are always sent as 0.
		tmpInfo.sClothesDBFID[1] = SWDApplication.instance.tempDataSystem.createRole_EyeType;
		tmpInfo.sClothesDBFID[2] = SWDApplication.instance.tempDataSystem.createRole_LipType;
		tmpInfo.sClothesDBFID[3] = SWDApplication.instance.tempDataSystem.createRole_BlushType;
		tmpInfo.sClothesDBFID[4] = SWDApplication.instance.tempDataSystem.createRole_HeadType;
		tmpInfo.sClothesDBFID[5] = 0;
		tmpInfo.sClothesDBFID[6] = 0;
		
		//Hair Color
		tmpInfo.iHairColor = SWDApplication.instance.tempDataSystem.createRole_HairColor;

        //Avatar Name
        tmpInfo.strRoleName = SWDApplication.instance.tempDataSystem.createRole_Name;
		
		JsonSlot_ClientLogin.CreateRole(tmpInfo);
		
		SWDApplication.UniDebug("[CreateRole] RoleName : " + SWDApplication.instance.tempDataSystem.createRole_Name);
	}
}
