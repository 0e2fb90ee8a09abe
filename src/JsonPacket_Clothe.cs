/*
 * Client side of the clothing protocol: request classes carry the fields sent to the main server,
 * result classes are filled from its replies, and JsonSlot_Clothes connects the two. Each static
 * sender checks BaseHandler.CheckPacketUnlockTime, builds a request stamped with its packet ID,
 * the RID and SID from gsScript and the player's timestamp, fills the payload and sends it through
 * mainServerService. initServerHandler maps each reply packet ID to its result type and an
 * instance handler; every handler calls SetBase(true) before it reads Result, and treats 0 as
 * success. Wear and its reply handler share static fields, so a reply is always read against the
 * most recent Wear call.
 */
using LitJson;
using UnityEngine;

// Send
public class JSONPG_CtoM_ClothesStorage : JSONPG_RequestBase
{
    public ENUM_ClothesImage emClothesImage;
    public int iSlot;

    /// <summary>
    /// Like every request constructor in this file, it only forwards packet ID, RID, SID and
    /// timestamp to JSONPG_RequestBase. The sender method fills the payload fields after
    /// construction.
    /// </summary>
    public JSONPG_CtoM_ClothesStorage(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}

// Recv
public class JSONPG_MtoC_ClothesStorageResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_ClothesStorageResult() { }
}

public class JSONPG_CtoM_Wear : JSONPG_RequestBase
{
    public ENUM_ClothesImage emClothesImage;
    public ENUM_RequestWearType emType;
    /// <summary>
    /// Holds 20 clothes IDs, one per wear position index. Wear copies them from either the outfit
    /// data or the wear data, depending on emClothesImage.
    /// </summary>
    public int[] sClothesDBFID;
    /// <summary>
    /// Stays 0 unless the caller of Wear passes a slot, because Wear's iSlot parameter defaults to
    /// 0.
    /// </summary>
    public int iSlot;

    public JSONPG_CtoM_Wear(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}

class JSONPG_MtoC_WearResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_WearResult() { }
}

public class JSONPG_CtoM_Salon : JSONPG_RequestBase
{
    /// <summary>
    /// Always has 7 entries. Salon fills indices 0 to 4 from the avatar system's salon purchase
    /// data and sets 5 and 6 to 0.
    /// </summary>
    public int[] sClothesDBFID;
    public int iHairColor;
    public int iCostMoney;
    public int iCostDiamond;

    public JSONPG_CtoM_Salon(int setPKID, int setRID, int setSID, int setTS)
        : base(setPKID, setRID, setSID, setTS)
    {
        // Allocated here so that Salon() can assign indices 0 to 6 directly. A smaller array would
        // throw when Salon writes index 6.
        sClothesDBFID = new int[7];
    }
}

class JSONPG_MtoC_SalonResult : JSONPG_ResultBase
{
    public int iFailDBFID;
    /// <summary>
    /// On success the handler copies this value into the role's stored hair color. The request's
    /// value is not used for that.
    /// </summary>
    public int iHairColor;

    public JSONPG_MtoC_SalonResult() { }
}


public class JSONPG_CtoM_SuitReward : JSONPG_RequestBase
{
    public int iSuitDBFID;

    public JSONPG_CtoM_SuitReward(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}

class JSONPG_MtoC_SuitRewardResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_SuitRewardResult() { }
}

public class JSONPG_CtoM_Upgrade : JSONPG_RequestBase
{
    public int iClothesDBFID;
    public int iCostMoney;
    public int iCostItem;
    public int iUpgradeLockFlag;

    public JSONPG_CtoM_Upgrade(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}

class JSONPG_MtoC_UpgradeResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_UpgradeResult() { }
}

public class JSONPG_CtoM_ClothesImage : JSONPG_RequestBase
{
    public ENUM_ClothesImage emClothesImage;

    public JSONPG_CtoM_ClothesImage(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}

class JSONPG_MtoC_ClothesImageResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_ClothesImageResult() { }
}

public class JSONPG_CtoM_StorageUnlock : JSONPG_RequestBase
{
    public ENUM_ClothesImage emClothesImage;
    public int iCostDiamond;

