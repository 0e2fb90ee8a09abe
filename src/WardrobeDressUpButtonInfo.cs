/*
 * Represents one storage slot button in the wardrobe's rotating save/load ring. It shows a slot
 * number, a name, a selection mark or a lock, and opens a per-slot save/load panel. The manager
 * fills it through SetupDressUpButton, where slot 0 means a locked or unavailable slot whose click
 * offers a paid unlock instead. Saving records the slot in wardrobeSystem.DressUpSaveOrLoad and
 * then sends or confirms a wear request; Update waits for the shared
 * JsonSlot_Clothes.wearClothesSuccess result before storing the clothes in that slot. Loading
 * overwrites the role's outfit or wear data with the stored IDs and sends a wear request. Panels
 * grow and shrink through PlayTweenScale.
 */
using UnityEngine;
using System.Collections.Generic;

public class WardrobeDressUpButtonInfo : MonoBehaviour
{
    public UILabel slotIndex;
    public UISprite background;
    public UISprite selectedIcon;
    public UISprite lockIcon;

    public GameObject saveOrLoadUI;

    public UILabel suitName;

    /// <summary>
    /// Slot number this button shows. 0 marks the locked or unavailable state, and the manager
    /// compares this value when hiding the other panels.
    /// </summary>
    public int iSlot = 0;

    private DressUpType dressUpType;

    /// <summary>
    /// Screen positions of the last press and release, which OnPress compares to detect a vertical
    /// swipe.
    /// </summary>
    private Vector2 pressPosition;
    private Vector2 releasePosition;

    private Avatar_Controller avatarController;

    void Start()
    {
        // Cached once here; OnClick checks it for null before zooming.
        avatarController = SWDApplication.instance.avatarSystem.PartSelector.avatarGirl.GetComponent<Avatar_Controller>();
    }

    public WardrobeChangeDressUpName changeSuitNameWindows;

    public void SetupDressUpButton(int iIndex, DressUpType dressType)
    {
        iSlot = iIndex;
        dressUpType = dressType;
        RefreshSelectStatus();
    }

    /// <summary>
    /// WearSlot defaults to 0, which never triggers reapplying clothes. RefreshEquipmentStatus
    /// passes the same slot to every button, so only the matching button reapplies.
    /// </summary>
    public void RefreshSelectStatus(int WearSlot = 0)
    {
        if (iSlot == 0)
        {
            lockIcon.enabled = true;
            selectedIcon.enabled = false;
            slotIndex.text = string.Empty;
            suitName.text = string.Empty;
        }
        else
        {
            slotIndex.text = iSlot.ToString();
            // The sprite name is built from the slot number, so slot 3 gives Button_Outfit_Icon3,
            // and an atlas sprite must exist for each slot.
            background.spriteName = "Button_Outfit_Icon" + iSlot.ToString();
            
            if (dressUpType == DressUpType.DressUpOutFit && SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iOutfitSlot == iSlot)
            {
                selectedIcon.enabled = true;
            }
            else if (dressUpType == DressUpType.DressUpWear && SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iWearSlot == iSlot)
            {
                selectedIcon.enabled = true;
            }
            else
            {
                selectedIcon.enabled = false;
            }

            lockIcon.enabled = false;

            S_ClothesStorageSlot ChargeClothes = null;

            if (dressUpType == DressUpType.DressUpOutFit)
            {
                // Storage is looked up by slot number, not by array position. An empty strName
                // falls back to showing the slot number as the name.
                ChargeClothes = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitStorage[iSlot];
            }
            else if (dressUpType == DressUpType.DressUpWear)
            {
                ChargeClothes = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearStorage[iSlot];
            }

            if (ChargeClothes != null)
            {
                if (string.IsNullOrEmpty(ChargeClothes.strName))
                {
                    suitName.text = iSlot.ToString();
                }
                else
                {
                    suitName.text = ChargeClothes.strName;
                }
            }
        }

        if(WearSlot == iSlot && WearSlot != 0){
            WearStorageClothes();
        }
    }

