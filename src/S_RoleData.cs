using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Client-side store for one player's role. Collections start empty. The slot lists and the
/// operational reward slots are filled in Init, which the constructor calls.
/// </summary>
public class S_RoleData
{
    //Define                                        
    public bool                                         bRoleSyncFinish;                //玩家角色資料同步

    public int                                          iRoleID;                        //RoleID    
    public S_Flag_4096                                  sEventFlag;                     //事件通知旗標, 記得Initial要給予爭取的長度值    
    public S_Flag_4096                                  sNoticeFlag;                    //派遣中紀錄旗標, 記得Initial要給予爭取的長度值
    public S_RoleBaseData                               sRoleBaseData = new S_RoleBaseData();   //玩家角色基本資訊    
    public Dictionary<int, S_ClothesData>               sClothesData = new Dictionary<int, S_ClothesData>();    //衣物資料, 只有持有時才會紀錄
    public List<S_RewardData>                           sRewardData = new List<S_RewardData>();                 //獎勵清單
    public Dictionary<int, S_SocialData>                sFriendData = new Dictionary<int, S_SocialData>();              //好友名單
    public Dictionary<int, S_SocialData>                sApplyData = new Dictionary<int, S_SocialData>();               //申請名單    
    /// <summary>
    /// Client view of the outfit slots; SetOutfitData keeps it equal to sOutfitDataForSrver.
    /// </summary>
    public List<int>                                    sOutfitData = new List<int>();  //造型部位衣物              //For Client
    public List<int>                                    sWearData = new List<int>();    //穿戴部位衣物              //For Client
    public List<int>                                    sSalonData = new List<int>();   //Salon部位衣物
    public Dictionary<int, S_ClothesStorageSlot>        sOutfitStorage = new Dictionary<int, S_ClothesStorageSlot>();   //Outfit Storage
    public Dictionary<int, S_ClothesStorageSlot>        sWearStorage = new Dictionary<int, S_ClothesStorageSlot>();     //Wear Storage        
    public Dictionary<int, S_QuestData>                 sQuestData = new Dictionary<int, S_QuestData>();                //任務資料
    public Dictionary<int, S_NoticeData>                sNoticeData = new Dictionary<int, S_NoticeData>(); //公告資料
    public Dictionary<int, S_CloseUpData>               sCloseUpData = new Dictionary<int, S_CloseUpData>();//劇情對話皆已觀看資料    
    public Dictionary<int, S_OfflineMessage>            sOfflineMessage = new Dictionary<int, S_OfflineMessage>();//離線訊息公告
    public Dictionary<int, S_AwardsData>                sAwardsData = new Dictionary<int, S_AwardsData>();              //獎盃資料    
    public Dictionary<int, S_ShortMessage>              sShortMessage = new Dictionary<int, S_ShortMessage>();          //短訊息清單
    public Dictionary<int, S_ItemData>                  sItemData = new Dictionary<int, S_ItemData>();                  //道具資訊
    public Dictionary<int, int>                         sExploreData = new Dictionary<int, int>();                      //探險地完成資訊
    public Dictionary<int, S_FavorabilityData>          sFavorabilityData = new Dictionary<int, S_FavorabilityData>();   //角色好感度
    public Dictionary<ENUM_AchievementType, S_AchievementData>      sAchievementData = new Dictionary<ENUM_AchievementType, S_AchievementData>();   //成就額外資料紀錄資料
    public Dictionary<ENUM_LeaderboardType, S_LeaderboardList>      sLeaderboardList = new Dictionary<ENUM_LeaderboardType, S_LeaderboardList>();   //四類排行榜的cache
    public Dictionary<int, S_LeaderboardAvatar>         sLeaderboardAvatar = new Dictionary<int, S_LeaderboardAvatar>();                                //排行榜formatter 資料的cache, 角色頭像
    public Dictionary<ENUM_LeaderboardType, int>        sLeaderboardRefreshTS = new Dictionary<ENUM_LeaderboardType, int>();                            //每個排行榜last refresh time    
    /// <summary>
    /// Indexed by casting ENUM_OperationalRewardType to int, one element per value below ENUM_Max,
    /// each created in Init.
    /// </summary>
    public S_OperationalReward[]                        sORData = new S_OperationalReward[(int)ENUM_OperationalRewardType.ENUM_Max];            //營運活動資料
    /// <summary>
    /// Indexed by ENUM_WorkPersonalBestType cast to int.
    /// </summary>
    public int[]                                        iWorkPersonalBest = new int[(int)ENUM_WorkPersonalBestType.ENUM_WorkPersonalBestType_Max];                                   //個人小遊戲最佳記錄
    /// <summary>
    /// Indexed by ENUM_NoticePersonalBestType cast to int.
    /// </summary>
    public int[]                                        iNoticePersonalBest = new int[(int)ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Max];                           //個人小遊戲最佳記錄

    //For Service
    public List<int> sOutfitDataForSrver = new List<int>();  //造型部位衣物              //For Service
    public List<int> sWearDataForSrver = new List<int>();    //穿戴部位衣物              //For Service

    public S_RoleData()
    {
        Init();
    }
    
    //Function    
    public void Init()
    {
        // Init appends to the slot lists rather than clearing them, so it expects them empty, as
        // they are when the constructor calls it.
        iRoleID = 0;
        // Outfit and wear lists both get ENUM_WearPosition_Max entries. Client and server copies are
        // filled together so their lengths match, since SetOutfitData and SetWearData check
        // against both. 0 marks an empty slot; the debug dumps skip it.
        for (int i = 0; i < (int)ENUM_WearPosition.ENUM_WearPosition_Max; i++)
        {
            int iTestDBFID = 0; 
            sOutfitData.Add(iTestDBFID);
            sOutfitDataForSrver.Add(iTestDBFID);
        }
        SWDApplication.UniDebug("sOutfitData count : " + sOutfitData.Count);

        for (int i = 0; i < (int)ENUM_WearPosition.ENUM_WearPosition_Max; i++)
        {
            int iTestDBFID = 0;
            sWearData.Add(iTestDBFID);
            sWearDataForSrver.Add(iTestDBFID);
        }
        SWDApplication.UniDebug("sWearData count : " + sWearData.Count);

        //沙龍格數固定為7格
        for (int i = 0; i < (int)ENUM_SalonPosition.ENUM_SalonPosition_Max; i++)
        {
            int iTestDBFID = 0; 
            sSalonData.Add(iTestDBFID);
        }
        SWDApplication.UniDebug("sSalonData count : " + sSalonData.Count);

        sEventFlag = new S_Flag_4096();
        sNoticeFlag = new S_Flag_4096();

        // Every slot gets an object here; SetOperationalReward and ClearOperationalReward write
        // into these and never create them.
        for (int i = 0; i < (int)ENUM_OperationalRewardType.ENUM_Max; i++)
        {
            sORData[i] = new S_OperationalReward();
        }

        // New arrays already start at zero; these loops matter only when Init runs on an existing
        // instance.
        for (int i = 0; i < iWorkPersonalBest.Length; i++)
        {
            iWorkPersonalBest[i] = 0;
        }

        for (int i = 0; i < iNoticePersonalBest.Length; i++)
        {
            iNoticePersonalBest[i] = 0;
        }
    }