    public JSONPG_CtoM_StorageUnlock(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}

class JSONPG_MtoC_StorageUnlockResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_StorageUnlockResult() { }
}

public class JSONPG_CtoM_StorageName : JSONPG_RequestBase
{
    public ENUM_ClothesImage emClothesImage;
    public int iSlot;
    public string strName;

    public JSONPG_CtoM_StorageName(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_StorageNameResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_StorageNameResult() { }
}

public class JsonSlot_Clothes : BaseHandler
{
    /// <summary>
    /// Static, so the value is shared by every JsonSlot_Clothes instance and by the static sender
    /// methods.
    /// </summary>
    public static bool syncingClothesData;
    static public ENUM_ClothesGroup clothesGroupTemp = ENUM_ClothesGroup.ENUM_ClothesGroup_None;
    /// <summary>
    /// Shared status flag. The Wear reply handler reads it to choose a branch and writes the
    /// outcome back into it. The Salon reply handler also writes Success or Fail into it, so both
    /// flows report through the same field.
    /// </summary>
    static public ENUM_WearClothesResult wearClothesSuccess;
    /// <summary>
    /// Remembers the image type of the latest Wear request. The reply handler uses it to decide
    /// whether to copy outfit data into wear data or to reset the default wear data.
    /// </summary>
    static public ENUM_ClothesImage clothesImageTypeTmp;
    /// <summary>
    /// Remembers the request type of the latest Wear call; the Wear reply handler switches on this
    /// value.
    /// </summary>
    static public ENUM_RequestWearType requestWearType;
    public JsonSlot_Clothes(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) : base(gameApplication, registerServerListenerType) { }


