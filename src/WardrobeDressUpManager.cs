/*
 * Lays out and rotates a ring of storage slot buttons for either outfits or wear sets, mapping a
 * rotating window of slot numbers onto the buttons array. RefreshUI reads the storage size and
 * usable count from role data, decides how many slots to cycle through, and calls
 * SetupDressUpSlotUI. RotateDressUpUI tweens each button to its neighbour's position. UnlockRotate
 * then reassigns slots and advances rotateCount, and the rotating flag blocks new rotations and
 * clicks meanwhile. The manager also tracks whether a save/load panel is open, and can copy the
 * worn clothes back into outfit or default wear data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WardrobeDressUpManager : MonoBehaviour {

    public GameObject mainUI;
    public WardrobeDressUpButtonInfo[] buttons;


    private DressUpType dressUpType;
    private int maxSlot;
    private int rotateCount = 0;
    private bool rotateClockwise;
    private int canUseSlots;
    /// <summary>
    /// Number of slots cycled in the ring: the usable slots, plus one extra locked slot when
    /// storage has more entries. For example, 5 stored and 2 usable give 3.
    /// </summary>
    private int slotUIShow;

    private List<TweenPosition> tPosList = new List<TweenPosition>();

    /// <summary>
    /// Number of buttons filled per layout pass.
    /// </summary>
    private int maxSlotSet = 4;

    public bool rotating { get; private set; }
    public bool saveOrLoadOpen { get; set; }

    void OnEnable()
    {
        
    }

    public void InitialButtons(DressUpType dressType)
    {
   
        dressUpType = dressType;

        RefreshUI();

    }

    public void RefreshUI()
    {
        if (dressUpType == DressUpType.DressUpOutFit)
        {
            maxSlot = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitStorage.Count;
            canUseSlots = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iOutfitStorageUse;
        }
        else if (dressUpType == DressUpType.DressUpWear)
        {
            maxSlot = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearStorage.Count;
            canUseSlots = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iWearStorageUse;
        }

        slotUIShow = canUseSlots;
        if (maxSlot > canUseSlots)
        {
            slotUIShow = canUseSlots + 1;
        }

        SetupDressUpSlotUI();
    }

    public void SetupDressUpSlotUI()
    {
        int nArrayIndex = 0;

        for (int i = 1; i <= maxSlotSet; i++)
        {
            // slotUIShow must be above zero here. With slotUIShow 3 and rotateCount 0, the four
            // passes give slots 1, 2, 3, 1; with rotateCount 1 they give 2, 3, 1, 2.
            int j = rotateCount % slotUIShow;
            int iSlot = (j + (i - 1)) % slotUIShow + 1;

            // A slot counts only if it is stored, within the usable count and nonzero. The extra
            // slot beyond canUseSlots is therefore handed over as 0 and shows the lock.
            bool slotExist = false;
            if (dressUpType == DressUpType.DressUpOutFit)
            {
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitStorage.ContainsKey(iSlot)
                    && SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitStorage[iSlot].iSlot <= canUseSlots
                    && SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitStorage[iSlot].iSlot != 0)
                {
                    slotExist = true;
                }
            }
            else if (dressUpType == DressUpType.DressUpWear)
            {
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearStorage.ContainsKey(iSlot)
                    && SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearStorage[iSlot].iSlot <= canUseSlots
                    && SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearStorage[iSlot].iSlot != 0)
                {
                    slotExist = true;
                }
            }

            // Buttons are taken from a rotating start; for example, rotateCount 0 with 5 buttons
            // fills buttons 0 to 3.
            nArrayIndex = (rotateCount + (i - 1)) % buttons.Length;

            if (nArrayIndex < buttons.Length)
            {
                if (slotExist)
                {
                    buttons[nArrayIndex].SetupDressUpButton(iSlot, dressUpType);
                }
                else
                {
                    buttons[nArrayIndex].SetupDressUpButton(0, dressUpType);
                }
            }
        }

        // The button after the last one filled is always given slot 1, which is button 4 in that
        // example.
        nArrayIndex = (nArrayIndex + 1) % buttons.Length;
        buttons[nArrayIndex].SetupDressUpButton(1, dressUpType);
    }

    public void RefreshEquipmentStatus(int iSlot)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].RefreshSelectStatus(iSlot);   
        }
    }

    public void RotateDressUpUI(bool clockwise)
    {
        // Fewer than three shown slots do not rotate, and a rotation already running blocks
        // another.
        if (slotUIShow < 3)
        {
            return;
        }

        if (rotating)
        {
            return;
        }

        tPosList.Clear();
        for (int i = 0; i < buttons.Length; i++)
        {
            int j = 1;
            if (clockwise)
                j = -1;

            TweenPosition tp = buttons[i].gameObject.GetComponent<TweenPosition>();
            if(tp == null)
                tp = buttons[i].gameObject.AddComponent<TweenPosition>();

            // Clockwise moves each button to the previous index's position and counter-clockwise
            // to the next, wrapping at both ends of the array.
            int iTarget = i + j;

            if (iTarget < 0)
            {
                iTarget = buttons.Length - 1;
            }
            else if (iTarget >= buttons.Length)
            {
                iTarget = 0;
            }

            // Targets are read from the current positions before any tween plays, because all the
            // tweens are started together afterwards.
            tp.from = buttons[i].gameObject.transform.localPosition;
            tp.to = buttons[iTarget].gameObject.transform.localPosition;

            tp.duration = 0.4f;
            tp.ResetToBeginning();
            tPosList.Add(tp);
        }

        rotating = true;
        rotateClockwise = clockwise;
        StartCoroutine(UnlockRotate());
    }

    IEnumerator UnlockRotate()
    {
        for (int i = 0; i < tPosList.Count; i++)
        {
            tPosList[i].PlayForward();
        }
        
        // The slots are reassigned with the old rotateCount before it is increased;
        // counter-clockwise, it is first taken back two, so it ends one lower.
        if (!rotateClockwise)
        {
            // Adding a multiple of both slotUIShow and buttons.Length keeps rotateCount
            // non-negative without changing either modulo result. For example, 0 minus 2 with 3
            // slots and 5 buttons becomes 13.
            rotateCount -= 2;
            if (rotateCount < 0)
                rotateCount += slotUIShow * buttons.Length;
        }
        SetupDressUpSlotUI();
        rotateCount++;
        // The wait outlasts the 0.4 second tweens, so rotating stays set briefly after the buttons
        // arrive.
        yield return new WaitForSeconds(0.6f);
        rotating = false;
    }

    public void HideOtherSaveOrLoadUI(int iSlot)
    {
        // Set before the other panels shrink; DisableSaveOrLoadUI clears it again when a shrink
        // finishes.
        saveOrLoadOpen = true;
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i].iSlot != iSlot)
            {
                buttons[i].PlayTweenScale(true);
            }
        }
    }

    /// <summary>
    /// Returns whether a wear request was sent, which is false when the current wear data already
    /// matches the reference. Textures are reapplied either way.
    /// </summary>
    public bool WearButNotStorage(){
        bool wearClothes = false;

        int[] memoryDressData = new int[20];
        List<int> memoryDressDataList = new List<int>();
        bool needToChange = false;

        if (dressUpType == DressUpType.DressUpOutFit)
        {
            // Outfit mode compares the current wear data against the outfit data index by index,
            // so the outfit data must be at least as long. Wear mode compares against the avatar's
            // default wear data instead.
            memoryDressData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData.ToArray();
            for(int i = 0; i < memoryDressData.Length;i++){
                if(memoryDressData[i] != SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[i]){
                    needToChange = true;
                }
                int data = memoryDressData[i];
                memoryDressDataList.Add(data);
            }

            if(needToChange){
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData = memoryDressDataList;
                JsonSlot_Clothes.wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_WearButNotStorage;
                wearClothes =  JsonSlot_Clothes.Wear(ENUM_ClothesImage.ENUM_ClothesImage_Outfit, ENUM_RequestWearType.ENUM_RequestWearType_Home, 0);
            }
        }
        else if (dressUpType == DressUpType.DressUpWear)
        {
            memoryDressData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData.ToArray();
            for(int i = 0; i < memoryDressData.Length;i++){
                if(memoryDressData[i] != SWDApplication.instance.avatarSystem.defaultWearData[i]){
                    needToChange = true;
                }
                int data = memoryDressData[i];
                memoryDressDataList.Add(data);
            }

            if(needToChange){
                SWDApplication.instance.avatarSystem.defaultWearData = memoryDressDataList;
                JsonSlot_Clothes.wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_WearButNotStorage;
                wearClothes = JsonSlot_Clothes.Wear(ENUM_ClothesImage.ENUM_ClothesImage_Outfit, ENUM_RequestWearType.ENUM_RequestWearType_Home,0);
            }
        }


        // Every empty slot is cleared in one full pass before any item is applied in the second
        // pass.
        for(int i = 0; i < memoryDressData.Length; i++){
            if (memoryDressData[i] == 0){ //先脫再穿
                SWDApplication.instance.avatarSystem.RemoveAvatarPartTextureWithClothesType(i);
            }
        }

        for(int i = 0; i < memoryDressData.Length; i++){
            if (memoryDressData[i] != 0){
                SWDApplication.instance.avatarSystem.SetAvatarPartTexture(memoryDressData[i], false);
            }
        }
        SWDApplication.instance.wardrobeSystem.UpdateWearStatus();
        return wearClothes;
    }
}
