/*
 * Runs the suit screen: it creates a SuitUIManager from a prefab on open, forwards input to it,
 * and destroys it on exit. m_Operaing works as a busy lock. Each input handler returns while it is
 * set and sets it before starting UI work, and only OnFinishedOpera clears it. It starts true and
 * ResetValue sets it true again, so no input is taken until OnFinishedOpera runs. m_IsView marks
 * an expanded view: group changes, card drags, new expansions and exit are refused while it is
 * set, and reward and wear clicks only work while it is set. A suit chosen with OnClickWear is
 * only put on the avatar when ExitSystem runs, and collection checks compare a suit's non-zero
 * clothes GUIDs with the clothes the player owns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SuitSystem
{
    /// <summary>
    /// Slot names passed through GetPosioioningInfor to the UI manager; five values from
    /// OutsideLeft to OutsideRight.
    /// </summary>
    public enum EPositioning
    {
        OutsideLeft,
        List,
        Focus,
        Right,
        OutsideRight,

    }

    private SuitUIManager m_UIManager;
    private SuitEntranceButton m_Entrance;

    /// <summary>
    /// Max means no group yet, so the first OnChangeGroup to any real group is not rejected as a
    /// repeat.
    /// </summary>
    private ENUM_SuitGroup m_CurrGroup;
    private bool m_IsView;
    /// <summary>
    /// Busy lock; starts true and is only cleared by OnFinishedOpera.
    /// </summary>
    private bool m_Operaing = true;
    /// <summary>
    /// Suit picked to wear, applied and sent in ExitSystem; null means the current outfit is kept.
    /// </summary>
    private S_Suit_Tmp m_WearSuitTmp;

    private int m_CreateTotalCount;

    public SuitSystem()
    {
        ResetValue();
    }

    public void SetEntrance(SuitEntranceButton entrance)
    {
        m_Entrance = entrance;
    }

    /// <summary>
    /// 開啟系統
    /// </summary>
    public void OpenSystem()
    {
        // The manager is created lazily, and a later open reuses the existing instance instead of
        // loading the prefab again.
        if (null == m_UIManager)
        {
            GameObject obj = ResourceManager.Instance.GetGameObjectPrefab("SuitUIManager");
            if (null == obj)
            {
                SWDApplication.UniErrorDebug("ERROR:找不到套裝系統介面管理預製物!");
                ExitSystem();
                return;
            }

            GameObject newObj = Object.Instantiate(obj) as GameObject;
            m_UIManager = newObj.GetComponent<SuitUIManager>();
            if (null == m_UIManager)
            {
                SWDApplication.UniErrorDebug("ERROR:套裝系統介面管理預製物未設置SuitUIManager腳本實例!");
                // The instance without the script is destroyed before exiting so it is not left in
                // the scene.
                Object.Destroy(newObj);
                ExitSystem();
                return;
            }
        }

        if (null != m_UIManager)
        {
            // Ready runs on every open, whether the manager was just created or reused.
            m_UIManager.Ready();
        }
    }

    public void OnOpenWardrobeSuccess()
    {
        if (null != m_Entrance)
        {
            m_Entrance.OnOpenWardrobeSuccess();
        }
    }

    /// <summary>
    /// 離開系統
    /// </summary>
    public void ExitSystem()
    {
        // Exit is refused while a view is expanded or an operation is running; setting the lock
        // then makes repeated exit calls return early during the fade-out.
        if (true == m_IsView){ return; }
        if (true == m_Operaing){ return; }
        m_Operaing = true;

        if (null != m_WearSuitTmp)
        {
            // The pending suit is first applied to the local avatar and wear data piece by piece,
            // then a Wear request is sent.
            WearClothes(m_WearSuitTmp);
            JsonSlot_Clothes.Wear(ENUM_ClothesImage.ENUM_ClothesImage_Wear, ENUM_RequestWearType.ENUM_RequestWearType_Home, 0);
        }

        if (null != m_UIManager)
        {
            // Teardown runs in OnUIFadeOutFinished, passed as the close callback; with no manager
            // it runs at once with a null argument.
            m_UIManager.CloseUI(OnUIFadeOutFinished);
        }
        else
        {
            OnUIFadeOutFinished(null);
        }
    }

    /// <summary>
    /// Teardown order: destroy the UI object, schedule the entrance button, reset avatar info and
    /// state, show the avatar again, then release unused memory.
    /// </summary>
    private void OnUIFadeOutFinished(object obj)
    {
        if (null != m_UIManager)
        {
            GameObject.Destroy(m_UIManager.gameObject);
        }

        if (null != m_Entrance)
        {
            // SuitSystem is not a MonoBehaviour, so the coroutine is started on
            // SWDApplication.instance.
            SWDApplication.instance.StartCoroutine(OpenMainButton());
            m_Entrance.ResetAvatarInfor();
        }

        // ResetValue leaves m_IsView unchanged; it is already false here because ExitSystem only
        // proceeds when it is false.
        ResetValue();

        SWDApplication.instance.avatarSystem.SetAvatarActive(true);

        SWDApplication.ReleaseUnusedMemory();
    }

    private IEnumerator OpenMainButton()
    {
        // Waits 0.2 seconds before calling DisableGOSwitch(true) on the entrance.
        yield return new WaitForSeconds(0.2f);
        m_Entrance.DisableGOSwitch(true);
    }

    public Suit_SuitManager suitManagerInstance
    {
        get
        {
            if (null != m_UIManager)
            {
                return m_UIManager.suitManagerInstance;
            }
            return null;
        }
    }

    /// <summary>
    /// Forwards to the UI manager without a check, so it needs OpenSystem to have created the
    /// manager first.
    /// </summary>
    public Suit_SuitManager GetPicture(S_Suit_Tmp suitTmp, Transform parent)
    {
        return m_UIManager.GetPicture(suitTmp, parent);
    }

    public Texture2D colorPicture
    {
        get
        {
            if (null != m_UIManager)
            {
                return m_UIManager.finalTex;
            }
            return null;
        }
    }

    /// <summary>
    /// Logs an error and returns a default-constructed SuitAvatarInformation when there is no
    /// manager.
    /// </summary>
    public SuitAvatarInformation GetPosioioningInfor(EPositioning posing)
    {
        if (null != m_UIManager)
        {
            return m_UIManager.GetPosioioningInfor(posing);
        }
        
        SWDApplication.UniErrorDebug("ERROR:腳本管理實例空值!");
        return new SuitAvatarInformation();
    }

    /// <summary>
    /// On success the lock stays set until OnFinishedOpera; the repeat-group and no-manager
    /// branches clear it themselves because no UI work starts.
    /// </summary>
    public void OnChangeGroup(ENUM_SuitGroup group, bool changeName = true)
    {
        if (true == m_IsView) { return; }
        if (true == m_Operaing){ return; }
        m_Operaing = true;

        if (group == m_CurrGroup)
        {
            SWDApplication.UniWarningDebug("Warning:目前已經在" + group + " 群組無法再切換!");
            m_Operaing = false;
            return;
        }
        // m_CurrGroup is updated before the manager check, so even the no-manager branch records
        // the new group.
        m_CurrGroup = group;

        if (null == m_UIManager)
        {
            SWDApplication.UniErrorDebug("ERROR:腳本管理實例空值!");
            m_Operaing = false;
            return;
        }
        
        m_UIManager.ChangeGroup(group, changeName);
    }

    /// <summary>
    /// Leaves m_IsView and m_UIManager untouched; the lock is set to true, not cleared.
    /// </summary>
    private void ResetValue()
    {
        m_CurrGroup = ENUM_SuitGroup.ENUM_SuitGroup_Max;
        m_WearSuitTmp = null;
        m_Operaing = true;
    }

    /// <summary>
    /// isLeft is passed unchanged to MoveCard; the lock stays set until the move reports finished.
    /// </summary>
    public void OnDragCard(bool isLeft)
    {
        if (true == m_IsView) { return; }
        if (true == m_Operaing){ return; }
        m_Operaing = true;

        if (null != m_UIManager)
        {
            m_UIManager.MoveCard(isLeft);
        }
    }

    public void OnFinishedOpera()
    {
        m_Operaing = false;
    }

    public void OnSetSuitName(string name)
    {
        if (null != m_UIManager)
        {
            m_UIManager.SetSuitName(name);
        }
    }

    /// <summary>
    /// Both flags are set before the UI call; the matching close method only runs while m_IsView is
    /// set.
    /// </summary>
    public void OnExpand_Infor(Suit_SuitManager suit)
    {
        if (true == m_IsView) { return; }
        if (true == m_Operaing){ return; }
        m_Operaing = true;
        m_IsView = true;

        if (null != m_UIManager)
        {
            m_UIManager.Expand_Infor(suit);
        }
    }

    /// <summary>
    /// Clears m_IsView at once but keeps the lock set until the close animation reports finished.
    /// </summary>
    public void OnCloseExpansion_Infor()
    {
        if (false == m_IsView) { return; }
        if (true == m_Operaing){ return; }
        m_Operaing = true;
        m_IsView = false;

        if (null != m_UIManager)
        {
            m_UIManager.CloseExpansion_Infor();
        }
    }

    /// <summary>
    /// Same gating as OnExpand_Infor, but opens the total view.
    /// </summary>
    public void OnExpand_Total()
    {
        if (true == m_IsView) { return; }
        if (true == m_Operaing){ return; }
        m_Operaing = true;
        m_IsView = true;

        if (null != m_UIManager)
        {
            m_UIManager.Expand_Total();
        }
    }

    /// <summary>
    /// Same gating as OnCloseExpansion_Infor, for the total view.
    /// </summary>
    public void OnCloseExpansion_Total()
    {
        if (false == m_IsView) { return; }
        if (true == m_Operaing){ return; }
        m_Operaing = true;
        m_IsView = false;

        if (null != m_UIManager)
        {
            m_UIManager.CloseExpansion_Total();
        }
    }

    /// <summary>
    /// Works only in an expanded view when not busy, and does not set the lock. CheckCollected
    /// returns true for a suit whose reward flag is already set, so such a suit also reaches the
    /// SuitReward request.
    /// </summary>
    public void OnClickGetReward(S_Suit_Tmp suitTmp)
    {
        if (false == m_IsView) { return; }
        if (true == m_Operaing){ return; }
        if (null == suitTmp) { return; }

        if (false == CheckCollected(suitTmp))
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Suit_NotYetCollected);
            return;
        }

        JsonSlot_Clothes.SuitReward(suitTmp.GUID);
    }

    /// <summary>
    /// The suit is kept only if every piece's level is within the role level; a failure clears any
    /// earlier choice, so ExitSystem keeps the current outfit.
    /// </summary>
    public void OnClickWear(S_Suit_Tmp suitTmp)
    {
        if (false == m_IsView) { return; }
        if (true == m_Operaing){ return; }

        if (false == CheckWearLevel(suitTmp))
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Suit_LevelLimit); 
            m_WearSuitTmp = null;
            return;
        }

        m_WearSuitTmp = suitTmp;
    }

    public void OnGetRewardSuccess()
    {
        if (null != m_UIManager)
        {
            m_UIManager.GetRewardSuccess();
        }
    }

    /// <summary>
    /// Rebuilds the avatar from saved data: it removes all worn parts, resets defaults, reapplies
    /// each GUID in sWearData and sSalonData, then sets the hair colour.
    /// </summary>
    private void ResetRoleWear(bool wearPartical = false)
    {
        SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();

        SWDApplication.instance.avatarSystem.ResetDefaultWearData(ENUM_ClothesImage.ENUM_CLothesImage_None);

        List<int> pList = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData;

        for (int ptr = 0; ptr < pList.Count; ptr++)
        {
            SWDApplication.instance.avatarSystem.SetAvatarPartTexture(pList[ptr], wearPartical);
        }

        List<int> psList = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;
        for (int ptr = 0; ptr < psList.Count; ptr++)
        {
            SWDApplication.instance.avatarSystem.SetAvatarPartTexture(psList[ptr], wearPartical);
        }

        SWDApplication.instance.avatarSystem.PartSelector.SetHairColor(
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor
            );
    }

    /// <summary>
    /// A zero GUID is an empty slot and is skipped; any non-zero GUID missing from ClothesDB or
    /// above the role level fails the whole suit.
    /// </summary>
    private bool CheckWearLevel(S_Suit_Tmp suitTmp)
    {
        if (null == suitTmp) { return false; }

        if (0 != suitTmp.ClothesGUID_0 && false == CheckWearLevel(suitTmp.ClothesGUID_0)) { return false; }
        if (0 != suitTmp.ClothesGUID_1 && false == CheckWearLevel(suitTmp.ClothesGUID_1)) { return false; }
        if (0 != suitTmp.ClothesGUID_2 && false == CheckWearLevel(suitTmp.ClothesGUID_2)) { return false; }

        if (0 != suitTmp.ClothesGUID_3 && false == CheckWearLevel(suitTmp.ClothesGUID_3)) { return false; }
        if (0 != suitTmp.ClothesGUID_4 && false == CheckWearLevel(suitTmp.ClothesGUID_4)) { return false; }
        if (0 != suitTmp.ClothesGUID_5 && false == CheckWearLevel(suitTmp.ClothesGUID_5)) { return false; }
        if (0 != suitTmp.ClothesGUID_6 && false == CheckWearLevel(suitTmp.ClothesGUID_6)) { return false; }
        if (0 != suitTmp.ClothesGUID_7 && false == CheckWearLevel(suitTmp.ClothesGUID_7)) { return false; }
        if (0 != suitTmp.ClothesGUID_8 && false == CheckWearLevel(suitTmp.ClothesGUID_8)) { return false; }
        if (0 != suitTmp.ClothesGUID_9 && false == CheckWearLevel(suitTmp.ClothesGUID_9)) { return false; }
        return true;
    }

    /// <summary>
    /// For example, ClothesLv 20 against role level 15 returns false, while 15 against 15 returns
    /// true.
    /// </summary>
    private bool CheckWearLevel(int clothesGUID)
    {
        S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(clothesGUID);
        if (null == clothesTmp)
        {
            return false;
        }

        if (clothesTmp.ClothesLv > SWDApplication.instance.roleSystem.GetRole_Level())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Pieces are worn in slot order 0 to 9, so a later piece can clear wear slots an earlier piece
    /// filled.
    /// </summary>
    private void WearClothes(S_Suit_Tmp suitTmp)
    {
        if (null == suitTmp) { return; }

        if (0 != suitTmp.ClothesGUID_0) { WearClothes(suitTmp.ClothesGUID_0); }
        if (0 != suitTmp.ClothesGUID_1) { WearClothes(suitTmp.ClothesGUID_1); }
        if (0 != suitTmp.ClothesGUID_2) { WearClothes(suitTmp.ClothesGUID_2); }

        if (0 != suitTmp.ClothesGUID_3) { WearClothes(suitTmp.ClothesGUID_3); }
        if (0 != suitTmp.ClothesGUID_4) { WearClothes(suitTmp.ClothesGUID_4); }
        if (0 != suitTmp.ClothesGUID_5) { WearClothes(suitTmp.ClothesGUID_5); }
        if (0 != suitTmp.ClothesGUID_6) { WearClothes(suitTmp.ClothesGUID_6); }
        if (0 != suitTmp.ClothesGUID_7) { WearClothes(suitTmp.ClothesGUID_7); }
        if (0 != suitTmp.ClothesGUID_8) { WearClothes(suitTmp.ClothesGUID_8); }
        if (0 != suitTmp.ClothesGUID_9) { WearClothes(suitTmp.ClothesGUID_9); }
    }

    /// <summary>
    /// Unknown GUIDs are skipped silently; a piece above the role level shows a confirm window for
    /// that piece alone, and the other pieces are still worn.
    /// </summary>
    private void WearClothes(int clothesGUID)
    {
        S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(clothesGUID);
        if (null == clothesTmp)
        {
            return;
        }

        if (clothesTmp.ClothesLv > SWDApplication.instance.roleSystem.GetRole_Level())
        {
            SWDApplication.UniDebug(clothesTmp.ClothesLv + ":" + SWDApplication.instance.roleSystem.GetRole_Level());
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.ClothesLevelLimit);
            return;
        }
        // Position 13 is read first, because what is worn there decides how positions 10 to 12 are
        // handled.
        int headPos = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_13];
        S_Clothes_Tmp headClothesTmp = GameDataDB.ClothesDB.GetData(headPos);
        if (null != headClothesTmp)
        {
            // With something worn at 13, wearing a 10, 11 or 12 piece removes the 13 texture and
            // zeroes slots 10 to 13. For example, an 11 piece then ends with only slot 11 set.
            if (clothesTmp.GetPosition() == (int)ENUM_WearPosition.ENUM_WearPosition_11 ||
                clothesTmp.GetPosition() == (int)ENUM_WearPosition.ENUM_WearPosition_10 ||
                clothesTmp.GetPosition() == (int)ENUM_WearPosition.ENUM_WearPosition_12)
            {
                SWDApplication.instance.avatarSystem.RemoveAvatarPartTexture(headPos);
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_10] = 0;
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_11] = 0;
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_12] = 0;
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_13] = 0;
            }

            SWDApplication.instance.avatarSystem.SetAvatarPartTexture(clothesGUID, true);
            // The wear slot index is the piece's own GetPosition value.
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[clothesTmp.GetPosition()] = clothesGUID;

            SWDApplication.UniDebug("Wear ShopItem : " + clothesGUID);
        }
        else
        {
            SWDApplication.instance.avatarSystem.SetAvatarPartTexture(clothesGUID, true);
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[clothesTmp.GetPosition()] = clothesGUID;

            // With nothing valid at 13, a 13 piece zeroes slots 10 to 12, and pieces at 11 and 12
            // zero each other's slot.
            if (clothesTmp.GetPosition() == (int)ENUM_WearPosition.ENUM_WearPosition_13)
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_10] = 0;
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_11] = 0;
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_12] = 0;
            }

            if (clothesTmp.GetPosition() == (int)ENUM_WearPosition.ENUM_WearPosition_11)
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_12] = 0;
            }

            if (clothesTmp.GetPosition() == (int)ENUM_WearPosition.ENUM_WearPosition_12)
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_WearPosition.ENUM_WearPosition_11] = 0;
            }

            SWDApplication.UniDebug("Wear ShopItem : " + clothesGUID);
        }
    }

    public void MaskSwitch(bool sw)
    {
        if (null != m_UIManager)
        {
            m_UIManager.MaskSwitch(sw);
        }
    }

    /// <summary>
    /// Returns true at once when the suit's reward flag is set; otherwise every non-zero GUID must
    /// be a key of sClothesData. A suit whose GUIDs are all zero counts as collected.
    /// </summary>
    public bool CheckCollected(S_Suit_Tmp suitTmp)
    {
        if (null == suitTmp) { return false; }

        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSuitRewardFlag.GetFlag(suitTmp.Flag)){return true;}

        Dictionary<int, S_ClothesData> pDic = SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData;
        if (0 != suitTmp.ClothesGUID_0 && (false == pDic.ContainsKey(suitTmp.ClothesGUID_0))) { return false; }
        if (0 != suitTmp.ClothesGUID_1 && (false == pDic.ContainsKey(suitTmp.ClothesGUID_1))) { return false; }
        if (0 != suitTmp.ClothesGUID_2 && (false == pDic.ContainsKey(suitTmp.ClothesGUID_2))) { return false; }

        if (0 != suitTmp.ClothesGUID_3 && (false == pDic.ContainsKey(suitTmp.ClothesGUID_3))) { return false; }
        if (0 != suitTmp.ClothesGUID_4 && (false == pDic.ContainsKey(suitTmp.ClothesGUID_4))) { return false; }
        if (0 != suitTmp.ClothesGUID_5 && (false == pDic.ContainsKey(suitTmp.ClothesGUID_5))){ return false; }
        if (0 != suitTmp.ClothesGUID_6 && (false == pDic.ContainsKey(suitTmp.ClothesGUID_6))){ return false; }
        if (0 != suitTmp.ClothesGUID_7 && (false == pDic.ContainsKey(suitTmp.ClothesGUID_7))){ return false; }
        if (0 != suitTmp.ClothesGUID_8 && (false == pDic.ContainsKey(suitTmp.ClothesGUID_8))){ return false; }
        if (0 != suitTmp.ClothesGUID_9 && (false == pDic.ContainsKey(suitTmp.ClothesGUID_9))){ return false; }
        return true;
    }

    /// <summary>
    /// Counts suits that are collected but whose reward is not yet claimed. It resets SuitDB's
    /// ordered read, then calls GetDataByOrder once for each entry in GetDataSize.
    /// </summary>
    public int CheckInactiveCount()
    {
        int pWillNum = 0;
        GameDataDB.SuitDB.ResetByOrder();
        int pCount = GameDataDB.SuitDB.GetDataSize();
        for (int i = 0; i < pCount; ++i)
        {
            S_Suit_Tmp pSuitTmp = GameDataDB.SuitDB.GetDataByOrder();
            if(null == pSuitTmp)
                continue;
            // This skip is needed because CheckCollected returns true for flagged suits, which
            // would otherwise be counted.
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSuitRewardFlag.GetFlag(pSuitTmp.Flag))
                continue ;
            if (true == CheckCollected(pSuitTmp))
                ++pWillNum;
        }
        return pWillNum;
    }

    /// <summary>
    /// Same count as above, limited to suits whose Type equals group.
    /// </summary>
    public int CheckInactiveCount(ENUM_SuitGroup group)
    {
        int pWillNum = 0;
        GameDataDB.SuitDB.ResetByOrder();
        int pCount = GameDataDB.SuitDB.GetDataSize();
        for (int i = 0; i < pCount; ++i)
        {
            S_Suit_Tmp pSuitTmp = GameDataDB.SuitDB.GetDataByOrder();
            if (null == pSuitTmp)
                continue;
            if (pSuitTmp.Type != group)
                continue;
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSuitRewardFlag.GetFlag(pSuitTmp.Flag))
                continue;
            if (true == CheckCollected(pSuitTmp))
                ++pWillNum;
        }
        return pWillNum;
    }

    /// <summary>
    /// True only for a suit that is collected and whose reward flag is not set; null returns false.
    /// </summary>
    public bool CheckInactive(S_Suit_Tmp suitTmp)
    {
        if (null == suitTmp){ return false; }

        if (true == SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSuitRewardFlag.GetFlag(suitTmp.Flag))
            return false;

        return CheckCollected(suitTmp);
    }

    /// <summary>
    /// Returns 0 when no UI manager exists.
    /// </summary>
    public int GetTotalCount()
    {
        if (null != m_UIManager)
        {
            return m_UIManager.GetTotalCount();
        }
        return 0;
    }

    /// <summary>
    /// Group version of the count, also 0 without a manager.
    /// </summary>
    public int GetTotalCount(ENUM_SuitGroup group)
    {
        if (null != m_UIManager)
        {
            return m_UIManager.GetTotalCount(group);
        }
        return 0;
    }

    /// <summary>
    /// Only forwards totalCount to the UI manager, if one exists.
    /// </summary>
    public void SetLoadInit(int totalCount)
    {
        if (null != m_UIManager)
        {
            m_UIManager.SetLoadInit(totalCount);
        }
    }

    /// <summary>
    /// Only forwards to the UI manager, if one exists.
    /// </summary>
    public void AddCreateCount()
    {
        if (null != m_UIManager)
        {
            m_UIManager.AddCreateCount();
        }
    }

}