    /// <summary>
    /// Adds or replaces the entry keyed by the clothes' iDBFID; a repeated ID overwrites the older
    /// data.
    /// </summary>
    public void SetClothesData(S_ClothesData clothesData)
    {
        if (sClothesData.ContainsKey(clothesData.iDBFID))
        {
            sClothesData[clothesData.iDBFID] = clothesData;
        }
        else
        {
            S_ClothesData tmpData = new S_ClothesData();
            tmpData = clothesData;
            sClothesData.Add(clothesData.iDBFID, tmpData);
        }
        SWDApplication.UniDebug("Update Clothes Data : " + clothesData.iDBFID + " : " + clothesData.iTime);
    }

    /// <summary>
    /// An unknown ID returns silently. The log line is written only when something was actually
    /// removed.
    /// </summary>
    public void DelClothesData(int guid)
    {
        if (sClothesData.ContainsKey(guid))
        {
            sClothesData.Remove(guid);
        }
        else
        {
            return;
        }

        SWDApplication.UniDebug("Delete Clothes Data : " + guid);
    }

    /// <summary>
    /// Friends are keyed by iTargetRoleID, so DelFriendData takes a target role ID.
    /// </summary>
    public void SetFriendData(S_SocialData socialData)
    {
        if (sFriendData.ContainsKey(socialData.iTargetRoleID))
        {
            sFriendData[socialData.iTargetRoleID] = socialData;
        }
        else
        {
            sFriendData.Add(socialData.iTargetRoleID, socialData);
        }
    }

