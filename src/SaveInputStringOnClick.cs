/*
 * On click, copies a value from inputObjet into one of the createRole fields on
 * SWDApplication.instance.tempDataSystem, chosen by type. The name comes from a UIInput, the
 * birthday month and day from a DateSelector, and part and color IDs from an Avatar_ClothesInfo.
 * None, RoleBloodType and RoleSkinColor do nothing, and RoleLipColor has no case, so it does
 * nothing either.
 */
using UnityEngine;

public class SaveInputStringOnClick : MonoBehaviour
{
	public enum StringType
	{
		None,
		RoleName,
		RoleBirthday,
		RoleBloodType,
		RoleHairType,
		RoleHairColor,
		RoleEyeType,
		RoleEyeColor,
		RoleLipType,
		RoleLipColor,
		RoleHeadType,
		RoleSkinColor,
	}
		
	public StringType type;
	public GameObject inputObjet;
	
	private void Start()
	{
		// With no target assigned, the components are looked up on this object.
		if (inputObjet == null)
		{
			inputObjet = gameObject;
		}
	}
	
	private void OnClick()
	{
		switch(type)
		{
		case StringType.None:
			break;
			
		case StringType.RoleName:
			UIInput uiInput = inputObjet.GetComponent<UIInput>() ;
			// If the UIInput component is missing, the stored name keeps its earlier value.
			if (uiInput != null)
			{
				SWDApplication.instance.tempDataSystem.createRole_Name = uiInput.value;
			}
			break;
		case StringType.RoleBirthday:
			DateSelector dateSelector = inputObjet.GetComponent<DateSelector>() ;
			if (dateSelector != null)
			{
				SWDApplication.instance.tempDataSystem.createRole_BirthdayM = dateSelector.GetMonth();
				SWDApplication.instance.tempDataSystem.createRole_BirthdayD = dateSelector.GetDay();
			}
			break;
		case StringType.RoleBloodType:
			break;
			
		case StringType.RoleHairType:
			// Unlike the name and birthday cases, these always assign a value, so a missing
			// Avatar_ClothesInfo overwrites the field with 0.
			SWDApplication.instance.tempDataSystem.createRole_HairType = GetClothesID();
			break;
		case StringType.RoleHairColor:
			SWDApplication.instance.tempDataSystem.createRole_HairColor = GetColor();
			break;
		case StringType.RoleEyeType:
			SWDApplication.instance.tempDataSystem.createRole_EyeType = GetClothesID();
			break;
		case StringType.RoleEyeColor:
			SWDApplication.instance.tempDataSystem.createRole_BlushType= GetClothesID();
			break;	
		case StringType.RoleLipType:
			SWDApplication.instance.tempDataSystem.createRole_LipType = GetClothesID();
			break;
						
		case StringType.RoleHeadType:
			SWDApplication.instance.tempDataSystem.createRole_HeadType = GetClothesID();
			break;				
					
		case StringType.RoleSkinColor:
			break;
		}
	}
	
	private int GetClothesID()
	{
		// Returns the clothes item GUID, or 0 when inputObjet has no Avatar_ClothesInfo.
		Avatar_ClothesInfo clothesInfo = inputObjet.GetComponent<Avatar_ClothesInfo>() ;
		if (clothesInfo != null)
		{
			return clothesInfo.GetClothesItemGUID();
		}
		return 0;
	}
	
	private int GetColor()
	{
		// Returns the color GUID, or 0 when inputObjet has no Avatar_ClothesInfo.
		Avatar_ClothesInfo clothesInfo = inputObjet.GetComponent<Avatar_ClothesInfo>() ;
		if (clothesInfo != null)
		{
			return clothesInfo.GetColorGUID();
		}
		
		return 0;
	}
}