    void OnClick()
    {
        if(avatarController != null){
            // The zoom changes on every click, including clicks that are then ignored below.
            avatarController.ChangeWearZoom(WearMode.WearShoes);
        }

        if (iSlot > 0)
        {
            if (SWDApplication.instance.wardrobeSystem.m_DressUpManager != null)
            {
                // Clicks during a ring rotation are dropped. So are clicks on a closed panel while
                // another button's panel is open.
                if (SWDApplication.instance.wardrobeSystem.m_DressUpManager.rotating)
                {
                    return;
                }
                if (SWDApplication.instance.wardrobeSystem.m_DressUpManager.saveOrLoadOpen && !saveOrLoadUI.activeSelf)
                {
                    return;
                }
                // A closed panel opens after the other panels are shrunk. An open panel shrinks,
                // and its finished tween deactivates it.
                if (!saveOrLoadUI.activeSelf)
                {
                    SWDApplication.instance.wardrobeSystem.m_DressUpManager.HideOtherSaveOrLoadUI(iSlot);
                    saveOrLoadUI.SetActive(true);
                    PlayTweenScale(false);
                }
                else
                {
                    PlayTweenScale(true);
                }
            }
            else
            {
                // Without a manager there is no open-panel check, and a click can only open the
                // panel.
                saveOrLoadUI.SetActive(true);
                PlayTweenScale(false);
            }

        }
        else if (dressUpType == DressUpType.DressUpOutFit)
        {
            // The unlock price depends on how many slots were unlocked before. Without a reset
            // rule, no window appears.
            int iPrice = 0;
            S_ResetRule_Tmp ChargeTmp = GameDataDB.ResetRuleDB.GetData((int)ENUM_ChargeResetType.ENUM_ChargeResetType_OutfitStorage);
            if (ChargeTmp != null)
            {
                iPrice = ChargeTmp.GetResetPrice(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iOutfitStorageUnlock);
                SWDApplication.instance.ShowCheckWindow(CheckWindowType.UnlockOutfitStorage, iPrice);
            }
        }
        else if (dressUpType == DressUpType.DressUpWear)
        {
            int iPrice = 0;
            S_ResetRule_Tmp ChargeTmp = GameDataDB.ResetRuleDB.GetData((int)ENUM_ChargeResetType.ENUM_ChargeResetType_WearStorage);
            if (ChargeTmp != null)
            {
                iPrice = ChargeTmp.GetResetPrice(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iWearStorageUnlock);
                SWDApplication.instance.ShowCheckWindow(CheckWindowType.UnlockWearStorage, iPrice);
            }
        }
    }

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            pressPosition = UICamera.lastTouchPosition;
        }
        else
        {
            releasePosition = UICamera.lastTouchPosition;
            // Unity screen y grows upward, so a release more than 70 units below the press is a
            // downward swipe, which rotates the ring.
            if (releasePosition.y - pressPosition.y > 70f)
            {
            }
            else if (releasePosition.y - pressPosition.y < -70f)
            {
                SWDApplication.instance.wardrobeSystem.DressUpRotateUI(true);
            }
        }
    }

    void Update()
    {
        if (iSlot == 0)
            return;

        // Only the button whose slot SaveDressUpData recorded handles the result. Clearing both
        // the flag and DressUpSaveOrLoad makes this block run once.
        if(JsonSlot_Clothes.wearClothesSuccess == ENUM_WearClothesResult.ENUM_WearClothesResult_OutfitOrWear &&  SWDApplication.instance.wardrobeSystem.DressUpSaveOrLoad == iSlot){
            if (dressUpType == DressUpType.DressUpOutFit)
            {
                JsonSlot_Clothes.ClothesStorage(ENUM_ClothesImage.ENUM_ClothesImage_Outfit,iSlot); //穿搭紀錄
            }
            else if(dressUpType == DressUpType.DressUpWear)
            {
                JsonSlot_Clothes.ClothesStorage(ENUM_ClothesImage.ENUM_ClothesImage_Wear,iSlot); //穿搭紀錄
                // For wear slots, the default wear data is refreshed after the clothes are stored.
                SWDApplication.instance.avatarSystem.SetDefaultWearData();
            }
            JsonSlot_Clothes.wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_None;
            SWDApplication.instance.wardrobeSystem.DressUpSaveOrLoad = 0;
        }
    }

    public void LoadDressUpData()
    {
        
        int[] newClothesDBFIDs = new int[20];
        List<int> ClothesDBFIDsList = new List<int>();
        List<int> MemoryClothesDBFIDsList = new List<int>();
        

        if (dressUpType == DressUpType.DressUpOutFit)
        {
            // The role's current data is replaced by a new list of the stored IDs, so its length
            // follows the stored array. The WaitingLoad flag is set before the request is sent.
            newClothesDBFIDs = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitStorage[iSlot].sClothesDBFID;
                for(int i = 0; i< newClothesDBFIDs.Length ;i++){
                    int memoryClothes = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[i];
                    MemoryClothesDBFIDsList.Add(memoryClothes);
                    int newClothesDBFID = newClothesDBFIDs[i];
                    ClothesDBFIDsList.Add(newClothesDBFID);
                }
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData = ClothesDBFIDsList;
            JsonSlot_Clothes.wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_WaitingLoad;
            JsonSlot_Clothes.Wear(ENUM_ClothesImage.ENUM_ClothesImage_Outfit, ENUM_RequestWearType.ENUM_RequestWearType_Home, iSlot);
        }
        else if (dressUpType == DressUpType.DressUpWear)
        {
            newClothesDBFIDs = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearStorage[iSlot].sClothesDBFID;
            for(int i = 0; i< newClothesDBFIDs.Length ;i++){
                int memoryClothes = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i];
                MemoryClothesDBFIDsList.Add(memoryClothes);
                int newClothesDBFID = newClothesDBFIDs[i];
                ClothesDBFIDsList.Add(newClothesDBFID);
            }
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData = ClothesDBFIDsList;
            JsonSlot_Clothes.wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_WaitingLoad;
            JsonSlot_Clothes.Wear(ENUM_ClothesImage.ENUM_ClothesImage_Wear, ENUM_RequestWearType.ENUM_RequestWearType_Home, iSlot);
            
        }

        PlayTweenScale(true);
    }

    public void WearStorageClothes(){
        List<int> nowWear = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData;
        for (int i = 0; i < nowWear.Count; i++)
        {
            // Nonzero entries are clothes IDs to apply, and zero entries remove that type's
            // texture. Index 13 is kept while 10 or 11 is set, and index 12 is kept while 11 is
            // set; for example, [13]=0 with [10]=4 leaves part 13 untouched.
            if (nowWear[i] != 0)
                SWDApplication.instance.avatarSystem.SetAvatarPartTexture(nowWear[i], false);
            else
            {
                if (i == 13 && (nowWear[10] != 0 || nowWear[11] != 0))
                    continue;
                if (i == 12 && nowWear[11] != 0)
                    continue;
                SWDApplication.instance.avatarSystem.PartSelector.RemovePartTextureWithClothesType(i);
            }
        }
        
        SWDApplication.instance.wardrobeSystem.UpdateWearStatus();
    }

    public void SaveDressUpData()
    {
        // This slot number is what Update later matches before it stores the clothes.
        SWDApplication.instance.wardrobeSystem.DressUpSaveOrLoad = iSlot;
        

        if (dressUpType == DressUpType.DressUpOutFit)
        {
            // Outfits wait for confirmation in a check window, while wear slots send the wear
            // request at once.
            SWDApplication.instance.ShowCheckWindow(CheckWindowType.SaveOutfitStorage, iSlot);
        }
        else if (dressUpType == DressUpType.DressUpWear)
        {
            JsonSlot_Clothes.Wear(ENUM_ClothesImage.ENUM_ClothesImage_Wear, ENUM_RequestWearType.ENUM_RequestWearType_Home, iSlot);
        }

        PlayTweenScale(true);
    }

    public void PlayTweenScale(bool isReverse)
    {
        // Inactive panels are left alone, so HideOtherSaveOrLoadUI can call this on every button.
        if (!saveOrLoadUI.activeSelf)
            return;

        TweenScale tweenScale = saveOrLoadUI.GetComponent<TweenScale>();
        if (tweenScale == null)
            tweenScale = saveOrLoadUI.AddComponent<TweenScale>();

        tweenScale.from = new Vector3(0f, 0f, 0f);
        tweenScale.to = new Vector3(1f, 1f, 1f);
        // The hide callback is removed first so a grow tween never deactivates the panel. Only the
        // shrink path adds it back.
        tweenScale.RemoveOnFinished(new EventDelegate(DisableSaveOrLoadUI));

        if(isReverse)
        {
            // Reversal swaps from and to but still plays forward, so ResetToBeginning always
            // starts at the from value.
            tweenScale.from = new Vector3(1f, 1f, 1f);
            tweenScale.to = new Vector3(0f, 0f, 0f);
            tweenScale.AddOnFinished(DisableSaveOrLoadUI);
        }
 
        tweenScale.duration = 0.3f;
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
    }

    void DisableSaveOrLoadUI(){
        saveOrLoadUI.SetActive(false);
        if (SWDApplication.instance.wardrobeSystem.m_DressUpManager != null)
        {
            // Clearing the flag lets another button's panel open.
            SWDApplication.instance.wardrobeSystem.m_DressUpManager.saveOrLoadOpen = false;
        }
    }

    public void SaveSuitName()
    {
        // Stays None when dressUpType is neither type. The label is passed so the window can
        // update the shown name.
        ENUM_ClothesImage dressUpType2 = ENUM_ClothesImage.ENUM_CLothesImage_None;

        switch (dressUpType)
        {
            case DressUpType.DressUpWear:
                dressUpType2 = ENUM_ClothesImage.ENUM_ClothesImage_Wear;
                break;
            case DressUpType.DressUpOutFit:
                dressUpType2 = ENUM_ClothesImage.ENUM_ClothesImage_Outfit;
                break;
        }
        changeSuitNameWindows.OpenChangeNameWindow(dressUpType2, iSlot, suitName);
    }
}