    public void DelFriendData(int guid)
    {
        if (sFriendData.ContainsKey(guid))
        {
            sFriendData.Remove(guid);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Applications are keyed by iID, not by iTargetRoleID as friends are, so DelApplyData needs
    /// that iID.
    /// </summary>
    public void UpdateApplyData(S_SocialData socialData)
    {
        if (sApplyData.ContainsKey(socialData.iID))
        {
            sApplyData[socialData.iID] = socialData;
        }
        else
        {
            sApplyData.Add(socialData.iID, socialData);
        }
    }

    public void DelApplyData(int id)
    {
        if (sApplyData.ContainsKey(id))
        {
            sApplyData.Remove(id);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Appends without looking for an existing serial, so the same reward can be listed twice.
    /// </summary>
    public void SetRewardData(S_RewardData rewardData)
    {
        sRewardData.Add(rewardData);
    }

    /// <summary>
    /// With no matching serial the list is left unchanged and nothing is reported.
    /// </summary>
    public void DelRewardData(string uiSerial)
    {
        foreach (S_RewardData rewarData in sRewardData)
        {
            if (rewarData.ui64Serial.Equals(uiSerial))
            {
                sRewardData.Remove(rewarData);
                // Returning right after Remove is required, because the foreach would throw
                // InvalidOperationException on the changed list. Only the first match is removed;
                // duplicates stay.
                return;
            }
        }
    }

    /// <summary>
    /// Returns the live list, not a copy. Any image other than Outfit gives sWearData.
    /// </summary>
    public List<int> GetDress()
    {
        if (sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Outfit)
        {
            return sOutfitData;
        }
        return sWearData;
    }

    /// <summary>
    /// Unlike the overload above, a non-Outfit image returns the avatar system's defaultWearData,
    /// not this role's sWearData.
    /// </summary>
    public List<int> GetDress(ENUM_ClothesImage clothesImage)
    {
        if (clothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Outfit)
        {
            return sOutfitData;
        }
        else
        {
            return SWDApplication.instance.avatarSystem.defaultWearData;
        }
    }

    /// <summary>
    /// Writes the client and server copies together. Only the upper bound is checked, so callers
    /// must pass a non-negative position; a negative one throws ArgumentOutOfRangeException from
    /// the List indexer.
    /// </summary>
    public void SetOutfitData(int wearPosition, int clothesDBFID)
    {
        if (wearPosition >= sOutfitData.Count || wearPosition >= sOutfitDataForSrver.Count)
        {
            SWDApplication.UniDebug(" 超出造型部位列舉範圍");
            return;
        }
        sOutfitData[wearPosition] = clothesDBFID;
        sOutfitDataForSrver[wearPosition] = clothesDBFID;
    }

    public void SetWearData(int wearPosition, int clothesDBFID)
    {
        if (wearPosition >= sWearData.Count || wearPosition >= sWearDataForSrver.Count)
        {
            SWDApplication.UniDebug(" 超出穿戴部位列舉範圍");
            return;
        }
        sWearData[wearPosition] = clothesDBFID;
        sWearDataForSrver[wearPosition] = clothesDBFID;
    }

    /// <summary>
    /// Salon data has no server copy, so only one list is written.
    /// </summary>
    public void SetSalonData(int salonPosition, int clothesDBFID)
    {
        if (salonPosition >= sSalonData.Count)
        {
            SWDApplication.UniDebug(" 超出沙龍位列舉範圍");
            return;
        }
        sSalonData[salonPosition] = clothesDBFID;
    }

    /// <summary>
    /// Stores up to 20 clothing IDs and a name in the outfit slot keyed by iSlot. A null ID array
    /// skips the whole call, name included.
    /// </summary>
    public void SetOutfitStorage(int iSlot, int[] sClothesDBFID, string storageName)
    {
        if (sClothesDBFID == null)
        {
            return;
        }

        // An existing slot is updated in place, and its iSlot stays as it was.
        if (sOutfitStorage.ContainsKey(iSlot))
        {
            S_ClothesStorageSlot clothesStorageSlot = sOutfitStorage[iSlot];
            int loopCount = sClothesDBFID.Length;
            // At most 20 IDs are copied and longer arrays are cut off. A shorter array overwrites
            // only its own length, so an existing slot keeps its old IDs past that point. The
            // slot's array must hold at least 20 entries.
            if (loopCount > 20)
            {
                loopCount = 20;
            }

            for (int i = 0; i < loopCount; i++)
            {
                clothesStorageSlot.sClothesDBFID[i] = sClothesDBFID[i];
            }
            clothesStorageSlot.strName = storageName;
        }
        else
        {
            S_ClothesStorageSlot clothesStorageSlot = new S_ClothesStorageSlot();
            clothesStorageSlot.iSlot = iSlot;
            clothesStorageSlot.strName = storageName;
            int loopCount = sClothesDBFID.Length;
            if (loopCount > 20)
            {
                loopCount = 20;
            }

            for (int i = 0; i < loopCount; i++)
            {
                clothesStorageSlot.sClothesDBFID[i] = sClothesDBFID[i];
            }
            sOutfitStorage.Add(iSlot, clothesStorageSlot);
        }
    }

    /// <summary>
    /// Same rules as SetOutfitStorage: null skips everything, at most 20 IDs, and an existing slot
    /// is updated in place.
    /// </summary>
    public void SetWearStorage(int iSlot, int[] sClothesDBFID, string storageName)
    {
        if (sClothesDBFID == null)
        {
            return;
        }

        if (sWearStorage.ContainsKey(iSlot))
        {
            S_ClothesStorageSlot clothesStorageSlot = sWearStorage[iSlot];
            clothesStorageSlot.strName = storageName;
            int loopCount = sClothesDBFID.Length;
            if (loopCount > 20)
            {
                loopCount = 20;
            }

            for (int i = 0; i < loopCount; i++)
            {
                clothesStorageSlot.sClothesDBFID[i] = sClothesDBFID[i];
            }
        }
        else
        {
            S_ClothesStorageSlot clothesStorageSlot = new S_ClothesStorageSlot();
            clothesStorageSlot.iSlot = iSlot;
            clothesStorageSlot.strName = storageName;
            int loopCount = sClothesDBFID.Length;
            if (loopCount > 20)
            {
                loopCount = 20;
            }

            for (int i = 0; i < loopCount; i++)
            {
                clothesStorageSlot.sClothesDBFID[i] = sClothesDBFID[i];
            }
            sWearStorage.Add(iSlot, clothesStorageSlot);
        }
    }
    
    /// <summary>
    /// Job IDs follow one pattern. First digit: 1 for wage jobs, 2 for training jobs. Second digit:
    /// world 1 to 5. Last two digits: 00 to 07. Any other ID records nothing and returns false. A
    /// new job needs a case here and in GetWorkFinishCount, and for wage jobs in both star methods
    /// too.
    /// </summary>
    public bool AddWorkFinishCount(int iDBFID)
    {
        switch (iDBFID)
        {
            //World 1
            case 1100: return sRoleBaseData.sWorkWageLv1.Add(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1100);
            case 1101: return sRoleBaseData.sWorkWageLv1.Add(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1101);
            case 1102: return sRoleBaseData.sWorkWageLv1.Add(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1102);
            case 1103: return sRoleBaseData.sWorkWageLv1.Add(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1103);
            case 1104: return sRoleBaseData.sWorkWageLv1.Add(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1104);
            case 1105: return sRoleBaseData.sWorkWageLv1.Add(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1105);
            case 1106: return sRoleBaseData.sWorkWageLv1.Add(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1106);
            case 1107: return sRoleBaseData.sWorkWageLv1.Add(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1107);
          
            //World 2
            case 1200: return sRoleBaseData.sWorkWageLv2.Add(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1200);
            case 1201: return sRoleBaseData.sWorkWageLv2.Add(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1201);
            case 1202: return sRoleBaseData.sWorkWageLv2.Add(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1202);
            case 1203: return sRoleBaseData.sWorkWageLv2.Add(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1203);
            case 1204: return sRoleBaseData.sWorkWageLv2.Add(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1204);
            case 1205: return sRoleBaseData.sWorkWageLv2.Add(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1205);
            case 1206: return sRoleBaseData.sWorkWageLv2.Add(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1206);
            case 1207: return sRoleBaseData.sWorkWageLv2.Add(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1207);

            //World 3
            case 1300: return sRoleBaseData.sWorkWageLv3.Add(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1300);
            case 1301: return sRoleBaseData.sWorkWageLv3.Add(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1301);
            case 1302: return sRoleBaseData.sWorkWageLv3.Add(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1302);
            case 1303: return sRoleBaseData.sWorkWageLv3.Add(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1303);
            case 1304: return sRoleBaseData.sWorkWageLv3.Add(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1304);
            case 1305: return sRoleBaseData.sWorkWageLv3.Add(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1305);
            case 1306: return sRoleBaseData.sWorkWageLv3.Add(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1306);
            case 1307: return sRoleBaseData.sWorkWageLv3.Add(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1307);

            //World 4
            case 1400: return sRoleBaseData.sWorkWageLv4.Add(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1400);
            case 1401: return sRoleBaseData.sWorkWageLv4.Add(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1401);
            case 1402: return sRoleBaseData.sWorkWageLv4.Add(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1402);
            case 1403: return sRoleBaseData.sWorkWageLv4.Add(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1403);
            case 1404: return sRoleBaseData.sWorkWageLv4.Add(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1404);
            case 1405: return sRoleBaseData.sWorkWageLv4.Add(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1405);
            case 1406: return sRoleBaseData.sWorkWageLv4.Add(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1406);
            case 1407: return sRoleBaseData.sWorkWageLv4.Add(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1407);

            //World 5
            case 1500: return sRoleBaseData.sWorkWageLv5.Add(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1500);
            case 1501: return sRoleBaseData.sWorkWageLv5.Add(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1501);
            case 1502: return sRoleBaseData.sWorkWageLv5.Add(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1502);
            case 1503: return sRoleBaseData.sWorkWageLv5.Add(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1503);
            case 1504: return sRoleBaseData.sWorkWageLv5.Add(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1504);
            case 1505: return sRoleBaseData.sWorkWageLv5.Add(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1505);
            case 1506: return sRoleBaseData.sWorkWageLv5.Add(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1506);
            case 1507: return sRoleBaseData.sWorkWageLv5.Add(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1507);

            //World 1
            case 2100: return sRoleBaseData.sWorkTrainLv1.Add(ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2100);
            case 2101: return sRoleBaseData.sWorkTrainLv1.Add(ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2101);
            case 2102: return sRoleBaseData.sWorkTrainLv1.Add(ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2102);
            case 2103: return sRoleBaseData.sWorkTrainLv1.Add(ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2103);
            case 2104: return sRoleBaseData.sWorkTrainLv1.Add(ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2104);
            case 2105: return sRoleBaseData.sWorkTrainLv1.Add(ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2105);
            case 2106: return sRoleBaseData.sWorkTrainLv1.Add(ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2106);
            case 2107: return sRoleBaseData.sWorkTrainLv1.Add(ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2107);

            //World 2
            case 2200: return sRoleBaseData.sWorkTrainLv2.Add(ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2200);
            case 2201: return sRoleBaseData.sWorkTrainLv2.Add(ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2201);
            case 2202: return sRoleBaseData.sWorkTrainLv2.Add(ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2202);
            case 2203: return sRoleBaseData.sWorkTrainLv2.Add(ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2203);
            case 2204: return sRoleBaseData.sWorkTrainLv2.Add(ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2204);
            case 2205: return sRoleBaseData.sWorkTrainLv2.Add(ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2205);
            case 2206: return sRoleBaseData.sWorkTrainLv2.Add(ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2206);
            case 2207: return sRoleBaseData.sWorkTrainLv2.Add(ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2207);

            //World 3
            case 2300: return sRoleBaseData.sWorkTrainLv3.Add(ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2300);
            case 2301: return sRoleBaseData.sWorkTrainLv3.Add(ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2301);
            case 2302: return sRoleBaseData.sWorkTrainLv3.Add(ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2302);
            case 2303: return sRoleBaseData.sWorkTrainLv3.Add(ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2303);
            case 2304: return sRoleBaseData.sWorkTrainLv3.Add(ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2304);
            case 2305: return sRoleBaseData.sWorkTrainLv3.Add(ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2305);
            case 2306: return sRoleBaseData.sWorkTrainLv3.Add(ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2306);
            case 2307: return sRoleBaseData.sWorkTrainLv3.Add(ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2307);

            //World 4
            case 2400: return sRoleBaseData.sWorkTrainLv4.Add(ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2400);
            case 2401: return sRoleBaseData.sWorkTrainLv4.Add(ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2401);
            case 2402: return sRoleBaseData.sWorkTrainLv4.Add(ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2402);
            case 2403: return sRoleBaseData.sWorkTrainLv4.Add(ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2403);
            case 2404: return sRoleBaseData.sWorkTrainLv4.Add(ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2404);
            case 2405: return sRoleBaseData.sWorkTrainLv4.Add(ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2405);
            case 2406: return sRoleBaseData.sWorkTrainLv4.Add(ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2406);
            case 2407: return sRoleBaseData.sWorkTrainLv4.Add(ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2407);

            //World 5
            case 2500: return sRoleBaseData.sWorkTrainLv5.Add(ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2500);
            case 2501: return sRoleBaseData.sWorkTrainLv5.Add(ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2501);
            case 2502: return sRoleBaseData.sWorkTrainLv5.Add(ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2502);
            case 2503: return sRoleBaseData.sWorkTrainLv5.Add(ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2503);
            case 2504: return sRoleBaseData.sWorkTrainLv5.Add(ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2504);
            case 2505: return sRoleBaseData.sWorkTrainLv5.Add(ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2505);
            case 2506: return sRoleBaseData.sWorkTrainLv5.Add(ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2506);
            case 2507: return sRoleBaseData.sWorkTrainLv5.Add(ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2507);
        }
        return false;
    }

    public int GetWorkFinishCount(int iDBFID)
    {
        switch (iDBFID)
        {
            //World 1
            case 1100: return sRoleBaseData.sWorkWageLv1.Get(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1100);
            case 1101: return sRoleBaseData.sWorkWageLv1.Get(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1101);
            case 1102: return sRoleBaseData.sWorkWageLv1.Get(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1102);
            case 1103: return sRoleBaseData.sWorkWageLv1.Get(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1103);
            case 1104: return sRoleBaseData.sWorkWageLv1.Get(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1104);
            case 1105: return sRoleBaseData.sWorkWageLv1.Get(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1105);
            case 1106: return sRoleBaseData.sWorkWageLv1.Get(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1106);
            case 1107: return sRoleBaseData.sWorkWageLv1.Get(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1107);
          
            //World 2
            case 1200: return sRoleBaseData.sWorkWageLv2.Get(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1200);
            case 1201: return sRoleBaseData.sWorkWageLv2.Get(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1201);
            case 1202: return sRoleBaseData.sWorkWageLv2.Get(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1202);
            case 1203: return sRoleBaseData.sWorkWageLv2.Get(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1203);
            case 1204: return sRoleBaseData.sWorkWageLv2.Get(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1204);
            case 1205: return sRoleBaseData.sWorkWageLv2.Get(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1205);
            case 1206: return sRoleBaseData.sWorkWageLv2.Get(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1206);
            case 1207: return sRoleBaseData.sWorkWageLv2.Get(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1207);

            //World 3
            case 1300: return sRoleBaseData.sWorkWageLv3.Get(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1300);
            case 1301: return sRoleBaseData.sWorkWageLv3.Get(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1301);
            case 1302: return sRoleBaseData.sWorkWageLv3.Get(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1302);
            case 1303: return sRoleBaseData.sWorkWageLv3.Get(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1303);
            case 1304: return sRoleBaseData.sWorkWageLv3.Get(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1304);
            case 1305: return sRoleBaseData.sWorkWageLv3.Get(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1305);
            case 1306: return sRoleBaseData.sWorkWageLv3.Get(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1306);
            case 1307: return sRoleBaseData.sWorkWageLv3.Get(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1307);

            //World 4
            case 1400: return sRoleBaseData.sWorkWageLv4.Get(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1400);
            case 1401: return sRoleBaseData.sWorkWageLv4.Get(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1401);
            case 1402: return sRoleBaseData.sWorkWageLv4.Get(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1402);
            case 1403: return sRoleBaseData.sWorkWageLv4.Get(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1403);
            case 1404: return sRoleBaseData.sWorkWageLv4.Get(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1404);
            case 1405: return sRoleBaseData.sWorkWageLv4.Get(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1405);
            case 1406: return sRoleBaseData.sWorkWageLv4.Get(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1406);
            case 1407: return sRoleBaseData.sWorkWageLv4.Get(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1407);

            //World 5
            case 1500: return sRoleBaseData.sWorkWageLv5.Get(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1500);
            case 1501: return sRoleBaseData.sWorkWageLv5.Get(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1501);
            case 1502: return sRoleBaseData.sWorkWageLv5.Get(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1502);
            case 1503: return sRoleBaseData.sWorkWageLv5.Get(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1503);
            case 1504: return sRoleBaseData.sWorkWageLv5.Get(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1504);
            case 1505: return sRoleBaseData.sWorkWageLv5.Get(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1505);
            case 1506: return sRoleBaseData.sWorkWageLv5.Get(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1506);
            case 1507: return sRoleBaseData.sWorkWageLv5.Get(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1507);

            //World 1
            case 2100: return sRoleBaseData.sWorkTrainLv1.Get(ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2100);
            case 2101: return sRoleBaseData.sWorkTrainLv1.Get(ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2101);
            case 2102: return sRoleBaseData.sWorkTrainLv1.Get(ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2102);
            case 2103: return sRoleBaseData.sWorkTrainLv1.Get(ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2103);
            case 2104: return sRoleBaseData.sWorkTrainLv1.Get(ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2104);
            case 2105: return sRoleBaseData.sWorkTrainLv1.Get(ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2105);
            case 2106: return sRoleBaseData.sWorkTrainLv1.Get(ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2106);
            case 2107: return sRoleBaseData.sWorkTrainLv1.Get(ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2107);

            //World 2
            case 2200: return sRoleBaseData.sWorkTrainLv2.Get(ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2200);
            case 2201: return sRoleBaseData.sWorkTrainLv2.Get(ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2201);
            case 2202: return sRoleBaseData.sWorkTrainLv2.Get(ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2202);
            case 2203: return sRoleBaseData.sWorkTrainLv2.Get(ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2203);
            case 2204: return sRoleBaseData.sWorkTrainLv2.Get(ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2204);
            case 2205: return sRoleBaseData.sWorkTrainLv2.Get(ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2205);
            case 2206: return sRoleBaseData.sWorkTrainLv2.Get(ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2206);
            case 2207: return sRoleBaseData.sWorkTrainLv2.Get(ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2207);

            //World 3
            case 2300: return sRoleBaseData.sWorkTrainLv3.Get(ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2300);
            case 2301: return sRoleBaseData.sWorkTrainLv3.Get(ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2301);
            case 2302: return sRoleBaseData.sWorkTrainLv3.Get(ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2302);
            case 2303: return sRoleBaseData.sWorkTrainLv3.Get(ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2303);
            case 2304: return sRoleBaseData.sWorkTrainLv3.Get(ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2304);
            case 2305: return sRoleBaseData.sWorkTrainLv3.Get(ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2305);
            case 2306: return sRoleBaseData.sWorkTrainLv3.Get(ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2306);
            case 2307: return sRoleBaseData.sWorkTrainLv3.Get(ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2307);

            //World 4
            case 2400: return sRoleBaseData.sWorkTrainLv4.Get(ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2400);
            case 2401: return sRoleBaseData.sWorkTrainLv4.Get(ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2401);
            case 2402: return sRoleBaseData.sWorkTrainLv4.Get(ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2402);
            case 2403: return sRoleBaseData.sWorkTrainLv4.Get(ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2403);
            case 2404: return sRoleBaseData.sWorkTrainLv4.Get(ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2404);
            case 2405: return sRoleBaseData.sWorkTrainLv4.Get(ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2405);
            case 2406: return sRoleBaseData.sWorkTrainLv4.Get(ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2406);
            case 2407: return sRoleBaseData.sWorkTrainLv4.Get(ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2407);

            //World 5
            case 2500: return sRoleBaseData.sWorkTrainLv5.Get(ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2500);
            case 2501: return sRoleBaseData.sWorkTrainLv5.Get(ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2501);
            case 2502: return sRoleBaseData.sWorkTrainLv5.Get(ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2502);
            case 2503: return sRoleBaseData.sWorkTrainLv5.Get(ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2503);
            case 2504: return sRoleBaseData.sWorkTrainLv5.Get(ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2504);
            case 2505: return sRoleBaseData.sWorkTrainLv5.Get(ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2505);
            case 2506: return sRoleBaseData.sWorkTrainLv5.Get(ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2506);
            case 2507: return sRoleBaseData.sWorkTrainLv5.Get(ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2507);
        }
        // Unknown IDs read as 0, which looks the same as a job never finished.
        return 0;
    }

    /// <summary>
    /// Star ratings exist only for wage jobs 1100 to 1507. A training job ID stores nothing and
    /// returns false.
    /// </summary>
    public bool SetWorkStarCount(int iDBFID, int iValue)
    {
        switch (iDBFID)
        {
            //World 1
            case 1100: return sRoleBaseData.sWorkWageLv1_Star.Set(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1100, iValue);
            case 1101: return sRoleBaseData.sWorkWageLv1_Star.Set(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1101, iValue);
            case 1102: return sRoleBaseData.sWorkWageLv1_Star.Set(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1102, iValue);
            case 1103: return sRoleBaseData.sWorkWageLv1_Star.Set(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1103, iValue);
            case 1104: return sRoleBaseData.sWorkWageLv1_Star.Set(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1104, iValue);
            case 1105: return sRoleBaseData.sWorkWageLv1_Star.Set(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1105, iValue);
            case 1106: return sRoleBaseData.sWorkWageLv1_Star.Set(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1106, iValue);
            case 1107: return sRoleBaseData.sWorkWageLv1_Star.Set(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1107, iValue);

            //World 2
            case 1200: return sRoleBaseData.sWorkWageLv2_Star.Set(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1200, iValue);
            case 1201: return sRoleBaseData.sWorkWageLv2_Star.Set(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1201, iValue);
            case 1202: return sRoleBaseData.sWorkWageLv2_Star.Set(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1202, iValue);
            case 1203: return sRoleBaseData.sWorkWageLv2_Star.Set(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1203, iValue);
            case 1204: return sRoleBaseData.sWorkWageLv2_Star.Set(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1204, iValue);
            case 1205: return sRoleBaseData.sWorkWageLv2_Star.Set(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1205, iValue);
            case 1206: return sRoleBaseData.sWorkWageLv2_Star.Set(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1206, iValue);
            case 1207: return sRoleBaseData.sWorkWageLv2_Star.Set(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1207, iValue);

            //World 3
            case 1300: return sRoleBaseData.sWorkWageLv3_Star.Set(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1300, iValue);
            case 1301: return sRoleBaseData.sWorkWageLv3_Star.Set(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1301, iValue);
            case 1302: return sRoleBaseData.sWorkWageLv3_Star.Set(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1302, iValue);
            case 1303: return sRoleBaseData.sWorkWageLv3_Star.Set(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1303, iValue);
            case 1304: return sRoleBaseData.sWorkWageLv3_Star.Set(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1304, iValue);
            case 1305: return sRoleBaseData.sWorkWageLv3_Star.Set(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1305, iValue);
            case 1306: return sRoleBaseData.sWorkWageLv3_Star.Set(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1306, iValue);
            case 1307: return sRoleBaseData.sWorkWageLv3_Star.Set(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1307, iValue);

            //World 4
            case 1400: return sRoleBaseData.sWorkWageLv4_Star.Set(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1400, iValue);
            case 1401: return sRoleBaseData.sWorkWageLv4_Star.Set(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1401, iValue);
            case 1402: return sRoleBaseData.sWorkWageLv4_Star.Set(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1402, iValue);
            case 1403: return sRoleBaseData.sWorkWageLv4_Star.Set(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1403, iValue);
            case 1404: return sRoleBaseData.sWorkWageLv4_Star.Set(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1404, iValue);
            case 1405: return sRoleBaseData.sWorkWageLv4_Star.Set(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1405, iValue);
            case 1406: return sRoleBaseData.sWorkWageLv4_Star.Set(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1406, iValue);
            case 1407: return sRoleBaseData.sWorkWageLv4_Star.Set(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1407, iValue);

            //World 5
            case 1500: return sRoleBaseData.sWorkWageLv5_Star.Set(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1500, iValue);
            case 1501: return sRoleBaseData.sWorkWageLv5_Star.Set(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1501, iValue);
            case 1502: return sRoleBaseData.sWorkWageLv5_Star.Set(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1502, iValue);
            case 1503: return sRoleBaseData.sWorkWageLv5_Star.Set(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1503, iValue);
            case 1504: return sRoleBaseData.sWorkWageLv5_Star.Set(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1504, iValue);
            case 1505: return sRoleBaseData.sWorkWageLv5_Star.Set(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1505, iValue);
            case 1506: return sRoleBaseData.sWorkWageLv5_Star.Set(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1506, iValue);
            case 1507: return sRoleBaseData.sWorkWageLv5_Star.Set(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1507, iValue);
        }
        return false;
    }

    public int GetWorkStarCount(int iDBFID)
    {
        switch (iDBFID)
        {
            //World 1
            case 1100: return sRoleBaseData.sWorkWageLv1_Star.Get(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1100);
            case 1101: return sRoleBaseData.sWorkWageLv1_Star.Get(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1101);
            case 1102: return sRoleBaseData.sWorkWageLv1_Star.Get(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1102);
            case 1103: return sRoleBaseData.sWorkWageLv1_Star.Get(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1103);
            case 1104: return sRoleBaseData.sWorkWageLv1_Star.Get(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1104);
            case 1105: return sRoleBaseData.sWorkWageLv1_Star.Get(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1105);
            case 1106: return sRoleBaseData.sWorkWageLv1_Star.Get(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1106);
            case 1107: return sRoleBaseData.sWorkWageLv1_Star.Get(ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1107);

            //World 2
            case 1200: return sRoleBaseData.sWorkWageLv2_Star.Get(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1200);
            case 1201: return sRoleBaseData.sWorkWageLv2_Star.Get(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1201);
            case 1202: return sRoleBaseData.sWorkWageLv2_Star.Get(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1202);
            case 1203: return sRoleBaseData.sWorkWageLv2_Star.Get(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1203);
            case 1204: return sRoleBaseData.sWorkWageLv2_Star.Get(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1204);
            case 1205: return sRoleBaseData.sWorkWageLv2_Star.Get(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1205);
            case 1206: return sRoleBaseData.sWorkWageLv2_Star.Get(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1206);
            case 1207: return sRoleBaseData.sWorkWageLv2_Star.Get(ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1207);

            //World 3
            case 1300: return sRoleBaseData.sWorkWageLv3_Star.Get(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1300);
            case 1301: return sRoleBaseData.sWorkWageLv3_Star.Get(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1301);
            case 1302: return sRoleBaseData.sWorkWageLv3_Star.Get(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1302);
            case 1303: return sRoleBaseData.sWorkWageLv3_Star.Get(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1303);
            case 1304: return sRoleBaseData.sWorkWageLv3_Star.Get(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1304);
            case 1305: return sRoleBaseData.sWorkWageLv3_Star.Get(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1305);
            case 1306: return sRoleBaseData.sWorkWageLv3_Star.Get(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1306);
            case 1307: return sRoleBaseData.sWorkWageLv3_Star.Get(ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1307);

            //World 4
            case 1400: return sRoleBaseData.sWorkWageLv4_Star.Get(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1400);
            case 1401: return sRoleBaseData.sWorkWageLv4_Star.Get(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1401);
            case 1402: return sRoleBaseData.sWorkWageLv4_Star.Get(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1402);
            case 1403: return sRoleBaseData.sWorkWageLv4_Star.Get(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1403);
            case 1404: return sRoleBaseData.sWorkWageLv4_Star.Get(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1404);
            case 1405: return sRoleBaseData.sWorkWageLv4_Star.Get(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1405);
            case 1406: return sRoleBaseData.sWorkWageLv4_Star.Get(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1406);
            case 1407: return sRoleBaseData.sWorkWageLv4_Star.Get(ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1407);

            //World 5
            case 1500: return sRoleBaseData.sWorkWageLv5_Star.Get(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1500);
            case 1501: return sRoleBaseData.sWorkWageLv5_Star.Get(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1501);
            case 1502: return sRoleBaseData.sWorkWageLv5_Star.Get(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1502);
            case 1503: return sRoleBaseData.sWorkWageLv5_Star.Get(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1503);
            case 1504: return sRoleBaseData.sWorkWageLv5_Star.Get(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1504);
            case 1505: return sRoleBaseData.sWorkWageLv5_Star.Get(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1505);
            case 1506: return sRoleBaseData.sWorkWageLv5_Star.Get(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1506);
            case 1507: return sRoleBaseData.sWorkWageLv5_Star.Get(ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1507);
        }
        // -1 marks an ID that has no star rating, every training job included, so it stays
        // distinct from a rating of 0.
        return -1;
    }

    public bool AddNoticeFinishCount(ENUM_NoticeTargetType emType)
    {
        return sRoleBaseData.sNoticeTarget.Add(emType);
    }

    public int GetNoticeFinishCount(ENUM_NoticeTargetType emType)
    {
        return sRoleBaseData.sNoticeTarget.Get(emType);
    }

    /// <summary>
    /// Sums the finish counts of every notice target whose row belongs to the given group.
    /// </summary>
    public int GetNoticeFinishGroupCount(ENUM_NoticeTargetGroup emGroup)
    {
        int iResult = 0;
        // Restarts the table's order cursor, so the walk covers the rows from the first one
        // whatever earlier walks left behind.
        GameDataDB.NoticeTargetDB.ResetByOrder();
        
        S_NoticeTarget_Tmp tempData;
        int count = GameDataDB.NoticeTargetDB.GetDataSize();
        for (int i = 0; i < count; i++)
        {
            tempData = GameDataDB.NoticeTargetDB.GetDataByOrder();
            // A null row is skipped but still uses up one of the count iterations.
            if (tempData == null)
            {
                continue;
            }

            if (tempData.TargetGroup != emGroup)
            {
                continue;
            }
            // The row GUID is cast straight to ENUM_NoticeTargetType, so table GUIDs have to equal
            // the enum values.
            iResult = iResult + GetNoticeFinishCount((ENUM_NoticeTargetType)tempData.GUID);
        }
        return iResult;
    }

    /// <summary>
    /// Companies 1 to 9 map to ENUM_CompanyType_1 to _9. Any other ID records nothing and returns
    /// false.
    /// </summary>
    bool AddWorkBreachCount(int iCompanyGUID)
    {
        switch (iCompanyGUID)
        {
            case 1: return sRoleBaseData.sNoticeBreach.Add(ENUM_CompanyType.ENUM_CompanyType_1);
            case 2: return sRoleBaseData.sNoticeBreach.Add(ENUM_CompanyType.ENUM_CompanyType_2);
            case 3: return sRoleBaseData.sNoticeBreach.Add(ENUM_CompanyType.ENUM_CompanyType_3);
            case 4: return sRoleBaseData.sNoticeBreach.Add(ENUM_CompanyType.ENUM_CompanyType_4);
            case 5: return sRoleBaseData.sNoticeBreach.Add(ENUM_CompanyType.ENUM_CompanyType_5);
            case 6: return sRoleBaseData.sNoticeBreach.Add(ENUM_CompanyType.ENUM_CompanyType_6);
            case 7: return sRoleBaseData.sNoticeBreach.Add(ENUM_CompanyType.ENUM_CompanyType_7);
            case 8: return sRoleBaseData.sNoticeBreach.Add(ENUM_CompanyType.ENUM_CompanyType_8);
            case 9: return sRoleBaseData.sNoticeBreach.Add(ENUM_CompanyType.ENUM_CompanyType_9);
        }
        return false;
    }

    int GetWorkBreachCount(int iCompanyGUID)
    {
        switch (iCompanyGUID)
        {
            case 1: return sRoleBaseData.sNoticeBreach.Get(ENUM_CompanyType.ENUM_CompanyType_1);
            case 2: return sRoleBaseData.sNoticeBreach.Get(ENUM_CompanyType.ENUM_CompanyType_2);
            case 3: return sRoleBaseData.sNoticeBreach.Get(ENUM_CompanyType.ENUM_CompanyType_3);
            case 4: return sRoleBaseData.sNoticeBreach.Get(ENUM_CompanyType.ENUM_CompanyType_4);
            case 5: return sRoleBaseData.sNoticeBreach.Get(ENUM_CompanyType.ENUM_CompanyType_5);
            case 6: return sRoleBaseData.sNoticeBreach.Get(ENUM_CompanyType.ENUM_CompanyType_6);
            case 7: return sRoleBaseData.sNoticeBreach.Get(ENUM_CompanyType.ENUM_CompanyType_7);
            case 8: return sRoleBaseData.sNoticeBreach.Get(ENUM_CompanyType.ENUM_CompanyType_8);
            case 9: return sRoleBaseData.sNoticeBreach.Get(ENUM_CompanyType.ENUM_CompanyType_9);
        }
        // Unknown company IDs read as 0.
        return 0;
    }

    public void SetTimestamp(int timestamp)
    {
        // Zero is ignored so it can never overwrite a stored timestamp; GetTimestamp treats zero
        // as none.
        if(timestamp == 0)
        {
            return;
        }

        sRoleBaseData.iTimestamp = timestamp;
    }
    /// <summary>
    /// Returns 0 when no timestamp is stored, -1 once after a reconnection, otherwise the stored
    /// timestamp. Calls that return 0 or -1 change the reconnection flag, so the call order
    /// matters.
    /// </summary>
    public int GetTimestamp()
    {
        if(sRoleBaseData.iTimestamp == 0)
        {
            // The flag is cleared here as well, so a pending reconnection is used up by a call
            // that returns 0.
            SWDApplication.instance.mainServerService.m_ReconnectionSync = false;
            return 0; 
        }

        // After a reconnection the first call returns -1 once and clears the flag; later calls
        // return the stored value. The zero check above runs first, so with no stored timestamp
        // the result is 0, not -1.
        if (SWDApplication.instance.mainServerService.m_ReconnectionSync)
        {
            SWDApplication.instance.mainServerService.m_ReconnectionSync = false;
            return -1; 
        }
        
        return sRoleBaseData.iTimestamp;
    }

    public void SetOperationalReward(ENUM_OperationalRewardType emType, S_OperationalReward ORData)
    {
        // Both bounds are exclusive: ENUM_Min and ENUM_Max are rejected, as is anything outside
        // them.
        if (emType <= ENUM_OperationalRewardType.ENUM_Min || emType >= ENUM_OperationalRewardType.ENUM_Max)
        {
            return;
        }

        // Fields are copied into the slot that Init created rather than replacing it. A reference
        // returned earlier by GetOperationalReward stays live and sees the new values.
        sORData[(int)emType].emType = ORData.emType;
        sORData[(int)emType].iGroup = ORData.iGroup;
        sORData[(int)emType].sFlag = ORData.sFlag;
        sORData[(int)emType].iValue = ORData.iValue;
        sORData[(int)emType].iToDayGet = ORData.iToDayGet;
    }

    public S_OperationalReward GetOperationalReward(ENUM_OperationalRewardType emType)
    {
        if (emType <= ENUM_OperationalRewardType.ENUM_Min || emType >= ENUM_OperationalRewardType.ENUM_Max)
        {
            // Callers must check for null on an out-of-range type.
            return null;
        }

        // Returns the stored object itself, so a caller's changes write straight into the role
        // data.
        return sORData[(int)emType];
    }

    public void ClearOperationalReward()
    {
        // Resets each slot in place and never allocates, so it relies on Init having filled every
        // element.
        for (int i = 0; i < (int)ENUM_OperationalRewardType.ENUM_Max; i++)
        {
            sORData[i].Init();
        }
    }

    /// <summary>
    /// Prints each non-empty worn slot as [index] [ID] [name] to every UI_GMInput under the GMTool
    /// object, and does nothing if GMTool is absent. An ID missing from ClothesDB prints an empty
    /// name.
    /// </summary>
    public void Debug_ShowWearData()
    {
        GameObject objGM = GameObject.Find("GMTool");
        if (objGM == null)
        {
            return;
        }

        string strName = string.Empty;
        string strMsg = string.Empty;
        int iDBFID = 0;

        // GetComponentsInChildren includes GMTool itself, and every UI_GMInput found gets the full
        // list.
        Transform[] sComp = objGM.GetComponentsInChildren<Transform>();
        foreach (Transform sChild in sComp)
        {
            UI_GMInput goInputField = sChild.GetComponent<UI_GMInput>();
            if (goInputField != null)
            {
                for (int i = 0; i < sWearDataForSrver.Count; i++)
                {
                    strName = string.Empty;

                    // Reads the server copy, which SetWearData keeps equal to sWearData.
                    iDBFID = sWearDataForSrver[i];
                    if (iDBFID == 0)
                    {
                        continue;
                    }

                    S_Clothes_Tmp clothesTemp = GameDataDB.ClothesDB.GetData(iDBFID);
                    if (clothesTemp != null)
                    {
                        strName = clothesTemp.Name;
                    }

                    strMsg = "[" + i.ToString() + "] [" + iDBFID.ToString() + "] [" + strName + "]";
                    goInputField.AddSystemMsgtoList(strMsg);
                }
            }
        }
    }

    // Function Belows are taken from S_MainServerService, supposed to be located there, put here temporarily.
    public int CalLastLoginFewDaysAgo(int iTargetLastLoginYearDay) //計算距離上次登入經過幾天
    {
        int iFewDaysAgo = 0; 

        // Both values pack year and day as year * 1000 + day, so / 1000 gives the year and % 1000
        // gives the day within it.
        int iBeforeResetYear = sRoleBaseData.iLastLoginYearDay / 1000;
        int iAfterResetYear = iTargetLastLoginYearDay / 1000;

        if (iBeforeResetYear == iAfterResetYear) //同一年
        {
            // Same year, so the packed values subtract directly. A target later than the stored
            // day gives a negative result.
            iFewDaysAgo = sRoleBaseData.iLastLoginYearDay - iTargetLastLoginYearDay;
        }
        else if (iBeforeResetYear - iAfterResetYear == 1) //上一年
        {
            int iBeforeResetDay = sRoleBaseData.iLastLoginYearDay % 1000;
            int iAfterResetDay = iTargetLastLoginYearDay % 1000;

            //avoid Dividing zero, subject divideby 1 due to insufficient value.
            int iDivisionYear = iAfterResetYear <= 0? 1 : iAfterResetYear;

            // The older, target year decides the year length. It is a leap year if divisible by
            // 400, or by 4 but not by 100.
            if (iDivisionYear % 400 == 0 || (iDivisionYear % 4 == 0 && iDivisionYear % 100 != 0)) //判斷過去較久那一年是不是閏年 (2019/1/1 ~ 2020/1/1)
            {
                // Leap year example: target 2020 day 360, stored 2021 day 5: (365 - 360) + 5 + 1 =
                // 11 days, one more than the common-year case.
                iFewDaysAgo = (365 - iAfterResetDay) + iBeforeResetDay + 1;
            }
            else
            {
                // Common year example: target 2019 day 360, stored 2020 day 5: (364 - 360) + 5 + 1
                // = 10 days.
                iFewDaysAgo = (364 - iAfterResetDay) + iBeforeResetDay + 1;
            }
        }
        else //大於2年
        {
            // Every other year gap ends here and gives a flat 365. That includes two or more years
            // back and a target year later than the stored one.
            iFewDaysAgo = 365;
        }
        return iFewDaysAgo;
    }

    /// <summary>
    /// Milestone of the current main quest, or 0 when iMainQuest is not found in QuestDB.
    /// </summary>
    public int GetQuestMilestone()
    {
        S_Quest_Tmp tempQauestData = GameDataDB.QuestDB.GetData(sRoleBaseData.iMainQuest);
        if(tempQauestData == null)
        {
            return 0;
        }

        return tempQauestData.Milestone;
    }
    
    /// <summary>
    /// Same as Debug_ShowWearData, for the server copy of the outfit slots.
    /// </summary>
    public void Debug_ShowOutfitData()
    {
        GameObject objGM = GameObject.Find("GMTool");
        if (objGM == null)
        {
            return;
        }

        string strName = string.Empty;
        string strMsg = string.Empty;
        int iDBFID = 0;

        Transform[] sComp = objGM.GetComponentsInChildren<Transform>();
        foreach (Transform sChild in sComp)
        {
            UI_GMInput goInputField = sChild.GetComponent<UI_GMInput>();
            if (goInputField != null)
            {
                for (int i = 0; i < sOutfitDataForSrver.Count; i++)
                {
                    strName = string.Empty;

                    iDBFID = sOutfitDataForSrver[i];
                    if (iDBFID == 0)
                    {
                        continue;
                    }

                    S_Clothes_Tmp clothesTemp = GameDataDB.ClothesDB.GetData(iDBFID);
                    if (clothesTemp != null)
                    {
                        strName = clothesTemp.Name;
                    }

                    strMsg = "[" + i.ToString() + "] [" + iDBFID.ToString() + "] [" + strName + "]";
                    goInputField.AddSystemMsgtoList(strMsg);
                }
            }
        }
    }
}
