/*
 * Holds the signed-in player's role data and acts as the single access point through which other
 * systems read and change it. Initialize must run first: it creates the S_RoleData and resets the
 * effect flags and ping state. Nearly every accessor dereferences m_PlayerRoleData without a null
 * check, so calling one before Initialize throws. The per-frame update() regenerates AP against a
 * server-time anchor and drives an optional periodic ping of three servers, whose results become
 * text lines on an in-scene GM tool. Several setters also notify other subsystems, such as
 * close-up triggers, SDK role reporting, quest dialogue and notices, so the order in which server
 * data arrives affects what those systems see.
 */
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System;
using LitJson;

public class RoleSystem
{
    /// <summary>
    /// Slots for the ping status lines. UpdateGMToolMsg shows slots in declared order from 0 up to,
    /// but not including, ChatServer_MemberSize, so that member is never displayed.
    /// </summary>
    public enum PingServerMsgType
    {
        PingServerMsgType_GatewayServer_Max = 0,
        PingServerMsgType_MainServer_Max,
        PingServerMsgType_ChatServer_Max,
        PingServerMsgType_GatewayServer_New,
        PingServerMsgType_MainServer_New,
        PingServerMsgType_ChatServer_New,
        PingServerMsgType_ChatServer_MemberSize,
    };

    /// <summary>
    /// One display string per slot. A slot that has never been written is skipped by
    /// UpdateGMToolMsg rather than shown as blank.
    /// </summary>
    Dictionary<PingServerMsgType, string> m_sPingServerMsg = new Dictionary<PingServerMsgType, string>();

    public S_RoleData m_PlayerRoleData { get; private set; }
    /// <summary>
    /// Server-time anchor for AP regeneration: the moment from which the current partial interval
    /// is counted. APRevertOnTime moves it forward, and SetRole_LastAPRevertTime can set it from a
    /// server-supplied elapsed value.
    /// </summary>
    DateTime m_LastAPRevertTime;

    public S_RoleData GetRoleData()
    {
        return m_PlayerRoleData;
    }
    /// <summary>
    /// Replaces any previous role data with a fresh instance, so all collections and counters start
    /// empty. The AP anchor is set to the current server time, so no AP is granted for time before
    /// this call.
    /// </summary>
    public void Initialize()
    {
        m_PlayerRoleData = new S_RoleData();
     
        m_LastAPRevertTime = S_Tools.GetServerDateTime();
        m_showUpgradeEffect = false;
        m_showGotTitleEffect = false;
        m_showGotTitleID = 0;

        // This uses local DateTime.Now, but OnTime_AutoPingServer compares it against server time.
        // The first automatic ping therefore fires as soon as server time reaches this value.
        m_NextAutoPingServer = DateTime.Now;
        m_iAutoPingServerCooldown = 0;

        m_iMaxPingGatewayServerTime = 0;
        m_iMaxPingChatServerTime = 0;
        m_iMaxPingMainServerTime = 0;
    }
    /// <summary>
    /// Meant to be called every frame. AP regeneration is skipped until role data exists, but the
    /// auto-ping check runs regardless because it does not touch role data.
    /// </summary>
    public void update()
    {
        if (m_PlayerRoleData != null)
        {
            APRevertOnTime();
        }

        OnTime_AutoPingServer();
    }



    //---Account API---

    public void SaveFBAccount(string account, string Email)
    {
    }
    //---Assign API ---
    public void SendAssign()
    {

    }

    //Clothes Table
    public void UpdateClothesData(S_ClothesData clothesData)
    {
        m_PlayerRoleData.SetClothesData(clothesData);
    }
    public void DeleteClothesData(int guid)
    {
        m_PlayerRoleData.DelClothesData(guid);
    }
    public void UpdateFriendData(S_SocialData socialData)
    {
        m_PlayerRoleData.SetFriendData(socialData);
    }
    public void DeleteFriendData(int targetID)
    {
        m_PlayerRoleData.DelFriendData(targetID);
    }
    public void UpdateApplyData(S_SocialData socialData)
    {
        m_PlayerRoleData.UpdateApplyData(socialData);
    }
    public void DeleteApplyData(int targetID)
    {
        m_PlayerRoleData.DelApplyData(targetID);
    }
    public void UpdateRewardData(S_RewardData rewardData)
    {
        m_PlayerRoleData.SetRewardData(rewardData);
    }
    public void DeleteRewardData(string serial)
    {
        m_PlayerRoleData.DelRewardData(serial);
    }
    public void UpdateOutfitData(int wearPosition, int clothesDBFID)
    {
        m_PlayerRoleData.SetOutfitData(wearPosition, clothesDBFID);
    }
    public void UpdateWearData(int wearPosition, int clothesDBFID)
    {
        m_PlayerRoleData.SetWearData(wearPosition, clothesDBFID);
    }
    public void UpdateSalonData(int salonPosition, int clothesDBFID)
    {
        m_PlayerRoleData.SetSalonData(salonPosition, clothesDBFID);
    }
    /// <summary>
    /// Only the Wear and Outfit images have storage. Any other ENUM_ClothesImage value falls
    /// through the switch and the call does nothing.
    /// </summary>
    public void UpdateClothesStorage(ENUM_ClothesImage emClothesImage, int iSlot, int[] sClothesDBFID, string storageName)
    {
        switch (emClothesImage)
        {
            case ENUM_ClothesImage.ENUM_ClothesImage_Wear:
                m_PlayerRoleData.SetWearStorage(iSlot, sClothesDBFID, storageName);
                break;
            case ENUM_ClothesImage.ENUM_ClothesImage_Outfit:
                m_PlayerRoleData.SetOutfitStorage(iSlot, sClothesDBFID, storageName);
                break;
        }
    }
    //
    //ROLE API---------------------------------------------------------------
    //
    public int GetRoleID()
    {
        // The role ID comes from the game-script layer, not from m_PlayerRoleData, so it is
        // available even before role data is synced.
        return SWDApplication.instance.gsScript.GetRID();
    }
    public string GetRoleName()
    {
        return m_PlayerRoleData.sRoleBaseData.strRoleName;
    }
    public string GetRoleBabyName()
    {
        return m_PlayerRoleData.sRoleBaseData.strBabyName;
    }
    public string GetRoleNickName()
    {
        return m_PlayerRoleData.sRoleBaseData.strNickName;
    }
    public void SetRoleName(string value)
    {
        m_PlayerRoleData.sRoleBaseData.strRoleName = value;
    }
    public int GetRoleAge()
    {
        return m_PlayerRoleData.sRoleBaseData.sArtistData.iAge;
    }
    public int GetRoleBirthDay()
    {
        return m_PlayerRoleData.sRoleBaseData.sArtistData.iBirthdayD;
    } 
    public void SetRoleBirthDay(int value)
    {
        m_PlayerRoleData.sRoleBaseData.sArtistData.iBirthdayD = value;
    }
    public int GetRoleBirthMonth()
    {
        return m_PlayerRoleData.sRoleBaseData.sArtistData.iBirthdayM;
    }
    public void SetRoleBirthMonth(int value)
    {
        m_PlayerRoleData.sRoleBaseData.sArtistData.iBirthdayM = value;
    }  
    public int GetRoleHeight()
    {
        return m_PlayerRoleData.sRoleBaseData.sArtistData.iHeight;
    }
    public int GetRoleWeight()
    {
        return m_PlayerRoleData.sRoleBaseData.sArtistData.iweight;
    }
    public string GetRoleTitle()
    {
        // Looks up the title row by the stored title ID. An unknown ID gives an empty string
        // rather than null, so callers can display the result directly.
        S_ArtistTitleData_Tmp artistTitleData = GameDataDB.ArtistTitleDataDB.GetData(m_PlayerRoleData.sRoleBaseData.iTitle);
        if (artistTitleData == null)
            return string.Empty;
        return artistTitleData.TitleName;
    }
    public ENUM_SexType GetRoleSexType()
    {
        // Returns a fixed value and never reads role data, so changing the stored data does not
        // change what callers see.
        return ENUM_SexType.ENUM_SexType_Woman;
    }
    public ENUM_ConstellationType GetRoleConstellation()
    {
        // Returns a fixed constellation and ignores the stored birthday fields.
        return ENUM_ConstellationType.ENUM_ConstellationType_Aquarius;
    }
    public void SetAbility(int iValue, ENUM_AbilityType emType)
    {
        // Negative values are clamped to 0 before storing, so the ability store never holds a
        // negative number. SetGifts, SetSavvy and SetSavvyExp follow the same rule.
        if (iValue < 0) {
            iValue = 0;
        }
        m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Set(iValue, emType);

        // Only ability types from Acting through Pressure, both ends included, trigger a close-up
        // check. Other ability types are stored silently.
        if (emType >= ENUM_AbilityType.ENUM_AbilityType_Acting && emType <= ENUM_AbilityType.ENUM_AbilityType_Pressure)
        {
            SWDApplication.instance.closeUpSystem.CheckTriggerCloseUp(ENUM_CheckTriggerCloseUpType.ENUM_CheckTriggerCloseUpType_Ability);
        }
    }
    public int GetAbility(ENUM_AbilityType emType)
    {
        return m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(emType);
    }
    /// <summary>
    /// The cap depends on the ability. For types from Acting up to but not including Views, the
    /// ability value is reinterpreted as a savvy type, so the two enums must stay aligned. The cap
    /// is then the MaxAbility of that savvy level's table row, limited by define 9. Example: savvy
    /// level row MaxAbility 500 with define 9 at 300 gives 300. Views and Pressure use defines 10
    /// and 11. Any other type falls back to define 9.
    /// </summary>
    public int GetMaxAbility(ENUM_AbilityType emAbilityType)
    {
        if (emAbilityType >= ENUM_AbilityType.ENUM_AbilityType_Acting && emAbilityType < ENUM_AbilityType.ENUM_AbilityType_Views) {
            ENUM_SavvyType emSavvy = (ENUM_SavvyType)emAbilityType;
            S_SavvyLevel_Tmp savvyLevelDataTemp = GameDataDB.SavvyLevelDB.GetData(GetSavvy(emSavvy));
            // A savvy level missing from the table gives a cap of 0 rather than falling back to
            // the define.
            if (savvyLevelDataTemp == null)
                return 0;
            if (savvyLevelDataTemp.MaxAbility > SentenceManager.GetDefineValueInt(9))
                return SentenceManager.GetDefineValueInt(9);

            return savvyLevelDataTemp.MaxAbility;
        } else if (emAbilityType == ENUM_AbilityType.ENUM_AbilityType_Views) {
            return SentenceManager.GetDefineValueInt(10);
        } else if (emAbilityType == ENUM_AbilityType.ENUM_AbilityType_Pressure) {
            return SentenceManager.GetDefineValueInt(11);
        }
        return SentenceManager.GetDefineValueInt(9);
    }
    /// <summary>
    /// Same value as GetAbility: the artist's own ability without equipment or furniture bonuses.
    /// </summary>
    public int GetBaseAbility(ENUM_AbilityType emType){       
        return m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(emType);
    }
    /// <summary>
    /// Sum of the three bonus sources only: suit, furniture and wear. Adding this to GetBaseAbility
    /// gives the same result as GetTotalAbility.
    /// </summary>
    public int GetAddAbility(ENUM_AbilityType emType){
        return m_PlayerRoleData.sRoleBaseData.sSuitAbility.Get(emType) + m_PlayerRoleData.sRoleBaseData.sFurnitureAbility.Get(emType) + m_PlayerRoleData.sRoleBaseData.sWearAbility.Get(emType);
    }
    public int GetTotalAbility(ENUM_AbilityType emType)
    {
        // Base ability plus the three bonus sources. Example: base 40, suit 5, furniture 3, wear 2
        // gives 50. No cap from GetMaxAbility is applied here.
        return m_PlayerRoleData.sRoleBaseData.sSuitAbility.Get(emType) 
             + m_PlayerRoleData.sRoleBaseData.sFurnitureAbility.Get(emType) 
             + m_PlayerRoleData.sRoleBaseData.sWearAbility.Get(emType)
             + m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(emType);
    }
    public void SetGifts(int iValue, ENUM_GiftsType emType)
    {
        if (iValue < 0) {
            iValue = 0;
        }
        m_PlayerRoleData.sRoleBaseData.sArtistData.sGifts.Set(iValue, emType);
    }
    public int GetGifts(ENUM_GiftsType emType)
    {
        return m_PlayerRoleData.sRoleBaseData.sArtistData.sGifts.Get(emType);
    }
    public void SetSavvy(int iValue, ENUM_SavvyType emType)
    {
        if (iValue < 0) {
            iValue = 0;
        }
        m_PlayerRoleData.sRoleBaseData.sArtistData.sSavvy.Set(iValue, emType);
    }
    public int GetSavvy(ENUM_SavvyType emType)
    {
        return m_PlayerRoleData.sRoleBaseData.sArtistData.sSavvy.Get(emType);
    }
    public void SetSavvyExp(int iValue, ENUM_SavvyType emType)
    {
        if (iValue < 0) {
            iValue = 0;
        }
        m_PlayerRoleData.sRoleBaseData.sArtistData.sExp.Set(iValue, emType);
    }
    public int GetSavvyExp(ENUM_SavvyType emType)
    {
        return m_PlayerRoleData.sRoleBaseData.sArtistData.sExp.Get(emType);
    }
    public int GetRole_Status()
    {
        // The status is stored as ENUM_ArtsStatusType and exposed as int. SetRole_Status casts
        // back without a range check, so any int is stored as-is.
        return (int)m_PlayerRoleData.sRoleBaseData.sArtistData.emStatus; 
    }
    public void SetRole_Status(int value)
    {
        m_PlayerRoleData.sRoleBaseData.sArtistData.emStatus = (ENUM_ArtsStatusType)value;
    }
    public int GetRole_Brokerage()
    {
        return m_PlayerRoleData.sRoleBaseData.sArtistData.iBrokerage; 
    }

