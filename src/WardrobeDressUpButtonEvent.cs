/*
 * Drives a wardrobe button whose behavior depends on buttonType. It toggles the two GameObjects in
 * eventObjects and asks the wardrobe system to redress the avatar. A DetectEnable button only sets
 * the visibility of eventObjects[0] when it is enabled. An AskForWear click first hands pending
 * clothes changes to the wardrobe system; if that starts a request, Update later reads the shared
 * JsonSlot_Clothes.wearClothesSuccess result, finishes the same switch and clears the flag.
 * OpenDressupUI does the reverse toggle.
 */
using UnityEngine;

public class WardrobeDressUpButtonEvent : MonoBehaviour
{
    public enum DressUpButtonType
    {
        AskForWear,
        DetectEnable,
        OpenDressupUI
    }

    public DressUpButtonType buttonType;
    public GameObject[] eventObjects;

    void OnEnable(){

        if(buttonType == DressUpButtonType.DetectEnable){
            // A zero function switch hides the object whatever the role's event flag is; otherwise
            // event flag 609 alone decides visibility.
            if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_16) == 0)
            {
                eventObjects[0].SetActive(false);
                return;
            }
            if (SWDApplication.instance.roleSystem.GetRole_EventFlag(609))
            {
                eventObjects[0].SetActive(true);
            }
            else{
                eventObjects[0].SetActive(false);
            }
        }
    }

    void OnClick()
    {
        switch (buttonType)
        {
            case DressUpButtonType.AskForWear:
                // When DressUpWearButNotStorage returns true, the switch is not done here. Update
                // waits for the request result and does it instead.
                if(!SWDApplication.instance.wardrobeSystem.DressUpWearButNotStorage()){
                    bool hasTopSuit = false;
                    // A top suit counts as present when index 13 is set, or when index 10 is set
                    // together with 11 or with 12. For example, [10]=5, [11]=0 and [12]=7 pass
                    // through the third test.
                    if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[13] != 0){
                        hasTopSuit = true;
                    }else if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[10] != 0 && SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[11] != 0){
                        hasTopSuit = true;
                    }else if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[10] != 0 && SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[12] != 0){
                        hasTopSuit = true;
                    }else{
                        SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence((int)ENUM_SystemSentence.Wardrobe_TopSetCanChange));
                    }
                    // Only this click path resets sWearData to avatarSystem.defaultWearData for
                    // every wear position before switching; the Update path switches without
                    // resetting.
                    if(hasTopSuit){
                        for(int i = 0; i < (int)ENUM_WearPosition.ENUM_WearPosition_Max; i++){
                            int defaultClothesID = SWDApplication.instance.avatarSystem.defaultWearData[i];
                            SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i] = defaultClothesID;
                        }
                        eventObjects[0].SetActive(true);
                        eventObjects[1].SetActive(false);
                        SWDApplication.instance.wardrobeSystem.DelayChangeWears(WearMode.CreateRole, SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage);
                    }
                }
                break;
            case DressUpButtonType.OpenDressupUI:
                eventObjects[0].SetActive(false);
                eventObjects[1].SetActive(true);
                SWDApplication.instance.wardrobeSystem.DelayChangeWears(WearMode.Normal, ENUM_ClothesImage.ENUM_ClothesImage_Outfit);
                break;

        }
    }

    void Update(){
        // Polls every frame. Any AskForWear instance that sees the finished result runs this once,
        // because the flag is set back to None at the end whether or not a top suit was found.
        if(buttonType == DressUpButtonType.AskForWear && JsonSlot_Clothes.wearClothesSuccess == ENUM_WearClothesResult.ENUM_WearClothesResult_FinishWearButNotStorage)
        {
            bool hasTopSuit = false;
            if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[13] != 0){
                hasTopSuit = true;
            }else if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[10] != 0 && SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[11] != 0){
                hasTopSuit = true;
            }else if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[10] != 0 && SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[12] != 0){
                hasTopSuit = true;
            }else{
                SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence((int)ENUM_SystemSentence.Wardrobe_TopSetCanChange));
            }
            if(hasTopSuit){
                eventObjects[0].SetActive(true);
                eventObjects[1].SetActive(false);
                SWDApplication.instance.wardrobeSystem.DelayChangeWears(WearMode.CreateRole, SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage);
            }
            JsonSlot_Clothes.wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_None;
        }
    }
}