    /// <summary>
    /// Registers all eight clothing request IDs as senders and their eight reply IDs as listeners.
    /// A reply whose ID is not registered here never reaches the handlers below.
    /// </summary>
    protected override void initServerHandler()
    {
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ClothesStorage);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_Wear);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_Salon);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_SuitReward);
        // Upgrade is the only sender registered with an extra argument, 500; the other senders use
        // the default.
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_Upgrade, 500);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ClothesImage);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_StorageUnlock);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_StorageName);

        // Each listener pairs a reply packet ID with the result type to build and the instance
        // method that receives it as an object. The method then casts that object back to the same
        // type.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ClothesStorageResult, typeof(JSONPG_MtoC_ClothesStorageResult), _JSONPG_MtoC_ClothesStorageResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_WearResult, typeof(JSONPG_MtoC_WearResult), _JSONPG_MtoC_WearResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_SalonResult, typeof(JSONPG_MtoC_SalonResult), _JSONPG_MtoC_SalonResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_SuitRewardResult, typeof(JSONPG_MtoC_SuitRewardResult), _JSONPG_MtoC_SuitRewardResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_UpgradeResult, typeof(JSONPG_MtoC_UpgradeResult), _JSONPG_MtoC_UpgradeResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ClothesImageResult, typeof(JSONPG_MtoC_ClothesImageResult), _JSONPG_MtoC_ClothesImageResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_StorageUnlockResult, typeof(JSONPG_MtoC_StorageUnlockResult), _JSONPG_MtoC_StorageUnlockResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_StorageNameResult, typeof(JSONPG_MtoC_StorageNameResult), _JSONPG_MtoC_StorageNameResult);
    }


    #region ClothesStorage
    /// <summary>
    /// Asks the server to store under the given image type and slot. On success the reply only logs
    /// a debug line.
    /// </summary>
    static public void ClothesStorage(ENUM_ClothesImage emClothesImage, int iSlot)
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_ClothesStorage;
        // If the unlock-time check fails, the request is dropped silently and the void sender
        // gives the caller no sign of it.
        if (!BaseHandler.CheckPacketUnlockTime(packetID))
        {
            return;
        }

        JSONPG_CtoM_ClothesStorage jsonPacket = new JSONPG_CtoM_ClothesStorage(
                    (int)packetID,
                    SWDApplication.instance.gsScript.GetRID(),
                    SWDApplication.instance.gsScript.GetSID(),
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());

        jsonPacket.emClothesImage = emClothesImage;
        jsonPacket.iSlot = iSlot;
        SWDApplication.instance.mainServerService.send(jsonPacket);
    }

    void _JSONPG_MtoC_ClothesStorageResult(object data)
    {
        JSONPG_MtoC_ClothesStorageResult jsonPacket = data as JSONPG_MtoC_ClothesStorageResult;
        // SetBase(true) runs before Result is read, as in every reply handler here.
        jsonPacket.SetBase(true);


        if (jsonPacket.Result == 0)
        {
            SWDApplication.UniDebug("ClothesStorageSuccess");
        }
    }
    #endregion

    #region Wear
    /// <summary>
    /// Sends the full 20-position clothes snapshot for the given image type. Returns true once the
    /// packet is sent and false when the unlock-time check rejects it. In the false case the static
    /// request state is left untouched.
    /// </summary>
    static public bool Wear(ENUM_ClothesImage emClothesImage, ENUM_RequestWearType emType, int iSlot = 0)
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_Wear;
        if (!BaseHandler.CheckPacketUnlockTime(packetID))
        {
            return false;
        }
        JSONPG_CtoM_Wear jsonPacket = new JSONPG_CtoM_Wear(
                (int)packetID,
                SWDApplication.instance.gsScript.GetRID(),
                SWDApplication.instance.gsScript.GetSID(),
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());

        // Worked example: for ENUM_ClothesImage_Outfit, entry i is sOutfitData[i]; for any other
        // image it is sWearData[i]. Index i is logged cast to ENUM_WearPosition.
        int[] sClothesDBFID = new int[20];
        for (int i = 0; i < 20; i++)
        {
            if (emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Outfit) {
                sClothesDBFID[i] = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[i];
            } else {
                sClothesDBFID[i] = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i];
            }
            
            SWDApplication.UniDebug("Position : " + ((ENUM_WearPosition)i) + " : Clothes : " + SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i]);
        }
        // These statics must be set before send so that the reply handler can read them. A second
        // Wear call before the reply arrives overwrites them.
        clothesImageTypeTmp = emClothesImage;
        jsonPacket.emClothesImage = emClothesImage;
        requestWearType = emType;
        jsonPacket.emType = emType;
        jsonPacket.sClothesDBFID = sClothesDBFID;
        jsonPacket.iSlot = iSlot;
        SWDApplication.instance.mainServerService.send(jsonPacket);
        return true;
    }

    /// <summary>
    /// The outcome depends on Result, the stored requestWearType and clothesImageTypeTmp, and the
    /// current wearClothesSuccess value. Success updates local wear data and UI; failure sets
    /// wearClothesSuccess to Fail.
    /// </summary>
    void _JSONPG_MtoC_WearResult(object data)
    {
        JSONPG_MtoC_WearResult jsonPacket = data as JSONPG_MtoC_WearResult;
        jsonPacket.SetBase(true);

        if (jsonPacket.Result == 0)
        {
            // Request types other than Home and Masters match no case and do nothing here, but
            // they still reach CheckAccomplish after the switch.
            switch(requestWearType) {
                case ENUM_RequestWearType.ENUM_RequestWearType_Home: {
                    // This branch returns early, as the WaitingLoad branch does. Both therefore
                    // skip the CheckAccomplish call after the switch.
                    if (wearClothesSuccess == ENUM_WearClothesResult.ENUM_WearClothesResult_WearButNotStorage)
                    {
                        wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_FinishWearButNotStorage;
                        return;
                    }
                    else if (wearClothesSuccess == ENUM_WearClothesResult.ENUM_WearClothesResult_WaitingLoad)
                    {
                        //讀取或是套用完成, 將load來的資料, 存回defaultWearData
                        int iSlot = 0;
                        // For the Wear image, the current wear data becomes the default and the
                        // wear slot is refreshed. For Outfit, the 20 outfit entries are first
                        // copied into sWearData and the outfit slot is refreshed. For any other
                        // image, iSlot stays 0.
                        if (clothesImageTypeTmp == ENUM_ClothesImage.ENUM_ClothesImage_Wear) {
                            SWDApplication.instance.avatarSystem.SetDefaultWearData();
                            iSlot = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iWearSlot;
                        } else if (clothesImageTypeTmp == ENUM_ClothesImage.ENUM_ClothesImage_Outfit) {
                            for (int i = 0; i < 20; i++)
                            {
                                int iTmp = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[i];
                                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i] = iTmp;
                            }
                            iSlot = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iOutfitSlot;
                        }
                        // The dress-up manager may not exist. In that case the refresh is skipped,
                        // but the status is still reset to None.
                        if (SWDApplication.instance.wardrobeSystem.m_DressUpManager != null) {
                            SWDApplication.instance.wardrobeSystem.m_DressUpManager.RefreshEquipmentStatus(iSlot);
                        }
                        wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_None;
                        return;
                    }
                    else {
                        // A positive DressUpSaveOrLoad yields OutfitOrWear and leaves the default
                        // wear data unchanged. Otherwise the result is Success, and the defaults
                        // are updated only when the image type is Wear.
                        if (SWDApplication.instance.wardrobeSystem.DressUpSaveOrLoad > 0) {
                            wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_OutfitOrWear;
                        }
                        else {
                            wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_Success;
                            if (clothesImageTypeTmp == ENUM_ClothesImage.ENUM_ClothesImage_Wear) {
                                SWDApplication.instance.avatarSystem.SetDefaultWearData();
                            }
                        }
                    }
                }
                break;
                // Masters requests notify the masters system and then always make the current wear
                // data the default, whatever the image type.
                case ENUM_RequestWearType.ENUM_RequestWearType_Masters: {
                    SWDApplication.instance.mastersSystem.ReceiveWear();
                    
                    SWDApplication.instance.avatarSystem.SetDefaultWearData();
                }
                break;
            }
            // Runs for every successful reply except the two early returns in the Home branch.
            SWDApplication.instance.questSystem.CheckAccomplish();
        }
        else if(jsonPacket.Result == 40302) {
            wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_Fail;
            SWDApplication.instance.mastersSystem.OnWearFailure();
        }   
        else {
            wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_Fail;
            SWDApplication.UniDebug(jsonPacket.Result);
        }
    }
    #endregion

    #region Hairdresser

    /// <summary>
    /// Builds the salon purchase from the avatar system's pending selections and totals. Returns
    /// false without sending when the unlock-time check fails.
    /// </summary>
    static public bool Salon()
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_Salon;
        if (!BaseHandler.CheckPacketUnlockTime(packetID))
        {
            return false;
        }

        JSONPG_CtoM_Salon jsonPacket = new JSONPG_CtoM_Salon(
                (int)packetID,
                SWDApplication.instance.gsScript.GetRID(),
                SWDApplication.instance.gsScript.GetSID(),
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());

        jsonPacket.sClothesDBFID[0] = SWDApplication.instance.avatarSystem.GetSalonPurchaseData(0);
        jsonPacket.sClothesDBFID[1] = SWDApplication.instance.avatarSystem.GetSalonPurchaseData(1);
        jsonPacket.sClothesDBFID[2] = SWDApplication.instance.avatarSystem.GetSalonPurchaseData(2);
        jsonPacket.sClothesDBFID[3] = SWDApplication.instance.avatarSystem.GetSalonPurchaseData(3);
        jsonPacket.sClothesDBFID[4] = SWDApplication.instance.avatarSystem.GetSalonPurchaseData(4);
        jsonPacket.sClothesDBFID[5] = 0;
        jsonPacket.sClothesDBFID[6] = 0;

        // An avatar hair color of 0 falls back to the role's stored color. Example: avatar 0 with
        // stored 3 sends 3; avatar 5 sends 5.
        if (SWDApplication.instance.avatarSystem.iHairColor == 0)
        {
            jsonPacket.iHairColor = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor;
        }
        else
        {
            jsonPacket.iHairColor = SWDApplication.instance.avatarSystem.iHairColor;
        }

        // Both costs are taken from the avatar system's totals rather than being computed here.
        jsonPacket.iCostMoney = SWDApplication.instance.avatarSystem.GetSalonPurchaseTotalPrice();
        jsonPacket.iCostDiamond = SWDApplication.instance.avatarSystem.GetSalonPurchaseTotalDiamond();
        SWDApplication.UniWarningDebug(jsonPacket.sClothesDBFID[0] + ";" + jsonPacket.sClothesDBFID[1] + ";" + jsonPacket.sClothesDBFID[2] + ";" + jsonPacket.sClothesDBFID[3] + ";" + jsonPacket.sClothesDBFID[4] + ";" + jsonPacket.iHairColor + ";" + jsonPacket.iCostMoney + ";" + jsonPacket.iCostDiamond);
        SWDApplication.instance.mainServerService.send(jsonPacket);
        return true;
    }

    /// <summary>
    /// On success, saves the salon defaults, takes the hair color from the reply and sets the
    /// shared wearClothesSuccess to Success. Any non-zero result sets it to Fail.
    /// </summary>
    void _JSONPG_MtoC_SalonResult(object data)
    {
        JSONPG_MtoC_SalonResult jsonPacket = data as JSONPG_MtoC_SalonResult;
        jsonPacket.SetBase(true);

        if (jsonPacket.Result == 0)
        {
            SWDApplication.instance.avatarSystem.SaveDefaultSalonData();
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor = jsonPacket.iHairColor;
            wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_Success;
            SWDApplication.instance.questSystem.CheckAccomplish();
        }
        else
        {
            wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_Fail;
        }
    }

    #endregion


    #region Reward
    /// <summary>
    /// Requests the reward for one suit ID. The reply only notifies the suit system when Result is
    /// 0.
    /// </summary>
    static public void SuitReward(int iSuitDBFID)
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_SuitReward;
        if (!BaseHandler.CheckPacketUnlockTime(packetID))
        {
            return;
        }

        JSONPG_CtoM_SuitReward jsonPacket = new JSONPG_CtoM_SuitReward(
                (int)packetID,
                SWDApplication.instance.gsScript.GetRID(),
                SWDApplication.instance.gsScript.GetSID(),
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        jsonPacket.iSuitDBFID = iSuitDBFID;
        SWDApplication.instance.mainServerService.send(jsonPacket);
    }

    void _JSONPG_MtoC_SuitRewardResult(object data)
    {
        JSONPG_MtoC_SuitRewardResult jsonPacket = data as JSONPG_MtoC_SuitRewardResult;
        jsonPacket.SetBase(true);


        if (jsonPacket.Result == 0)
        {
            SWDApplication.instance.suitSystem.OnGetRewardSuccess();
        }
    }
    #endregion


    #region Upgrade
    /// <summary>
    /// Passes the caller's ID, costs and lock flag through unchanged; no value is checked or
    /// computed here.
    /// </summary>
    static public void Upgrade(int iClothesDBFID, int iCostMoney, int iCostItem, int iUpgradeLockFlag)
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_Upgrade;
        if (!BaseHandler.CheckPacketUnlockTime(packetID))
        {
            return;
        }

        JSONPG_CtoM_Upgrade jsonPacket = new JSONPG_CtoM_Upgrade(
                (int)packetID,
                SWDApplication.instance.gsScript.GetRID(),
                SWDApplication.instance.gsScript.GetSID(),
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        jsonPacket.iClothesDBFID = iClothesDBFID;
        jsonPacket.iCostMoney = iCostMoney;
        jsonPacket.iCostItem = iCostItem;
        jsonPacket.iUpgradeLockFlag = iUpgradeLockFlag;
        SWDApplication.instance.mainServerService.send(jsonPacket);
    }

    /// <summary>
    /// On success, notifies the strengthen system first and then re-checks quests. A failed Result
    /// triggers neither.
    /// </summary>
    void _JSONPG_MtoC_UpgradeResult(object data)
    {
        JSONPG_MtoC_UpgradeResult jsonPacket = data as JSONPG_MtoC_UpgradeResult;
        jsonPacket.SetBase(true);


        if (jsonPacket.Result == 0)
        {
            SWDApplication.instance.strengthenSystem.OnStrengthenSuccess();
            SWDApplication.instance.questSystem.CheckAccomplish();
        }
    }

    #endregion


    #region ClothesImage
    /// <summary>
    /// Sends only the selected image type. The reply handler takes no action on either outcome.
    /// </summary>
    static public void ClothesImage(ENUM_ClothesImage emClothesImage)
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_ClothesImage;
        if (!BaseHandler.CheckPacketUnlockTime(packetID))
        {
            return;
        }

        JSONPG_CtoM_ClothesImage jsonPacket = new JSONPG_CtoM_ClothesImage(
                    (int)packetID,
                    SWDApplication.instance.gsScript.GetRID(),
                    SWDApplication.instance.gsScript.GetSID(),
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());

        jsonPacket.emClothesImage = emClothesImage;
        SWDApplication.instance.mainServerService.send(jsonPacket);
    }

    void _JSONPG_MtoC_ClothesImageResult(object data)
    {
        JSONPG_MtoC_ClothesImageResult jsonPacket = data as JSONPG_MtoC_ClothesImageResult;
        jsonPacket.SetBase(true);


        if (jsonPacket.Result == 0)
        {
        }
    }
    #endregion


    #region StorageUnlock
    /// <summary>
    /// The diamond cost comes from the caller and is sent as given.
    /// </summary>
    static public void StorageUnlock(ENUM_ClothesImage emClothesImage, int iCostDiamond)
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_StorageUnlock;
        if (!BaseHandler.CheckPacketUnlockTime(packetID))
        {
            return;
        }

        JSONPG_CtoM_StorageUnlock jsonPacket = new JSONPG_CtoM_StorageUnlock(
                    (int)packetID,
                    SWDApplication.instance.gsScript.GetRID(),
                    SWDApplication.instance.gsScript.GetSID(),
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());

        jsonPacket.emClothesImage = emClothesImage;
        jsonPacket.iCostDiamond = iCostDiamond;
        SWDApplication.instance.mainServerService.send(jsonPacket);
    }

    /// <summary>
    /// On success the wardrobe UI is refreshed only if a dress-up manager exists.
    /// </summary>
    void _JSONPG_MtoC_StorageUnlockResult(object data)
    {
        JSONPG_MtoC_StorageUnlockResult jsonPacket = data as JSONPG_MtoC_StorageUnlockResult;
        jsonPacket.SetBase(true);


        if (jsonPacket.Result == 0)
        {
            if (SWDApplication.instance.wardrobeSystem.m_DressUpManager != null) {
                SWDApplication.instance.wardrobeSystem.m_DressUpManager.RefreshUI();
            }
        }
    }
    #endregion


    #region StorageName
    /// <summary>
    /// Sends the new name for one slot of the given image type. The string is passed as given.
    /// </summary>
    static public void StorageName(ENUM_ClothesImage emClothesImage, int iSlot, string strName)
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_StorageName;
        if (!BaseHandler.CheckPacketUnlockTime(packetID))
        {
            return;
        }

        JSONPG_CtoM_StorageName jsonPacket = new JSONPG_CtoM_StorageName(
                    (int)packetID,
                    SWDApplication.instance.gsScript.GetRID(),
                    SWDApplication.instance.gsScript.GetSID(),
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());

        jsonPacket.emClothesImage = emClothesImage;
        jsonPacket.iSlot = iSlot;
        jsonPacket.strName = strName;
        SWDApplication.instance.mainServerService.send(jsonPacket);
    }

    /// <summary>
    /// On success, the name change is applied through WardrobeChangeDressUpName.instance, and only
    /// when that instance exists.
    /// </summary>
    void _JSONPG_MtoC_StorageNameResult(object data)
    {
        JSONPG_MtoC_StorageNameResult jsonPacket = data as JSONPG_MtoC_StorageNameResult;
        jsonPacket.SetBase(true);


        if (jsonPacket.Result == 0)
        {
            if (WardrobeChangeDressUpName.instance != null) {
                WardrobeChangeDressUpName.instance.SetChangeName();
            }
        }
    }
    #endregion
}