    public void SetRole_Brokerage(int value)
    {
        m_PlayerRoleData.sRoleBaseData.sArtistData.iBrokerage = value;
    }

    public int GetRole_Level()
    {
        return m_PlayerRoleData.sRoleBaseData.iLevel;
    }
    /// <summary>
    /// Besides storing the level, this fans out to other systems. The star-agency check runs first,
    /// then the SDK in use gets its role-info report, and finally the stored patch level is raised.
    /// </summary>
    public void SetRole_Level(int value)
    {
        m_PlayerRoleData.sRoleBaseData.iLevel = value;

        SWDApplication.instance.userGuideSystem.CheckStarAgencyOpen();

        // The quicksdk path calls its listener directly. The other SDK types below report through
        // tempDataSystem, each with its own argument string.
        if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_quicksdk)
        {
            SWDApplication.instance.m_QuicksdkEventListener.UpdateRoleInfo(false);
        }

        if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_uc ||
            SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_vivo ||
            SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_oppo ||
            SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_huawei)
        {
            SWDApplication.instance.tempDataSystem.callSubmitRoleInfo("");
        }
        if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_360)
        {
            SWDApplication.instance.tempDataSystem.callSubmitRoleInfo("levelUp");
        }
        if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_guopan)
        {
            SWDApplication.instance.tempDataSystem.callSubmitRoleInfo("101");
        }

        // The pref only ever grows. Example: stored 12, new level 10 leaves 12; new level 15
        // writes 15. It holds the highest level reached on this device, not the current level.
        if (SWDApplication.instance.gsScript.LoadUserPrefInt("FullPatchLevel") < value)
        {
            SWDApplication.instance.gsScript.SaveUserPrefInt("FullPatchLevel", value);
        }
    }
    public int GetRole_Money()
    {
        return m_PlayerRoleData.sRoleBaseData.iMoney;
    }
    public void SetRole_Money(int value)
    {
        // The money is stored before the close-up check runs, so the check sees the new amount.
        m_PlayerRoleData.sRoleBaseData.iMoney = value;
        SWDApplication.instance.closeUpSystem.CheckTriggerCloseUp(ENUM_CheckTriggerCloseUpType.ENUM_CheckTriggerCloseUpType_Money);
    }
    public int GetRole_Diamond()
    {
        return m_PlayerRoleData.sRoleBaseData.iDiamond;
    }
    public void SetRole_Diamond(int value)
    {
        m_PlayerRoleData.sRoleBaseData.iDiamond = value;
    }
    public int GetRole_AP()
    {
        return m_PlayerRoleData.sRoleBaseData.iAP;
    }
    /// <summary>
    /// Writes AP directly with no clamp to MaxAP. Only APRevertOnTime limits regenerated AP to the
    /// maximum.
    /// </summary>
    public void SetRole_AP(int value)
    {
        m_PlayerRoleData.sRoleBaseData.iAP = value;
    }
    public int GetRole_MaxAP()
    {
        return m_PlayerRoleData.sRoleBaseData.iMaxAP;
    }
    public int GetRole_LoginDays()
    {
        return m_PlayerRoleData.sRoleBaseData.iLoginDays;
    }
    public void SetRole_LoginDays(int value)
    {
        m_PlayerRoleData.sRoleBaseData.iLoginDays = value;
    }
    public int GetRole_Title()
    {
        return m_PlayerRoleData.sRoleBaseData.iTitle;
    }
    public void SetRole_Title(int value)
    {
        m_PlayerRoleData.sRoleBaseData.iTitle = value;
    }
    public int GetRole_TitleLevel()
    {
        return m_PlayerRoleData.sRoleBaseData.iTitleLevel;
    }
    public void SetRole_TitleLevel(int value)
    {
        m_PlayerRoleData.sRoleBaseData.iTitleLevel = value;
    }

    /// <summary>
    /// The savvy type indexes the title array directly. Types outside the array read as 0 here and
    /// are ignored by the setter, so neither throws.
    /// </summary>
    public int GetRole_SavvyTitle(ENUM_SavvyType savvyType)
    {
        if ((int)savvyType < 0 || (int)savvyType >= m_PlayerRoleData.sRoleBaseData.iSavvyTitle.Length)
        {
            return 0;
        }
        return m_PlayerRoleData.sRoleBaseData.iSavvyTitle[(int)savvyType];
    }
    public void SetRole_SavvyTitle(ENUM_SavvyType savvyType, int value)
    {
        if ((int)savvyType < 0 || (int)savvyType >= m_PlayerRoleData.sRoleBaseData.iSavvyTitle.Length)
        {
            return;
        }
        m_PlayerRoleData.sRoleBaseData.iSavvyTitle[(int)savvyType] = value;
    }

    /// <summary>
    /// Compares against the overall title level, whatever savvy group produced it.
    /// </summary>
    public bool CheckTitleLevelByAny(int iTitleLevel)
    {
        if (m_PlayerRoleData.sRoleBaseData.iTitleLevel >= iTitleLevel)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same bounds rule as GetRole_SavvyTitle. An out-of-range savvy type counts as not meeting the
    /// level.
    /// </summary>
    public bool CheckTitleLevelByGroup(ENUM_SavvyType savvyType, int iTitleLevel)
    {
        if ((int)savvyType < 0 || (int)savvyType >= m_PlayerRoleData.sRoleBaseData.iSavvyTitle.Length)
        {
            return false;
        }
        if (m_PlayerRoleData.sRoleBaseData.iSavvyTitle[(int)savvyType] >= iTitleLevel)
        {
            return true;
        }
        return false;
    }

    public int GetMaxClothesCounte()
    {
        return m_PlayerRoleData.sRoleBaseData.iMaxClothesCount;
    }
    public void SetMaxClothesCount(int value) {
        m_PlayerRoleData.sRoleBaseData.iMaxClothesCount = value;
    }
    public int GetClothesCounte()
    {
        return m_PlayerRoleData.sRoleBaseData.iClothesCount;
    }
    public void SetClothesCount(int value)
    {
        m_PlayerRoleData.sRoleBaseData.iClothesCount = value;
    }
    /// <summary>
    /// Unlike most accessors, this guards against missing role data and a missing clothes
    /// dictionary. Both count as not owning the item.
    /// </summary>
    public bool CheckHaveClothes(int GUID)
    {
        if (m_PlayerRoleData == null)
            return false;
        if (m_PlayerRoleData.sClothesData == null)
            return false;

        return m_PlayerRoleData.sClothesData.ContainsKey(GUID);
    }
    public int GetFurnitureCount()
    {
        return m_PlayerRoleData.sRoleBaseData.iFurnitureCount;
    }
    public void SetFurnitureCount(int value)
    {
        m_PlayerRoleData.sRoleBaseData.iFurnitureCount = value;
    }
    public int GetMaxFriendCount()
    {
        return m_PlayerRoleData.sRoleBaseData.iMaxFriendCount;
    }
    public void SetMaxFriendCount(int value) {
        m_PlayerRoleData.sRoleBaseData.iMaxFriendCount = value;
    }
    /// <summary>
    /// With a maximum of 0 the list always reports full, because any count is at least 0.
    /// </summary>
    public bool CheckFriendFull()
    {
        if (m_PlayerRoleData.sRoleBaseData.iFriendCount >= m_PlayerRoleData.sRoleBaseData.iMaxFriendCount)
            return true;
        else
            return false;
    }
    public int GetCupCount()
    {
        return m_PlayerRoleData.sRoleBaseData.iCupCount;
    }
    public void SetCupCount(int value)
    {
        m_PlayerRoleData.sRoleBaseData.iCupCount = value;
    }
    public int GetRoomLevel()
    {
        return m_PlayerRoleData.sRoleBaseData.iRoomLevel;
    }
    public void SetRoomLevel(int value)
    {
        m_PlayerRoleData.sRoleBaseData.iRoomLevel = value;
    }
    public int GetAppendGifts()
    {
        return m_PlayerRoleData.sRoleBaseData.iAppendGifts;
    }
    public void SetAppendGifts(int value)
    {
        m_PlayerRoleData.sRoleBaseData.iAppendGifts = value;
    }
    public int GetRole_SceneID()
    {
        return m_PlayerRoleData.sRoleBaseData.iSceneID;
    }
    public void SetRole_SceneID(int value)
    {
        m_PlayerRoleData.sRoleBaseData.iSceneID = value;
    }
    public int GetRole_RewardDataCount()
    {
        return m_PlayerRoleData.sRoleBaseData.iRewardDataCount;
    }
    public void SetRole_RewardDataCount(int value)
    {
        m_PlayerRoleData.sRoleBaseData.iRewardDataCount = value;
    }
    public int GetRole_FriendCount()
    {
        return m_PlayerRoleData.sRoleBaseData.iFriendCount;
    }
    public void SetRole_FriendCount(int value)
    {
        m_PlayerRoleData.sRoleBaseData.iFriendCount = value;
    }
    public int GetRole_ApplyCount()
    {
        return m_PlayerRoleData.sRoleBaseData.iApplyCount;
    }
    public void SetRole_ApplyCount(int value)
    {
        m_PlayerRoleData.sRoleBaseData.iApplyCount = value;
    }
    public int GetRole_ArtsExp()
    {
        return m_PlayerRoleData.sRoleBaseData.sArtistData.iArtsExp;
    }
    public void SetRole_ArtsExp(int value)
    {
        m_PlayerRoleData.sRoleBaseData.sArtistData.iArtsExp = value;
    }
    /// <summary>
    /// Returns progress through the current level as 0..100. Cumulative experience thresholds come
    /// from the rows for the current level and the one below. Example: row for level 5 has Exp
    /// 1000, row for level 4 has 600, arts exp 800: (800-600)*100/400 = 50.
    /// </summary>
    public int GetSectionsExpPercentage()
    {
        S_RoleLevel_Tmp roleLevel = GameDataDB.RoleLevelDB.GetData(GetRole_Level());
        if (roleLevel == null)
            return 0;

        // With no row for the previous level (for example at the lowest level), progress reads 0
        // rather than being measured from zero experience.
        S_RoleLevel_Tmp roleLevel2 = GameDataDB.RoleLevelDB.GetData(GetRole_Level() - 1);
        if (roleLevel2 == null)
            return 0;

        int expCount = roleLevel.Exp - roleLevel2.Exp;
        // Guards the division: equal or decreasing thresholds would otherwise divide by zero or
        // give a negative span.
        if (expCount <= 0)
            return 0;

        // Integer division truncates, so 399 of 400 points reads 99, not 100. The clamps below
        // cover experience that lies outside the two thresholds.
        int expValue = (GetRole_ArtsExp() - roleLevel2.Exp) * 100 / expCount;
        if (expValue < 0)
            expValue = 0;

        if (expValue > 100)
            expValue = 100;

        return expValue;
    }
    public void SetRole_LastAPRevertTime(int value)
    {
        // The value is seconds already elapsed since the last regeneration, so the anchor is set
        // that far into the past. The next APRevertOnTime then counts those seconds toward the
        // interval.
        m_LastAPRevertTime = S_Tools.GetServerDateTime().AddSeconds(-1 * value);
        Debug.LogWarning("APRevertElapsed: " + value + " Seconds");
    }
    public void SetRole_ProgressFlag(uint value)
    {
        m_PlayerRoleData.sRoleBaseData.sRoleProgressFlag.flagData = value;
    }
    /// <summary>
    /// Removes every owned clothing item whose table row maps to the given group. Items with no
    /// table row are kept.
    /// </summary>
    public void DelGroupClothesData(ENUM_ClothesGroup group)
    {
        // Keys are collected first and deleted in a second pass, because removing from a
        // Dictionary while enumerating it with foreach throws InvalidOperationException.
        List<int> GUIDs = new List<int>();
        foreach (KeyValuePair<int, S_ClothesData> each in m_PlayerRoleData.sClothesData)
        {
            S_Clothes_Tmp clothesTemp = GameDataDB.ClothesDB.GetData(each.Value.iDBFID);
            if (clothesTemp != null && clothesTemp.ClothesPositionToGroup() == group)
            {
                GUIDs.Add(each.Key);
            }
        }
        for (int i = 0; i < GUIDs.Count; i++)
        {
            DeleteClothesData(GUIDs[i]);
        }
        SWDApplication.UniDebug("Clear " + group + " Datas");
    }
    //
    // APRevert Handler
    public int surplusTime { get; set; }
    /// <summary>
    /// Adds one AP for each whole interval (define 201, in seconds) elapsed since the anchor, up to
    /// MaxAP. An interval of 0 turns regeneration off. It also keeps the step from dividing by
    /// zero.
    /// </summary>
    public void APRevertOnTime()
    {
        if (SentenceManager.GetDefineValueInt(201) == 0)
        {
            return ;
        }
        int maxAP = GetRole_MaxAP();
        if (GetRole_AP() >= maxAP)
        {
            return ;
        }
        DateTime now = S_Tools.GetServerDateTime();
        TimeSpan elapsed = new TimeSpan(now.Ticks - m_LastAPRevertTime.Ticks);

        // Elapsed time is truncated to whole seconds. surplusTime becomes negative once a full
        // interval has passed, until the anchor is moved below.
        int ticks = (int)elapsed.TotalSeconds;
        surplusTime = SentenceManager.GetDefineValueInt(201) - ticks;
        // Example: interval 300 s and 700 s elapsed give recover 2, surplusTime -400 and a
        // remainder of 100 s.
        int recover = ticks / SentenceManager.GetDefineValueInt(201);

        // 檢查是否超過
        if (recover <= 0) {
            return ;
        }

        int nowAP = GetRole_AP() + recover;
        if (nowAP > maxAP)
        {
            nowAP = maxAP;
        }
        SetRole_AP(nowAP);
        // The leftover seconds are kept by placing the anchor that far before now. With the
        // example above, the anchor becomes now minus 100 s, so the next point comes 200 s later.
        int seconds = ticks % SentenceManager.GetDefineValueInt(201);
        m_LastAPRevertTime = S_Tools.GetServerDateTime().AddSeconds(-1 * seconds);
    }
    //
    public bool GetRole_EventFlag(int pos)
    {
        // Event and notice flags are bit positions in S_RoleData flag containers. The position
        // meaning is defined by callers.
        return m_PlayerRoleData.sEventFlag.GetFlag(pos);
    }
    public void SetRole_EventFlagOn(int pos)
    {
        m_PlayerRoleData.sEventFlag.SetFlagOn(pos);
    }
    public void SetRole_EventFlagOff(int pos)
    {
        m_PlayerRoleData.sEventFlag.SetFlagOff(pos);
    }
    //
    public bool GetRole_NoticeFlag(int pos)
    {
        return m_PlayerRoleData.sNoticeFlag.GetFlag(pos);
    }
    public void SetRole_NoticeFlagOn(int pos)
    {
        m_PlayerRoleData.sNoticeFlag.SetFlagOn(pos);
    }
    public void SetRole_NoticeFlagOff(int pos)
    {
        m_PlayerRoleData.sNoticeFlag.SetFlagOff(pos);
    }
    //
    // Quest API
    public void UpdateQuestData(S_QuestData questData)
    {
        // An existing quest is replaced silently. Dialogue handling only runs for a quest ID not
        // seen before, and only when its sync type is Add.
        if (m_PlayerRoleData.sQuestData.ContainsKey(questData.iDBFID))
        {
            m_PlayerRoleData.sQuestData[questData.iDBFID] = questData;
        }
        else
        {
            m_PlayerRoleData.sQuestData.Add(questData.iDBFID, questData);
            // Read Quest Line
            if (questData.emSyncType == ENUM_SyncQuestDataType.ENUM_SyncQuestDataType_Add)
            {
                // Outside the leisure map the quest dialogue starts in the current scene. The
                // avatar is hidden first and the dialogue system is told the trigger is a quest.
                if (!Application.loadedLevelName.Equals("Star_LeisureMap"))
                {
                    SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                    SWDApplication.instance.dialogueSystem.triggerType = DialogueSystem.TriggerType.TriggerType_Quest;
                    // The quest table row is fetched several times here and is only null-checked
                    // after the dialogue has been started, so an ID missing from the table throws
                    // before that check.
                    if (GameDataDB.QuestDB.GetData(questData.iDBFID).DialogueID > 0) {
                        SWDApplication.instance.dialogueSystem.isInQuest = true;
                    }
                    SWDApplication.instance.dialogueSystem.StartDialogueWithDelay(GameDataDB.QuestDB.GetData(questData.iDBFID).DialogueID);

                    S_Quest_Tmp questData_Tmp = GameDataDB.QuestDB.GetData(questData.iDBFID);
                    // A missing quest row returns early, which also skips the InitialQuestSystem
                    // and LoadFacebookUserSetting calls at the end of this method.
                    if (questData_Tmp == null)
                        return;

                    // Records the quest's type so the quest reward handling knows what kind of
                    // quest was just received.
                    Quest_Manager.ReceivedQuestRewardType = questData_Tmp.Type;
                }
                else
                {
                    // Inside the leisure map, a quest that has dialogue stores its ID and loads
                    // the main scene after a short delay instead of playing the dialogue here. A
                    // quest with no dialogue takes the same in-scene path as the branch above.
                    if (GameDataDB.QuestDB.GetData(questData.iDBFID).DialogueID > 0)
                    {
                        SWDApplication.instance.dialogueSystem.isInQuest = true;
                        SWDApplication.instance.tempDataSystem.questIDTmp = questData.iDBFID;
                        SWDApplication.instance.StartCoroutine(ShowQuestDialogueWithLoadLevel(GameDataDB.QuestDB.GetData(questData.iDBFID).DialogueID));
                    }
                    else
                    {
                        SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                        SWDApplication.instance.dialogueSystem.triggerType = DialogueSystem.TriggerType.TriggerType_Quest;
                        if (GameDataDB.QuestDB.GetData(questData.iDBFID).DialogueID > 0)
                        {
                            SWDApplication.instance.dialogueSystem.isInQuest = true;
                        }
                        SWDApplication.instance.dialogueSystem.StartDialogueWithDelay(GameDataDB.QuestDB.GetData(questData.iDBFID).DialogueID);

                        S_Quest_Tmp questData_Tmp = GameDataDB.QuestDB.GetData(questData.iDBFID);
                        if (questData_Tmp == null)
                            return;

                        Quest_Manager.ReceivedQuestRewardType = questData_Tmp.Type;
                    }
                }
            }
        }

        // Runs after every update, new or replaced, so the quest system is rebuilt from the
        // current quest dictionary each time.
        SWDApplication.instance.questSystem.InitialQuestSystem();
        SWDApplication.instance.userGuideSystem.LoadFacebookUserSetting();
    }

    /// <summary>
    /// Waits 0.6 s before asking the application to load the main scene. Started on the application
    /// object because this class is not a MonoBehaviour and cannot run coroutines itself.
    /// </summary>
    IEnumerator ShowQuestDialogueWithLoadLevel(int dialogueID)
    {
        yield return new WaitForSeconds(0.6f);
        SWDApplication.instance.LoadLevelWithDelay("Star_Main");
    }

    /// <summary>
    /// The Delete* methods check the key first, so removing an ID that is not present does nothing.
    /// </summary>
    public void DeleteQuestData(int dataID)
    {
        if (m_PlayerRoleData.sQuestData.ContainsKey(dataID))
        {
            m_PlayerRoleData.sQuestData.Remove(dataID);
        }
    }
    // 清除
    public void ClearQuestData()
    {
        m_PlayerRoleData.sQuestData.Clear();
    }

    //
    // Notice API
    public void UpdateNoticeData(S_NoticeData noticeData)
    {
        // Notice, close-up, offline message, awards, short message, item and achievement updates
        // all follow the same pattern: insert when new, replace when present, keyed by the
        // record's own ID.
        if (m_PlayerRoleData.sNoticeData.ContainsKey(noticeData.iDBFID))
        {
            m_PlayerRoleData.sNoticeData[noticeData.iDBFID] = noticeData;
        }
        else
        {
            m_PlayerRoleData.sNoticeData.Add(noticeData.iDBFID, noticeData);
        }

        // Notice detection runs for both new and replaced notices, with the record just stored.
        SWDApplication.instance.noticeSystem.DetectNotice(noticeData);
    }
    public void DeleteNoticeData(int dataID)
    {
        if (m_PlayerRoleData.sNoticeData.ContainsKey(dataID))
        {
            m_PlayerRoleData.sNoticeData.Remove(dataID);
        }
    }
    // 清除
    public void ClearNoticeData()
    {
        m_PlayerRoleData.sNoticeData.Clear();
    }

    //
    // CloseUp API
    public void UpdateCloseUpData(S_CloseUpData closeUpData)
    {
        if (m_PlayerRoleData.sCloseUpData.ContainsKey(closeUpData.iDBFID))
        {
            m_PlayerRoleData.sCloseUpData[closeUpData.iDBFID] = closeUpData;
        }
        else
        {
            m_PlayerRoleData.sCloseUpData.Add(closeUpData.iDBFID, closeUpData);
        }
    }
    public void DeleteCloseUpData(int dataID)
    {
        if (m_PlayerRoleData.sCloseUpData.ContainsKey(dataID))
        {
            m_PlayerRoleData.sCloseUpData.Remove(dataID);
        }
    }
    // 清除
    public void ClearCloseUpData()
    {
        m_PlayerRoleData.sCloseUpData.Clear();
    }

    //
    public bool GetRoleProgressFlag(ENUM_RoleProgressFlag flag)
    {
        return m_PlayerRoleData.sRoleBaseData.sRoleProgressFlag.GetFlag((int)flag);
    }
    //
    // OfflineMessage API
    public void UpdateOfflineMessage(S_OfflineMessage OfflineMessage)
    {
        if (m_PlayerRoleData.sOfflineMessage.ContainsKey(OfflineMessage.iID))
        {
            m_PlayerRoleData.sOfflineMessage[OfflineMessage.iID] = OfflineMessage;
        }
        else
        {
            m_PlayerRoleData.sOfflineMessage.Add(OfflineMessage.iID, OfflineMessage);
        }
    }
    public void DeleteOfflineMessage(int dataID)
    {
        if (m_PlayerRoleData.sOfflineMessage.ContainsKey(dataID))
        {
            m_PlayerRoleData.sOfflineMessage.Remove(dataID);
        }
    }
    // 清除
    public void ClearOfflineMessage()
    {
        m_PlayerRoleData.sOfflineMessage.Clear();
    }

    //
    // AwardsData API
    public void UpdateAwardsData(S_AwardsData AwardsData)
    {
        if (m_PlayerRoleData.sAwardsData.ContainsKey(AwardsData.iDBFID))
        {
            m_PlayerRoleData.sAwardsData[AwardsData.iDBFID] = AwardsData;
        }
        else
        {
            m_PlayerRoleData.sAwardsData.Add(AwardsData.iDBFID, AwardsData);
        }
        // Any award change, new or replaced, re-checks the award-based close-up triggers.
        SWDApplication.instance.closeUpSystem.CheckTriggerCloseUp(ENUM_CheckTriggerCloseUpType.ENUM_CheckTriggerCloseUpType_ArtsAwards);
    }
    public void DeleteAwardsData(int dataID)
    {
        if (m_PlayerRoleData.sAwardsData.ContainsKey(dataID))
        {
            m_PlayerRoleData.sAwardsData.Remove(dataID);
        }
    }
    // 清除
    public void ClearAwardsData()
    {
        m_PlayerRoleData.sAwardsData.Clear();
    }

    // 以藝人身份獲得的各獎項總數
    public int TotalAwardsData()
    {
        int Total = 0;
        // Reads the awards through the application's roleSystem instance rather than through this
        // object's field. Sums iCount over every award, so an empty dictionary gives 0.
        Dictionary<int, S_AwardsData> mAwardsData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sAwardsData;
        foreach (S_AwardsData tmp in mAwardsData.Values)
        {
            Total += tmp.iCount;
        }
        return Total;
    }

    // 以藝人身份獲得的各獎項(單位)
    public int SingleAwardsData(ENUM_NoticeTargetGroup emAwardsTargetGroup)
    {
        int Total = 0;
        Dictionary<int, S_AwardsData> mAwardsData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sAwardsData;
        foreach (S_AwardsData tmp in mAwardsData.Values)
        {
            // Each award's ID is looked up in the awards-type table to get its target group. The
            // result is used without a null check, so an award with no table row throws here.
            S_ArtsAwardsType_Tmp mArtsAwardsType = GameDataDB.ArtsAwardsTypeDB.GetData(tmp.iDBFID);
            if (mArtsAwardsType.TargetGroup == emAwardsTargetGroup)
            {
                Total += tmp.iCount;
            }
        }
        return Total;
    }

    // 以藝人身份獲得的各獎項(層級)
    public int AwardDataLevel (ENUM_AwardsLevel emAwardsLevel)
    {
        int Total = 0;
        Dictionary<int, S_AwardsData> mAwardsData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sAwardsData;
        foreach (S_AwardsData tmp in mAwardsData.Values)
        {
            // Same as SingleAwardsData but filters on the award level instead of the target group.
            S_ArtsAwardsType_Tmp mArtsAwardsType = GameDataDB.ArtsAwardsTypeDB.GetData(tmp.iDBFID);
            if (mArtsAwardsType.AwardsLevel == emAwardsLevel)
            {
                Total += tmp.iCount;
            }
        }
        return Total;
    }

    /// <summary>
    /// Decides whether the awards requirement of a title is met. Only a level set: total at that
    /// level must reach AwardsValue. Only a group set: total in that group must reach it. Both
    /// unset or both set: counts as met. Example: group None, level set, value 3 and four matching
    /// awards gives true.
    /// </summary>
    public bool TotalAwardsDataByCondition(S_ArtistTitleData_Tmp iTmp)
    {
        if (iTmp.AwardsTargetGroup == ENUM_NoticeTargetGroup.ENUM_NoticeTargetGroup_None &&
            iTmp.AwardsLevel != ENUM_AwardsLevel.ENUM_AwardsLevel_None)
        {
            return AwardDataLevel(iTmp.AwardsLevel) >= iTmp.AwardsValue;
        }

        if (iTmp.AwardsTargetGroup != ENUM_NoticeTargetGroup.ENUM_NoticeTargetGroup_None &&
            iTmp.AwardsLevel == ENUM_AwardsLevel.ENUM_AwardsLevel_None)
        {
            return SingleAwardsData(iTmp.AwardsTargetGroup) >= iTmp.AwardsValue;
        }

        return true;
    }

    //
    public string GetAccountPassword(string account)
    {
        // A fixed suffix is appended before hashing, so the derived password depends on the
        // account string plus that suffix.
        account += "telsalia";
        MD5 md5 = MD5.Create();

        // Encoding.Default picks the runtime's default encoding. An account with non-ASCII
        // characters can therefore hash to different bytes on different runtimes.
        byte[] src = Encoding.Default.GetBytes(account);
        byte[] dst = md5.ComputeHash(src);
        // MD5 gives 16 bytes, so the Base64 password is always 24 characters, ending in "==".
        string strPassword = Convert.ToBase64String(dst);

        return strPassword;
    }

    public int GetSalonLevel()
    {
        return m_PlayerRoleData.sRoleBaseData.iSalonLevel;
    }

    //
    // ShortMessage API
    public void UpdateShortMessage(S_ShortMessage ShortMessage)
    {
        if (m_PlayerRoleData.sShortMessage.ContainsKey(ShortMessage.iSMID))
        {
            m_PlayerRoleData.sShortMessage[ShortMessage.iSMID] = ShortMessage;
        }
        else
        {
            m_PlayerRoleData.sShortMessage.Add(ShortMessage.iSMID, ShortMessage);
        }
    }
    public void DeleteShortMessage(int dataID)
    {
        if (m_PlayerRoleData.sShortMessage.ContainsKey(dataID))
        {
            m_PlayerRoleData.sShortMessage.Remove(dataID);
        }
    }
    // 清除
    public void ClearShortMessage()
    {
        m_PlayerRoleData.sShortMessage.Clear();
    }

    //
    // ItemData API
    public int GetItemCount(int iDBFID)
    {
        // Three special IDs are mapped to role currencies instead of items: AP, money and
        // diamonds. Any other ID reads the item's count, or 0 when the item is not owned.
        if (iDBFID == (int)ENUM_EventCollection.ENUM_EventCollection_AP) //體力
        {
            return GetRole_AP();
        }
        else if (iDBFID == (int)ENUM_EventCollection.ENUM_EventCollection_Money) //金錢
        {
            return GetRole_Money();
        }
        else if (iDBFID == (int)ENUM_EventCollection.ENUM_EventCollection_Diamond) //鑽石
        {
            return GetRole_Diamond();
        }

        else if (m_PlayerRoleData.sItemData.ContainsKey(iDBFID))
        {
            return m_PlayerRoleData.sItemData[iDBFID].iCount;
        }

        return 0;
    }

    /// <summary>
    /// Returns null rather than throwing when the item is not owned.
    /// </summary>
    public S_ItemData GetItemData(int iDBFID)
    {
        if (m_PlayerRoleData.sItemData.ContainsKey(iDBFID))
        {
            return m_PlayerRoleData.sItemData[iDBFID];
        }
        return null;
    }

    public void UpdateItemData(S_ItemData ItemData)
    {
        if (m_PlayerRoleData.sItemData.ContainsKey(ItemData.iDBFID))
        {
            m_PlayerRoleData.sItemData[ItemData.iDBFID] = ItemData;
        }
        else
        {
            m_PlayerRoleData.sItemData.Add(ItemData.iDBFID, ItemData);
        }
    }
    public void DeleteItemData(int dataID)
    {
        if (m_PlayerRoleData.sItemData.ContainsKey(dataID))
        {
            m_PlayerRoleData.sItemData.Remove(dataID);
        }
    }
    // 清除
    public void ClearItemData()
    {
        m_PlayerRoleData.sItemData.Clear();
    }

    //
    // ExploreData API
    public int GetExploreData(int iDBFID)
    {
        if (m_PlayerRoleData.sExploreData.ContainsKey(iDBFID))
        {
            return m_PlayerRoleData.sExploreData[iDBFID];
        }
        return 0;
    }
    public void UpdateExploreData(int iDBFID, int iValue)
    {
        if (m_PlayerRoleData.sExploreData.ContainsKey(iDBFID))
        {
            m_PlayerRoleData.sExploreData[iDBFID] = iValue;
        }
        else
        {
            m_PlayerRoleData.sExploreData.Add(iDBFID, iValue);
        }
    }
    // 清除
    public void ClearExploreData()
    {
        m_PlayerRoleData.sExploreData.Clear();
    }

    //

    public S_FavorabilityData GetFavorabilityData(int iDBFID)
    {
        if (m_PlayerRoleData.sFavorabilityData.ContainsKey(iDBFID))
        {
            return m_PlayerRoleData.sFavorabilityData[iDBFID];
        }

        return null;
    }

    public void UpdateFavorabilityData(S_FavorabilityData sFavorabilityData)
    {
        if (m_PlayerRoleData.sFavorabilityData.ContainsKey(sFavorabilityData.iDBFID))
        {
            m_PlayerRoleData.sFavorabilityData[sFavorabilityData.iDBFID] = sFavorabilityData;
        }
        else
        {
            m_PlayerRoleData.sFavorabilityData.Add(sFavorabilityData.iDBFID, sFavorabilityData);
        }
    }

    public void ClearFavorabilityData()
    {
        m_PlayerRoleData.sFavorabilityData.Clear();
    }

    public int GetFavorabilityValue(int iDBFID)
    {
        if (m_PlayerRoleData.sFavorabilityData.ContainsKey(iDBFID))
        {
            return m_PlayerRoleData.sFavorabilityData[iDBFID].iValue;
        }
        return 0;
    }

    /// <summary>
    /// An NPC invite counts only when the stored invite day is non-zero and equals the role's
    /// current system year-day. A date of 0 means there is no invite.
    /// </summary>
    public bool CheckNpcInvite(int iDBFID)
    {
        if (!m_PlayerRoleData.sFavorabilityData.ContainsKey(iDBFID))
        {
            return false;
        }

        if (m_PlayerRoleData.sFavorabilityData[iDBFID].iInviteDate == 0)
        {
            return false;
        }

        if (m_PlayerRoleData.sFavorabilityData[iDBFID].iInviteDate != m_PlayerRoleData.sRoleBaseData.iSystemYearDay)
        {
            return false;
        }

        return true;
    }

    //

    public S_AchievementData GetAchievementData(ENUM_AchievementType emType)
    {
        if (m_PlayerRoleData.sAchievementData.ContainsKey(emType))
        {
            return m_PlayerRoleData.sAchievementData[emType];
        }
        return null;
    }

    public void UpdateAchievementData(S_AchievementData AchievementData)
    {
        if (m_PlayerRoleData.sAchievementData.ContainsKey(AchievementData.emType))
        {
            m_PlayerRoleData.sAchievementData[AchievementData.emType] = AchievementData;
        }
        else
        {
            m_PlayerRoleData.sAchievementData.Add(AchievementData.emType, AchievementData);
        }
    }
    public void DeleteAchievementData(ENUM_AchievementType emType)
    {
        if (m_PlayerRoleData.sAchievementData.ContainsKey(emType))
        {
            m_PlayerRoleData.sAchievementData.Remove(emType);
        }
    }
    // 清除
    public void ClearAchievementData()
    {
        m_PlayerRoleData.sAchievementData.Clear();
    }

    //
    // Leaderboard API

    public void DeleteLeaderboardType(ENUM_LeaderboardType emType)
    {
        // The list object for the type is emptied but kept, so references held elsewhere stay
        // valid. The refresh timestamp is removed, so GetLeaderboardRefreshTS returns 0
        // afterwards.
        if (m_PlayerRoleData.sLeaderboardList.ContainsKey(emType))
        {
            m_PlayerRoleData.sLeaderboardList[emType].sLeaderboardData.Clear();
        }

        if (m_PlayerRoleData.sLeaderboardRefreshTS.ContainsKey(emType))
        {
            m_PlayerRoleData.sLeaderboardRefreshTS.Remove(emType);
        }
    }

    /// <summary>
    /// Never returns null: a missing type is filled with an empty list, which is stored and
    /// returned. Reading a leaderboard therefore also registers it.
    /// </summary>
    public S_LeaderboardList GetLeaderboardList(ENUM_LeaderboardType emType)
    {
        if (m_PlayerRoleData.sLeaderboardList.ContainsKey(emType))
        {
            return m_PlayerRoleData.sLeaderboardList[emType];
        }
        m_PlayerRoleData.sLeaderboardList.Add(emType, new S_LeaderboardList());
        return m_PlayerRoleData.sLeaderboardList[emType];
    }

    public void UpdateLeaderboardList(ENUM_LeaderboardType emType, S_LeaderboardList sLeaderboardList)
    {
        if (m_PlayerRoleData.sLeaderboardList.ContainsKey(emType))
        {
            m_PlayerRoleData.sLeaderboardList[emType] = sLeaderboardList;
        }
        else
        {
            m_PlayerRoleData.sLeaderboardList.Add(emType, sLeaderboardList);
        }
    }

    /// <summary>
    /// Appends in arrival order and ignores a second entry for the same role ID. The first entry
    /// added ends up at index 0, which GetLeaderboardChampionAvatar treats as the champion.
    /// </summary>
    public void AddLeaderboardData(S_LeaderboardData sLeaderboardData)
    {
        S_LeaderboardList sLeaderboardList = GetLeaderboardList(sLeaderboardData.emType);
        if (sLeaderboardList == null)
            return;

        for (int i = 0; i < sLeaderboardList.sLeaderboardData.Count; i++)
        {
            if (sLeaderboardList.sLeaderboardData[i].iRoleID == sLeaderboardData.iRoleID)
                return;//已存在
        }
        sLeaderboardList.sLeaderboardData.Add(sLeaderboardData);
    }

    // Avatar

    public S_LeaderboardAvatar GetLeaderboardChampionAvatar(ENUM_LeaderboardType emType)
    {
        // The champion is whoever sits at index 0 of the stored list. The result is null when the
        // list is missing or empty, or when that role's avatar has not been fetched yet.
        if (m_PlayerRoleData.sLeaderboardList.ContainsKey(emType) && m_PlayerRoleData.sLeaderboardList[emType].sLeaderboardData.Count > 0)
        {
            int championID = m_PlayerRoleData.sLeaderboardList[emType].sLeaderboardData[0].iRoleID;
            return GetLeaderboardAvatar(championID);
        }
        return null;
    }
    public S_LeaderboardAvatar GetLeaderboardAvatar (int roleID)
    {
        if (m_PlayerRoleData.sLeaderboardAvatar.ContainsKey(roleID))
            return m_PlayerRoleData.sLeaderboardAvatar[roleID];
        return null;
    }

    public void UpdateLeaderboardAvatar(S_LeaderboardAvatar sLeaderboardAvatar)
    {
        if (m_PlayerRoleData.sLeaderboardAvatar.ContainsKey(sLeaderboardAvatar.iRoleID))
        {
            m_PlayerRoleData.sLeaderboardAvatar[sLeaderboardAvatar.iRoleID] = sLeaderboardAvatar;
        }
        else
        {
            m_PlayerRoleData.sLeaderboardAvatar.Add(sLeaderboardAvatar.iRoleID, sLeaderboardAvatar);
        } 
    }

    // Avatar

    public int GetLeaderboardAvatarLastRefreshTS(int roleID)
    {
        // Returns 0 for a role whose avatar has never been stored. The same value comes back for a
        // role that was stored with a refresh time of 0.
        if (m_PlayerRoleData.sLeaderboardAvatar.ContainsKey(roleID))
            return m_PlayerRoleData.sLeaderboardAvatar[roleID].iLastRefreshTS;
        return 0;
    }

    public int GetLeaderboardRefreshTS(ENUM_LeaderboardType emType)
    {
        if (m_PlayerRoleData.sLeaderboardRefreshTS.ContainsKey(emType))
        {
            return m_PlayerRoleData.sLeaderboardRefreshTS[emType];
        }
        return 0;
    }

    public void UpdateLeaderboardRefreshTS(ENUM_LeaderboardType emType, int iRefreshTS)
    {
        if (m_PlayerRoleData.sLeaderboardRefreshTS.ContainsKey(emType))
        {
            m_PlayerRoleData.sLeaderboardRefreshTS[emType] = iRefreshTS;
        }
        else
        {
            m_PlayerRoleData.sLeaderboardRefreshTS.Add(emType, iRefreshTS);
        }
    }

    //

    public void SetRoleSyncFinish()
    {
        // The flag is set before the message board loads, so code run during LoadData already sees
        // the sync as finished.
        m_PlayerRoleData.bRoleSyncFinish = true;
        SWDApplication.instance.messageBoardSystem.LoadData();
    }
    
    public bool CheckRoleSyncFinish()
    {
        return m_PlayerRoleData.bRoleSyncFinish;
    }

    //

    public int GetGameDbIdentity(int roleID)
    {
        // Integer division keeps the leading digits above the lowest seven. Example: 123456789 /
        // 10000000 = 12, and any ID below 10000000 gives 0.
        return roleID / 10000000;
    }

    /// <summary>
    /// Flag set by other systems and read back by whichever view shows the upgrade effect.
    /// Initialize clears it.
    /// </summary>
    bool m_showUpgradeEffect;
    public void SetIsShowUpgradeEffect(bool enable)
    {
        m_showUpgradeEffect = enable;
    }
    public bool IsShowUpgradeEffect()
    {
        return m_showUpgradeEffect;
    }

    /// <summary>
    /// The got-title effect flag and its title ID are always set together, and Initialize resets
    /// both.
    /// </summary>
    bool m_showGotTitleEffect;
    int m_showGotTitleID;
    public void SetIsShowGotTitleEffect(bool enable, int showGotTitleID)
    {
        m_showGotTitleEffect = enable;
        m_showGotTitleID = showGotTitleID;
    }
    public bool IsShowGotTitleEffect()
    {
        return m_showGotTitleEffect;
    }
    public int GetShowGotTitleID()
    {
        return m_showGotTitleID;
    }

    public int GetVIPLevel()
    {
        // When function switch 11 is 0, the VIP level reads as 0 whatever the stored level is.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_11) == 0)
            return 0;

        return m_PlayerRoleData.sRoleBaseData.iVipLevel;
    }

    public bool IsTopVIP()
    {
        // With function switch 11 off, every player counts as top VIP. Otherwise the VIP level
        // must reach define 14.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_11) == 0)
            return true;

        if (GetVIPLevel() >= SentenceManager.GetDefineValueInt(14))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds a random 32-bit value from the cryptographic generator. The modulo maps it to
    /// 0..899999998 and the offset shifts that to 100000000..999999998, so the result always has
    /// nine digits.
    /// </summary>
    static int CreateRandomAccountNumber()
    {
        byte[] bytes = new byte[4];
        RandomNumberGenerator rng = RandomNumberGenerator.Create();
        rng.GetBytes(bytes);
        return 100000000 + (int)(BitConverter.ToUInt32(bytes, 0) % 899999999u);
    }

    /// <summary>
    /// Joins a fixed prefix with three nine-digit numbers, so the ID always ends in 27 digits.
    /// </summary>
    public string Debud_CreateAccountID()
    {
        int num1 = CreateRandomAccountNumber();
        int num2 = CreateRandomAccountNumber();
        int num3 = CreateRandomAccountNumber();

        string accountID = "GALNEVIK_" + num1.ToString() + num2.ToString() + num3.ToString();

        return accountID;
    }

    /// <summary>
    /// Reuses the stored account ID, or creates and saves one when none is stored, so the same
    /// device keeps the same ID across runs. The login token is left empty, and the method always
    /// reports success.
    /// </summary>
    public bool Debug_LoginAuth()
    {
        string accountID = SWDApplication.instance.gsScript.WorldGetString(ENUM_WorldPrefsString.AccountID);
        if (accountID == string.Empty)
        {
            accountID = Debud_CreateAccountID();
            SWDApplication.instance.gsScript.WorldSetString(ENUM_WorldPrefsString.AccountID, accountID);
        }

        string token = string.Empty;

        SWDApplication.instance.tempDataSystem.strGuid = accountID;
        SWDApplication.instance.tempDataSystem.strToken = token;

        return true;
    }

    public int GetPortrait()
    {
        return m_PlayerRoleData.sRoleBaseData.iPortrait;
    }

    public int GetStarAgency()
    {
        return m_PlayerRoleData.sRoleBaseData.iStarAgency;
    }

    public int GetCraftLevel()
    {
        return m_PlayerRoleData.sRoleBaseData.iCraftLevel;
    }

    public int GetCraftExp()
    {
        return m_PlayerRoleData.sRoleBaseData.iCraftExp;
    }

    /// <summary>
    /// Returns a new list of the current keys. Callers can change the notice dictionary while
    /// walking this list without breaking enumeration.
    /// </summary>
    public List<int> GetNoticeGUIDs()
    {
        List<int> guids = new List<int>();

        foreach (int guid in m_PlayerRoleData.sNoticeData.Keys)
        {
            guids.Add(guid);
        }

        return guids;
    }

    /// <summary>
    /// Walks the filter table with its ordered cursor, which must be reset first so the walk starts
    /// from the first row. Rows with no primary text are skipped. The first row that matches
    /// anywhere in the name returns true.
    /// </summary>
    public bool CheckIllegalCharacter(string name)
    {
        int count = GameDataDB.StringFilterDB.GetDataSize();

        GameDataDB.StringFilterDB.ResetByOrder();
        for (int i = 0; i < count; i++)
        {
            S_StringFilter_Tmp tmp = GameDataDB.StringFilterDB.GetDataByOrder();

            if (tmp == null)
                continue;

            if (tmp.Name == null || tmp.Name.Length == 0)
                continue;

            if (SWDApplication.instance.roleSystem.StringIndexOf(name, tmp.Name, tmp.Name2, tmp.Name3) >= 0)
            {
                return true;
            }
        }

        return false;
    }
    //
    public int StringIndexOf(string source, string valueA, string valueB = null, string valueC = null)
    {
        if (source == null || valueA == null || source.Length == 0 || valueA.Length == 0)
            return -1;

        // An alternate whose length differs from valueA is dropped, because the loop below indexes
        // all three patterns with the same offset.
        if (valueB != null && valueA.Length != valueB.Length)
            valueB = null;

        if (valueC != null && valueA.Length != valueC.Length)
            valueC = null;

        // The starting point is the earliest case-insensitive hit of any pattern's first
        // character. The per-character comparison below uses Equals, which is case-sensitive, so a
        // hit found here can still fail to match.
        int indexObjA = source.IndexOf(valueA.Substring(0, 1), StringComparison.OrdinalIgnoreCase);
        int indexObjB = -1;
        int indexObjC = -1;

        if (valueB != null)
        {
            indexObjB = source.IndexOf(valueB.Substring(0, 1), StringComparison.OrdinalIgnoreCase);
        }

        if (valueC != null)
        {
            indexObjC = source.IndexOf(valueC.Substring(0, 1), StringComparison.OrdinalIgnoreCase);
        }

        if (indexObjA == -1 && indexObjB == -1 && indexObjC == -1)
            return -1;
        //
        int indexObj = indexObjA;

        if (indexObjB != -1)
        {
            if (indexObj == -1 || indexObjB < indexObj)
                indexObj = indexObjB;
        }

        if (indexObjC != -1)
        {
            if (indexObj == -1 || indexObjC < indexObj)
                indexObj = indexObjC;
        }
        //
        if (indexObj < 0)
            return -1;

        // The last start position that still leaves room for the whole pattern. When source is
        // shorter than valueA it is negative and the loop never runs.
        int maxCount = source.Length - valueA.Length;

        for (int i = indexObj; i <= maxCount; i++)
        {
            bool go = false;

            for (int j = 0; j < valueA.Length; j++)
            {
                string valueObj = source.Substring(i + j, 1);
                string valueObjA = valueA.Substring(j, 1);
                // An alternate that was dropped or never given is left as an empty string, and a
                // one-character slice of source never equals it, so it adds no matches.
                string valueObjB = string.Empty;

                if (valueB != null)
                {
                    valueObjB = valueB.Substring(j, 1);
                }

                string valueObjC = string.Empty;

                if (valueC != null)
                {
                    valueObjC = valueC.Substring(j, 1);
                }

                if (!valueObj.Equals(valueObjA) && !valueObj.Equals(valueObjB) && !valueObj.Equals(valueObjC))
                {
                    go = true;
                    break;
                }
            }

            if (!go)
            {
                return i;
            }
        }
        return -1;
    }
    //---- Test: Ping Server
    public int GetPingElapsedTime(string serial)
    {
        // The serial is the server-time tick count recorded when the ping was sent. Elapsed time
        // is server time now minus that, converted from 100 ns ticks to whole milliseconds.
        long ticks = 0;

        // A serial that is not a number is logged and reported as 0 ms instead of throwing.
        if (!Int64.TryParse(serial, out ticks))
        {
            SWDApplication.UniDebug("String could not be parsed.");
            return 0;
        }
        TimeSpan elapsed = new TimeSpan(S_Tools.GetServerDateTime().Ticks - ticks);
        return (int)elapsed.TotalMilliseconds;
    }

    /// <summary>
    /// Refills the text list of every UI_GMInput component under the GMTool object, or of none when
    /// that object is not in the scene. Lines come out in slot order and unwritten slots are
    /// skipped.
    /// </summary>
    public void UpdateGMToolMsg()
    {
        GameObject gmToolObj = GameObject.Find("GMTool");
        
        if (gmToolObj == null)
        {
            return;
        }

        Transform[] objs = gmToolObj.GetComponentsInChildren<Transform>();
        foreach (Transform obj in objs)
        {
            UI_GMInput gmLabel = obj.GetComponent<UI_GMInput>();
            
            if (gmLabel != null)
            {
                gmLabel.textList.Clear();
                for (int msgType = 0; msgType < (int)PingServerMsgType.PingServerMsgType_ChatServer_MemberSize; msgType++)
                {
                    if(m_sPingServerMsg.ContainsKey((PingServerMsgType)msgType))
                        gmLabel.textList.Add(m_sPingServerMsg[(PingServerMsgType)msgType]);
                }
            }
        }
    }

    /// <summary>
    /// Writes into the main-server "new" slot, so the next MainServerPingResult replaces this text.
    /// </summary>
    public void AddGMToolMsg(string strMsg)
    {
        m_sPingServerMsg[PingServerMsgType.PingServerMsgType_MainServer_New] = strMsg;
    }

    /// <summary>
    /// Records each gateway ping by its serial: 0 while waiting, then the measured milliseconds.
    /// The count shown in the messages covers every recorded ping, including ones still waiting.
    /// </summary>
    Dictionary<string, int> m_sPingGatewayServer = new Dictionary<string, int>();
    int m_iMaxPingGatewayServerTime = 0;

    /// <summary>
    /// Uses the server-time tick count as the serial. Dictionary.Add throws ArgumentException if a
    /// ping with the same tick string is already recorded.
    /// </summary>
    public void GatewayServerPing()
    {
        DateTime utcNow = S_Tools.GetServerDateTime();
        string serail = utcNow.Ticks.ToString();
        m_sPingGatewayServer.Add(serail, 0);
        JsonSlot_Account.Ping(serail);
    }

    /// <summary>
    /// The indexer set also accepts a serial that was never sent, adding it. The "new" line is
    /// always replaced, while the "max" line and its field change only when this time beats the
    /// largest so far.
    /// </summary>
    public void GatewayServerPingResult(string serial)
    {
        int time = GetPingElapsedTime(serial);
        m_sPingGatewayServer[serial] = time;
        
        string strMsg = "[G_New] [Count:" + m_sPingGatewayServer.Count + "] " + time + "(ms)";
        m_sPingServerMsg[PingServerMsgType.PingServerMsgType_GatewayServer_New] = strMsg;

        if (time > m_iMaxPingGatewayServerTime)
        {
            strMsg = "[G_Max] [Count:" + m_sPingGatewayServer.Count + "] " + time + "(ms)";
            m_sPingServerMsg[PingServerMsgType.PingServerMsgType_GatewayServer_Max] = strMsg;
            m_iMaxPingGatewayServerTime = time;
        }
        UpdateGMToolMsg();
    }

    /// <summary>
    /// Chat-server counterpart of the gateway records above, using the same serial and count rules.
    /// </summary>
    Dictionary<string, int> m_sPingChatServer = new Dictionary<string, int>();
    int m_iMaxPingChatServerTime = 0;

    public void ChatServerPing()
    {
        DateTime utcNow = S_Tools.GetServerDateTime();
        string serail = utcNow.Ticks.ToString();
        m_sPingChatServer.Add(serail, 0);
        JsonSlot_MessageBoard.Ping(serail);
    }

    /// <summary>
    /// Same flow as GatewayServerPingResult, writing the chat slots and the chat maximum.
    /// </summary>
    public void ChatServerPingResult(string serial)
    {
        int time = GetPingElapsedTime(serial);
        m_sPingChatServer[serial] = time;

        string strMsg = "[C_New] [Count:" + (m_sPingChatServer.Count) + "] " + time + "(ms)";
        m_sPingServerMsg[PingServerMsgType.PingServerMsgType_ChatServer_New] = strMsg;

        if (time > m_iMaxPingChatServerTime)
        {
            strMsg = "[C_Max] [Count:" + m_sPingChatServer.Count + "] " + time + "(ms)";
            m_sPingServerMsg[PingServerMsgType.PingServerMsgType_ChatServer_Max] = strMsg;
            m_iMaxPingChatServerTime = time;
        }
        UpdateGMToolMsg();
    }

    /// <summary>
    /// Main-server counterpart of the gateway records above.
    /// </summary>
    Dictionary<string, int> m_sPingMainServer = new Dictionary<string, int>();
    int m_iMaxPingMainServerTime = 0;

    public void MainServerPing()
    {
        DateTime utcNow = S_Tools.GetServerDateTime();
        string serail = utcNow.Ticks.ToString();
        m_sPingMainServer.Add(serail, 0);
        JsonSlot_ClientLogin.Ping(serail);
    }

    /// <summary>
    /// Same flow as GatewayServerPingResult, writing the main-server slots and maximum.
    /// </summary>
    public void MainServerPingResult(string serial)
    {
        int time = GetPingElapsedTime(serial);
        m_sPingMainServer[serial] = time;

        string strMsg = "[M_New] [Count:" + m_sPingMainServer.Count + "] " + time + "(ms)";
        m_sPingServerMsg[PingServerMsgType.PingServerMsgType_MainServer_New] = strMsg;

        if (time > m_iMaxPingMainServerTime)
        {
            strMsg = "[M_Max] [Count:" + m_sPingMainServer.Count + "] " + time + "(ms)";
            m_sPingServerMsg[PingServerMsgType.PingServerMsgType_MainServer_Max] = strMsg;
            m_iMaxPingMainServerTime = time;
        }
        UpdateGMToolMsg();
    }

    /// <summary>
    /// Sends one ping to each server in this order. The three serials are read from the server
    /// clock separately, so they can differ slightly.
    /// </summary>
    public void PingServer()
    {
        GatewayServerPing();
        ChatServerPing();
        MainServerPing();
    }

    DateTime m_NextAutoPingServer;
    int m_iAutoPingServerCooldown;

    /// <summary>
    /// Sets the interval in seconds. Zero or a negative value stops automatic pinging, and a
    /// positive value takes effect from the next update().
    /// </summary>
    public void AutoPingServer(int iSeconds)
    {
        m_iAutoPingServerCooldown = iSeconds;
    }

    public void OnTime_AutoPingServer()
    {
        if (m_iAutoPingServerCooldown <= 0)
        {
            return;
        }

        DateTime now = S_Tools.GetServerDateTime();

        if (now < m_NextAutoPingServer)
        {
            return;
        }
        // The next ping is scheduled from now, not from the last scheduled time, so a late frame
        // pushes later pings back instead of firing several to catch up.
        m_NextAutoPingServer = now.AddSeconds(m_iAutoPingServerCooldown);
        PingServer();
    }

    /// <summary>
    /// VIP reward claims are bit positions in the role's reward flag container.
    /// </summary>
    public bool CheckVipRewardGot(int i)
    {
        return m_PlayerRoleData.sRoleBaseData.sVIPRewardFlag.GetFlag(i);
    }

    public int GetNoticeFinishGroupCount(ENUM_NoticeTargetGroup emGroup)
    {
        return m_PlayerRoleData.GetNoticeFinishGroupCount(emGroup);
    }


    //

    public int GetWorkPersonalBest(ENUM_WorkPersonalBestType type)
    {
         // The enum value indexes the personal-best array. Values outside it read 0 here and are
         // ignored by the setter.
         if ((int)type < 0 || (int)type >= m_PlayerRoleData.iWorkPersonalBest.Length)
        {
            return 0;
        }
        return m_PlayerRoleData.iWorkPersonalBest[(int)type];
    }

    public void SetWorkPersonalBest(ENUM_WorkPersonalBestType type, int score)
    {
        if ((int)type < 0 || (int)type >= m_PlayerRoleData.iWorkPersonalBest.Length)
        {
            return ;
        }
        m_PlayerRoleData.iWorkPersonalBest[(int)type] = score;
    }

    /// <summary>
    /// The last decimal digit of the ID selects the personal-best type. Example: 2043 gives type 3.
    /// ID 0 gives 0 without a lookup. A negative ID gives a negative digit, which the bounds check
    /// turns into 0.
    /// </summary>
    public int GetWorkPersonalBest(int DBFID)
    {
        if (DBFID == 0)
        {
            return 0;
        }
        else
        {
            int group = DBFID % 10;
            ENUM_WorkPersonalBestType type = (ENUM_WorkPersonalBestType)group;
            return GetWorkPersonalBest(type);
        }
    }

    //

    public int GetNoticePersonalBest(ENUM_NoticePersonalBestType type)
    {
        // Same bounds rule as the work personal bests: out-of-range types read 0 and are not
        // written.
        if ((int)type < 0 || (int)type >= m_PlayerRoleData.iNoticePersonalBest.Length)
        {
            return 0;
        }
        return m_PlayerRoleData.iNoticePersonalBest[(int)type];
    }

    public void SetNoticePersonalBest(ENUM_NoticePersonalBestType type, int score)
    {
        if ((int)type < 0 || (int)type >= m_PlayerRoleData.iNoticePersonalBest.Length)
        {
            return;
        }
        m_PlayerRoleData.iNoticePersonalBest[(int)type] = score;
    }
}
