/*
 * Runs one visit to another player's room as a self-contained scene. OpenVisitRoom swaps in a
 * temporary room, then dresses two avatars: the shared main avatar gets the visited player's
 * outfit, and a second, mirrored avatar gets the player's own. A black mask fades in and out
 * around each scene change. A timer-driven dialog engine (StartDialog, Update, NextDialog) plays
 * sentence runs, and when a run ends it hands control to the handler chosen by m_DialogType.
 * Friends still under the daily reward cap get a quiz whose answer is posted to the server, and
 * OnQuitionResult builds the reply dialog and reward message. Touch reactions, invites and award
 * viewing start from the resulting idle state, and OnClickReturn restores every saved avatar,
 * camera and room setting before the finish callback runs and the object destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Visit state lives in instance fields, and the object destroys itself at the end of a visit, so
/// each visit runs on a fresh instance.
/// </summary>
public class VisitManager : MonoBehaviour
{
    /// <summary>
    /// Stored per-role record of targets that already gave a quiz reward. It is loaded in Awake and
    /// reloaded before each check and each addition, so it reflects the stored state.
    /// </summary>
    private ClientRolesDate         m_VisitRecord = null;

    /// <summary>
    /// Chooses which finished-handler StartDialog calls once the current sentence array runs out.
    /// </summary>
    private EDialogType             m_DialogType = EDialogType.Main;
    /// <summary>
    /// Delegate回呼函式
    /// </summary>
    /// <param name="obj"></param>
    public delegate void OnVisitFinishedHandler(object obj);

    /// <summary>
    /// Stored by OpenVisitRoom before its null check, so it fires with m_OnFinishedObj even when
    /// the visit aborts on missing data.
    /// </summary>
    private OnVisitFinishedHandler  m_OnFinished = null;
    private object                  m_OnFinishedObj = null;
    /// <summary>
    /// Passed unchanged as the second argument of every SetAvatarPartTexture call in ResetWearData;
    /// the entry dressing passes false instead.
    /// </summary>
    private bool                    m_IsPartical = false;

    [SerializeField]
    private GameObject              m_BlackMaskGO = null;

    [SerializeField]
    private GameObject              m_DialogBoxGO = null;

    [SerializeField]
    private GameObject              m_DialogNameBoxGO = null;

    [SerializeField]
    private GameObject              m_RoomButtonGO = null;

    [SerializeField]
    private UILabel                 m_UILabSpeakContent = null;

    [SerializeField]
    private UITexture               m_UISprBG = null;

    [SerializeField]
    private Friend_SetFriendFace    friendInfor = null;

    [SerializeField]
    private UILabel                 uiLabSpeakerName = null;

    [SerializeField]
    private Avatar_PartSelector     partSelector = null;

    /// <summary>
    /// The camera depth (saved in Awake) and the avatar settings below (saved in
    /// SetAvatarVisitPosition) are written back in OnMaskFadeInForExit, so the visit leaves the
    /// avatar as it found it.
    /// </summary>
    private Camera                  m_AvatarCamera = null;
    private float                   m_AvatarCameraDepth = 0.0f;
    private Vector3                 m_AvatarScale = Vector3.zero;
    private Vector3                 m_AvatarPosition = Vector3.zero;
    private bool                    m_AvatarEnable = false;
    private bool                    m_AvatarFreeze = false;

    /// <summary>
    /// Set once in OpenVisitRoom after its null check; later steps read it without checking again.
    /// </summary>
    private S_VisitData             m_VisitData = null;

    /// <summary>
    /// True when the target's role ID is a key in the player's friend data. It picks the enter and
    /// touch sentence runs, gates the quiz and decides whether the invite button appears.
    /// </summary>
    private bool                    m_IsFriend = false;

    /// <summary>
    /// Sentences StartDialog is playing, indexed by dialogIndex; a null or empty array ends the run
    /// at once.
    /// </summary>
    private string[]                m_DialogContent = null;

    /// <summary>
    /// Searched by visitType in GetVisitDerived and used only at exit to switch the matching object
    /// off.
    /// </summary>
    [SerializeField]
    private VisitBase[]             m_AllVisitBases = null;

    /// <summary>
    /// Outfit restored at exit; when null, ResetWearData falls back to the player's own wear, salon
    /// and hair-color data.
    /// </summary>
    private S_VisitData             m_InitWearData = null;

    /// <summary>
    /// The room system's own manager, held while a temporary room copy stands in for it; put back
    /// and cleared at exit.
    /// </summary>
    private RoomManager             m_OriginRoomManager = null;

    /// <summary>
    /// 題庫樣版
    /// </summary>
    private S_FriendVisitTopic_Tmp  m_VisitTopicTmp = null;

    [SerializeField]
    private GameObject              m_OptionGO = null;

    [SerializeField]
    private UILabel[]               m_UILabOptions = null;

    [SerializeField]
    public GameObject               m_ButtonAward = null;

    /// <summary>
    /// Receives the icon of the item in furniture slot 4 during OpenVisitRoom.
    /// </summary>
    public UISprite                 m_SpriteAward = null;

    /// <summary>
    /// Position in m_DialogContent. NextDialog advances it, and ResetDialogFlag sets it back to
    /// zero before the quiz reply and touch runs.
    /// </summary>
    private int dialogIndex = 0;

    /// <summary>
    /// Time.time at which the waiting sentence advances; Update compares against it only while
    /// m_WaitFlag is set.
    /// </summary>
    private float timeFlag = 0f;

    private bool m_WaitFlag = false;

    /// <summary>
    /// Label slot (0 to 3) that shows Answer_1, the correct answer, after the shuffle in Question.
    /// </summary>
    private int m_AnswerOption = 0;

    /// <summary>
    /// Set when an option is clicked. It picks the answer sent to the server, the reply sentence
    /// runs and the message format in OnQuitionResult.
    /// </summary>
    private bool m_IsRight = false;

    [SerializeField]
    private GameObject m_ButtonGO = null;

    /// <summary>
    /// Set when the quiz reply earns a named reward, so OnQuestDialogFinished shows m_GotContent
    /// once and then clears it.
    /// </summary>
    private bool isShowGot = false;

    private string m_GotContent = string.Empty;

    /// <summary>
    /// Counts touch reactions over the whole visit; from the eleventh touch on, the fixed closing
    /// sentence runs are used.
    /// </summary>
    private int touchTimes = 0;

    //目標用戶拜訪
    public Dictionary<int, S_AwardsData> sTargetAwardsData = new Dictionary<int, S_AwardsData>();

    /// <summary>
    /// Touch round for non-friends, cycling 0, 1, 2, 0 so consecutive touches pick different
    /// sentence runs.
    /// </summary>
    private int m_Round = 0;

    /// <summary>
    /// Each value maps to one handler in StartDialog: Main to OnMainDialogFinished, Quest to
    /// OnQuestDialogFinished, TouchRole to OnTouchDialogFinished.
    /// </summary>
    private enum EDialogType
    {
        Main = 0,
        Quest = 1,
        TouchRole = 2,
    }

    /// <summary>
    /// Assigned in Awake so other code can reach the active visit.
    /// </summary>
    public static VisitManager instance { get; private set; }

    /// <summary>
    /// The record is loaded here so one exists before OnMainDialogFinished reloads it. The camera
    /// depth is saved now because SetAvatarVisitPosition overwrites it with 13.
    /// </summary>
    void Awake()
    {
        GetVisitRecord();
        instance = this;

        m_AvatarCamera = SWDApplication.instance.avatarSystem.PartSelector.avaterMainCamera;
        if (m_AvatarCamera != null)
        {
            m_AvatarCameraDepth = m_AvatarCamera.depth;
        }
    }

    private void GetVisitRecord()
    {
        //訊息暫存取出紀錄
        m_VisitRecord = new ClientRolesDate();
        //資料暫存
        m_VisitRecord.GetData(ENUM_RolePrefsString.VisitTopicRecord);
    }

    /// <summary>
    /// 依據類型取得拜訪衍生類別
    /// </summary>
    /// <param name="visitType"></param>
    /// <returns></returns>
    private VisitBase GetVisitDerived(ENUM_VisitType visitType)
    {
        // Returns null both when the array is unset and when nothing matches; null entries are
        // skipped, and the first match wins if types repeat.
        if (m_AllVisitBases == null)
        {
            return null;
        }

        for (int i = 0; i < m_AllVisitBases.Length; i++)
        {
            if (m_AllVisitBases[i] == null)
            {
                continue;
            }

            if (m_AllVisitBases[i].visitType == visitType)
            {
                return m_AllVisitBases[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 開啟拜訪功能
    /// </summary>
    /// <param name="visitData"></param>
    /// <param name="initWearData">完成拜訪時要還原的服裝與髮色資料(若是空值則使用主角服裝資料)</param>
    /// <param name="onFinished"></param>
    /// <param name="obj"></param>
    /// <param name="isPartical">是否只有髮型臉型換變成對方的(true頭髮臉型對方，其他跟主角，false全部跟對方)</param>
    public void OpenVisitRoom(S_VisitData visitData, S_VisitData initWearData = null, OnVisitFinishedHandler onFinished = null, object obj = null,bool isPartical = false)
    {
        //完成拜訪時相關處理
        m_OnFinished = onFinished;
        //完成拜訪時回呼傳遞參數
        m_OnFinishedObj = obj;
        //是否為部分拜訪
        m_IsPartical = isPartical;

        //資料保護
        if (visitData == null)
        {
            SWDApplication.UniWarningDebug("ERROR:拜訪資料空值!");

            // Leaves through the normal exit tail, so the finish callback still runs and this
            // object is destroyed, with no mask fade or avatar restore.
            OnMaskFadeOutForExit(null);

            return;
        }

        //拜訪資料參照
        m_VisitData = visitData;

        // Slot 4 of the furniture array names the item whose icon fills m_SpriteAward, and zero
        // there means the slot is empty. If the item template or its atlas is missing, the sprite
        // keeps its previous look.
        int itemOrderID = 0;
        if (m_VisitData.sFurnitureData[4] == 0)
        {
            itemOrderID = 11101; //若沒東西就放預設掃把
        }
        else
        {
            itemOrderID = m_VisitData.sFurnitureData[4];
        }

        S_Item_Tmp sItemTmp = GameDataDB.ItemDB.GetData(itemOrderID);
        if (sItemTmp != null)
        {
            UIAtlas atlas = ResourceManager.Instance.GetUI(sItemTmp.IconAtlas);
            if (atlas != null)
            {
                m_SpriteAward.atlas = atlas;
                m_SpriteAward.spriteName = sItemTmp.IconSprite;
            }
        }

        //設置主建築房間預設位置
        GameObject roomPrefab = ResourceManager.Instance.GetGameObjectPrefab("MainRoomDesign");
        if (roomPrefab != null)
        {
            // The copy is placed at x = 20 and becomes the room system's manager in place of the
            // shared one, so CutPhotoforVisit builds the visited room's picture. SetRoomBG later
            // reads m_CutTexture from this same swapped-in manager.
            GameObject roomGO = Instantiate(roomPrefab) as GameObject;
            roomGO.transform.localPosition = new Vector3(20, 0, 0);
            roomGO.transform.localScale = Vector3.one;

            RoomManager tempRoomManager = roomGO.GetComponent<RoomManager>();
            m_OriginRoomManager = SWDApplication.instance.roomSystem.m_RoomManager;
            SWDApplication.instance.roomSystem.m_RoomManager = tempRoomManager;

            SWDApplication.instance.roomSystem.m_RoomManager.CutPhotoforVisit(m_VisitData.sFurnitureData);
        }
        //暫存替換的物件
        m_InitWearData = initWearData;
        //是否為友好團(不是則為玩友)
        m_IsFriend = SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData.ContainsKey(m_VisitData.iTargetRoleID);
        
        //大遮罩淡入退出
        UIFade.FadeOutFadeIn(null, m_BlackMaskGO, OnMaskFadeInForEnter, null, 0.2f, true);
    }
    /// <summary>
    /// 淡化遮罩完成回呼 (Enter)
    /// </summary>
    /// <param name="obj"></param>
    void OnMaskFadeInForEnter(object obj)
    {
        // Runs once the mask fade from OpenVisitRoom has finished. The second avatar must exist
        // before SetAvatarVisitPosition places it and Dressing dresses it. The closing fade call
        // then moves the mask to its first argument, and the enter dialog waits for that fade in
        // OnMaskFadeOutForEnter.
        SetAvatarGO_L();

        if (partSelector != null)
        {
            partSelector.enabled = true;
        }

        SetAvatarVisitPosition();

        Dressing();

        if (m_DialogBoxGO != null)
        {
            m_DialogBoxGO.SetActive(false);
        }
        //初始化盆栽晃動
        RandomAction();

        //大遮罩淡入退出
        UIFade.FadeOutFadeIn(m_BlackMaskGO, null, OnMaskFadeOutForEnter, null, 0f, true);
    }

    /// <summary>
    /// 隨機盆栽晃動
    /// </summary>
    void RandomAction()
    {
        // Takes the second Avatar_Controller found under the part selector and gives it random
        // pose 6; the array must hold at least two controllers.
        Avatar_Controller[] allAvatarControllers = SWDApplication.instance.avatarSystem.PartSelector.GetComponentsInChildren<Avatar_Controller>();
        allAvatarControllers[1].SetRandomPose(6); //0是頭綁，1是陽台盆栽頭上
    }

    /// <summary>
    /// 設置左侧主角设置
    /// </summary>
    void SetAvatarGO_L()
    {
        // Dressing gives this avatar the player's own outfit, while the shared main avatar wears
        // the visited player's outfit.
        GameObject createAvatar = SWDApplication.instance.avatarSystem.PartSelector.CreateFriendAvatar();
        if (partSelector != null)
        {
            partSelector.avatarGirl = createAvatar;
            partSelector.GetAvatarPart();
        }

        //啟用模型動作腳本
        Behaviour[] allBehaviours = partSelector.avatarGirl.GetComponents<Behaviour>();
        // Every Behaviour on the new avatar is switched on, whatever its state on creation.
        for (int i = 0; i < allBehaviours.Length; i++)
        {
            allBehaviours[i].enabled = true;
        }
    }

    /// <summary>
    /// 設置拜訪角色位置
    /// </summary>
    void SetAvatarVisitPosition()
    {
        // Saves size, position, active and freeze state before anything changes them;
        // OnMaskFadeInForExit writes each of them back.
        m_AvatarScale = SWDApplication.instance.avatarSystem.GetAvatarSize();
        m_AvatarPosition = SWDApplication.instance.avatarSystem.GetAvatarPostion();
        m_AvatarEnable = SWDApplication.instance.avatarSystem.GetAvatarActive();
        m_AvatarFreeze = SWDApplication.instance.avatarSystem.GetAvatarFreeze();

        SWDApplication.instance.mastersSystem.LockAvatar(false);
        SWDApplication.instance.avatarSystem.FreezeSwitch(false);

        if (m_AvatarCamera != null)
        {
            // A higher depth makes this camera render after lower-depth cameras for the visit; the
            // original depth was saved in Awake.
            m_AvatarCamera.depth = 13;
        }
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
        // The main avatar stands at x = 0.6. The second avatar sits at x = -0.6 with a negative x
        // scale, so it is flipped horizontally.
        SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(0.6f, -0.99f, 1.0f));
        SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(1.1f, 1.1f, 1.0f));

        if (partSelector != null)
        {
            partSelector.SetAvatarPosition(new Vector3(-0.6f, -0.99f, 1.0f));
            partSelector.SetAvatarScale(new Vector3(-1.1f, 1.1f, 1.0f));
        }
    }

    /// <summary>
    /// 換裝服裝
    /// </summary>
    void Dressing()
    {
        if (m_VisitData != null)
        {
            // The main avatar is cleared first, so no earlier garment survives under the target's
            // outfit.
            SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();

            //穿衣
            if (m_VisitData.sWearID != null)
            {
                // Temporary parts for positions 8, 9 and 14 are cleared to 0, then refilled only
                // from target garments in those positions. A target without such a garment leaves
                // that position at 0.
                SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_8, 0);
                SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_9, 0);
                SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_14, 0);

                for (int i = 0; i < m_VisitData.sWearID.Length; i++)
                {
                    S_Clothes_Tmp sClothes_Tmp = GameDataDB.ClothesDB.GetData(m_VisitData.sWearID[i]);
                    if (sClothes_Tmp == null)
                    {
                        continue;
                    }

                    if (sClothes_Tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
                    {
                        SWDApplication.instance.avatarSystem.SetTmpPart(sClothes_Tmp.WearPosition, sClothes_Tmp.GUID);
                    }

                    if (sClothes_Tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
                    {
                        SWDApplication.instance.avatarSystem.SetTmpPart(sClothes_Tmp.WearPosition, sClothes_Tmp.GUID);
                    }

                    if (sClothes_Tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
                    {
                        SWDApplication.instance.avatarSystem.SetTmpPart(sClothes_Tmp.WearPosition, sClothes_Tmp.GUID);
                    }
                }

                // Applies every listed garment, including ones the first loop skipped for lacking
                // a template.
                for (int i = 0; i < m_VisitData.sWearID.Length; i++)
                {
                    SWDApplication.instance.avatarSystem.SetAvatarPartTexture(m_VisitData.sWearID[i], false);
                }
            }
            SWDApplication.instance.avatarSystem.PartSelector.SetHairColor(m_VisitData.iHairColor);

            //髮型
            if (m_VisitData.sSalonID != null)
            {
                // sSalonID is read at indices 0 to 4 below, so a non-null array needs at least
                // five entries; the speaker name is set only when the array exists.
                for (int i = 0; i < m_VisitData.sSalonID.Length; i++)
                {
                    SWDApplication.instance.avatarSystem.SetAvatarPartTexture(m_VisitData.sSalonID[i], false);
                }

                SetSpeakName(m_VisitData.strRoleName);

                //設置角色面向
                friendInfor.SetHairPartTexture(m_VisitData.sSalonID[0], m_VisitData.iHairColor);//頭髮
                friendInfor.SetHeadPartTexture(m_VisitData.sSalonID[4]);   //頭盔(頭)
                friendInfor.SetEyesPartTexture(m_VisitData.sSalonID[1]);  //眼鏡
                friendInfor.SetBlushPartTexture(m_VisitData.sSalonID[3]); //臉紅
                friendInfor.SetMouthPartTexture(m_VisitData.sSalonID[2]); //嘴巴
            }

            //拜訪對象名字等級狀態
            friendInfor.SetFriendInfo(m_VisitData.strRoleName, m_VisitData.iLevel, string.Empty);

            //稱號
            S_ArtistTitleData_Tmp sArtistTitleData_Tmp = GameDataDB.ArtistTitleDataDB.GetData(m_VisitData.iTitle);
            // An unknown title ID gives an empty title rather than leaving the previous text.
            if (sArtistTitleData_Tmp != null)
            {
                friendInfor.SetFriendTitle(sArtistTitleData_Tmp.TitleName);
            }
            else
            {
                friendInfor.SetFriendTitle(string.Empty);
            }

            //設置背景
            SetRoomBG(m_VisitData.iRoomLevel);
        }
        //换回服装
        partSelector.RemoveAllWear();

        // From here the player's own look is applied, whether or not m_VisitData was set. The
        // avatar system's temporary parts for positions 8, 9 and 14 are reset and refilled from
        // the player's garments, while textures go to the second avatar through partSelector.
        SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_8, 0);
        SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_9, 0);
        SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_14, 0);

        // The GUID for each slot depends on the player's clothes image. Wear takes
        // defaultWearData, Outfit takes sOutfitData at the same index (so it must be at least as
        // long), and any other mode leaves 0 for the lookup.
        for (int wearIndex = 0; wearIndex < SWDApplication.instance.avatarSystem.defaultWearData.Count; wearIndex++)
        {
            //主角服裝屬性
            int finalGUID = 0;

            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Wear)
            {
                finalGUID = SWDApplication.instance.avatarSystem.defaultWearData[wearIndex];
            }
            else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Outfit)
            {
                finalGUID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[wearIndex];
            }

            S_Clothes_Tmp sClothes_Tmp = GameDataDB.ClothesDB.GetData(finalGUID);
            if (sClothes_Tmp == null)
            {
                continue;
            }

            if (sClothes_Tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(sClothes_Tmp.WearPosition, sClothes_Tmp.GUID);
            }

            if (sClothes_Tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(sClothes_Tmp.WearPosition, sClothes_Tmp.GUID);
            }

            if (sClothes_Tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(sClothes_Tmp.WearPosition, sClothes_Tmp.GUID);
            }
        }

        // These textures go onto the second avatar only, not the shared avatar system.
        List<int> clothesList = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData;
        for (int i = 0; i < clothesList.Count; i++)
        {
            partSelector.SetPartTexture(clothesList[i], false);
        }

        List<int> salonList = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;
        for (int i = 0; i < salonList.Count; i++)
        {
            partSelector.SetPartTexture(salonList[i], false);
        }

        partSelector.SetHairColor(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor);

        BGSwitch(true);
    }

    void SetSpeakName(string speakerName)
    {
        if (uiLabSpeakerName != null)
        {
            uiLabSpeakerName.text = speakerName;
        }
    }

    /// <summary>
    /// 設置拜訪對象房間背景
    /// </summary>
    /// <param name="roomLV"></param>
    void SetRoomBG(int roomLV)
    {
        // Level 0 leaves whatever texture the background already had; BGSwitch(true) at the end of
        // Dressing still shows the background object.
        if (roomLV == 0)
        {
            return;
        }

        if (m_UISprBG != null)
        {
            m_UISprBG.mainTexture = SWDApplication.instance.roomSystem.m_RoomManager.m_CutTexture;
        }
        else
        {
            SWDApplication.UniWarningDebug("ERROR:未設置背景介面實例參照!");
        }
    }

    /// <summary>
    /// Turned on at the end of Dressing and off at exit; the texture itself comes from SetRoomBG.
    /// </summary>
    void BGSwitch(bool sw)
    {
        if (m_UISprBG != null)
        {
            m_UISprBG.gameObject.SetActive(sw);
        }
    }

    /// <summary>
    /// 淡化遮罩完成回呼 (Enter)
    /// </summary>
    /// <param name="obj"></param>
    void OnMaskFadeOutForEnter(object obj)
    {
        // The enter dialog starts in Main mode. dialogIndex is not reset here, so it starts from
        // the field's initial zero.
        m_DialogContent = GetEnterDialog();
        m_DialogType = EDialogType.Main;
        StartDialog();
    }

    /// <summary>
    /// 取得進入時句子
    /// </summary>
    /// <returns></returns>
    string[] GetEnterDialog()
    {
        // Example: player title level 8 and target level 3 give 8 - 3 = 5 > 3, so the run starting
        // at 18081 follows the non-friend greeting run. A gap of exactly 3 either way falls to
        // 18091, and friends get only the 18001 run.
        List<string> dialogList = new List<string>();

        if (!m_IsFriend)
        {
            dialogList.AddRange(GetSentenceList(18011));

            int level = SWDApplication.instance.roleSystem.GetRole_TitleLevel();
            int enemyLevel = SWDApplication.instance.titleSystem.GetTitleLevel(m_VisitData.iTitle);
            if (level - enemyLevel > 3)
            {
                dialogList.AddRange(GetSentenceList(18081));
            }
            else if (enemyLevel - level > 3)
            {
                dialogList.AddRange(GetSentenceList(18071));
            }
            else
            {
                dialogList.AddRange(GetSentenceList(18091));
            }
        }
        else if (m_IsFriend == true)
        {
            dialogList.AddRange(GetSentenceList(18001));
        }

        return dialogList.ToArray();
    }

    /// <summary>
    /// Reads consecutive GUIDs from the start ID until one is missing. Example: if 18011 and 18012
    /// exist but 18013 does not, two sentences come back; a missing start ID gives an empty list.
    /// </summary>
    List<string> GetSentenceList(int sentenceGuid)
    {
        List<string> dialogList = new List<string>();

        while (true)
        {
            S_Sentence_Tmp sSentenceTmp = GameDataDB.SentenceDB.GetData(sentenceGuid);
            if (sSentenceTmp == null)
            {
                break;
            }
            else
            {
                dialogList.Add(sSentenceTmp.Sentence);
                sentenceGuid++;
            }
        }

        return dialogList;
    }

    void StartDialog()
    {
        // Empty content ends the run at once, so a missing sentence run skips straight to the next
        // stage.
        if (m_DialogContent == null || m_DialogContent.Length == 0)
        {
            switch (m_DialogType)
            {
                case EDialogType.Main:
                    OnMainDialogFinished();
                    break;
                case EDialogType.Quest:
                    OnQuestDialogFinished();
                    break;
                case EDialogType.TouchRole:
                    OnTouchDialogFinished();
                    break;
            }
            return;
        }

        // Past the last sentence, the same handler dispatch runs. Example: three sentences play at
        // indexes 0, 1 and 2, and index 3 lands here.
        if (dialogIndex >= m_DialogContent.Length)
        {
            switch (m_DialogType)
            {
                case EDialogType.Main:
                    OnMainDialogFinished();
                    break;
                case EDialogType.Quest:
                    OnQuestDialogFinished();
                    break;
                case EDialogType.TouchRole:
                    OnTouchDialogFinished();
                    break;
            }
            return;
        }

        //單句對白內容
        SetDialogContent(m_DialogContent[dialogIndex]);

        // The boxes open only with the first sentence; later sentences just replace the text.
        if (dialogIndex == 0)
        {
            //對話框開啟
            if (m_DialogBoxGO != null)
            {
                m_DialogBoxGO.SetActive(true);
            }
            if (m_DialogNameBoxGO != null)
            {
                m_DialogNameBoxGO.SetActive(true);
            }
        }

        //倒數開始
        WaitDialog();
    }

    /// <summary>
    /// Each sentence stays about 2 seconds unless the speak box is clicked; Update then calls
    /// NextDialog.
    /// </summary>
    void WaitDialog()
    {
        //設定時間
        timeFlag = Time.time + 2.0f;

        //開始倒數
        m_WaitFlag = true;
    }

    public void OnClickSpeakBox()
    {
        // Moves the deadline to now, so the next Update after time moves on advances the sentence.
        // While nothing is waiting, m_WaitFlag is false and this has no visible effect.
        timeFlag = Time.time;
    }

    /// <summary>
    /// 查看目標玩家獎盃
    /// </summary>
    public void OnOpenAward()
    {
        // Relies on m_VisitData set by OpenVisitRoom.
        RequestTargetAwards(m_VisitData.iTargetRoleID);
    }

    private void Update()
    {
        // The flag is cleared before NextDialog so each deadline advances one sentence;
        // StartDialog arms it again for the next one.
        if (m_WaitFlag && Time.time > timeFlag)
        {
            m_WaitFlag = false;
            NextDialog();
        }
    }

    /// <summary>
    /// 下一句
    /// </summary>
    void NextDialog()
    {
        dialogIndex++;
        StartDialog();
    }

    /// <summary>
    /// 單句對白內容
    /// </summary>
    /// <param name="content"></param>
    void SetDialogContent(string content)
    {
        if (m_UILabSpeakContent != null)
        {
            // Uses the same markup prefix as the option labels in Question.
            m_UILabSpeakContent.text = "[464646]" + content;
        }
    }

    void OnMainDialogFinished()
    {
        // The record is reloaded below so the cap and per-target checks see entries added earlier,
        // including those written by OnQuitionResult.
        if (m_VisitRecord == null)
        {
            m_VisitRecord = new ClientRolesDate();
        }

        //資料暫存
        m_VisitRecord.GetData(ENUM_RolePrefsString.VisitTopicRecord);

        // Friends may take the quiz once per target, within the daily cap; every other path goes
        // straight to StartOpera.
        if (m_IsFriend)
        {
            //拜訪有紀錄
            if (m_VisitRecord != null)
            {
                // Example: with a cap of 5 and five targets already recorded, the count check
                // stops the quiz; a target already in the record is stopped by the second check.
                int maxCount = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxVisitRewardTimes;
                //拜訪人數達到上限
                if (m_VisitRecord.GetRoleCount() >= maxCount)
                {
                    SWDApplication.UniWarningDebug("Warning:超過每日拜訪次數上限");
                    StartOpera();
                    return;
                }

                //此角色已領過獎勵
                if (m_VisitRecord.CheckRecord(m_VisitData.iTargetRoleID))
                {
                    SWDApplication.UniWarningDebug("Warning:此好友已經拿過獎勵了");
                    StartOpera();
                    return;
                }
            }

            //進入問答
            SWDApplication.instance.StartCoroutine(Displacement(true));
        }
        else
        {
            //開始使用道具
            StartOpera();
        }
    }

    IEnumerator Displacement(bool enterQuest)
    {
        // Starts from the main avatar's current position and size. t grows by 4 times the frame
        // time, so the move takes about a quarter second, and Vector3.Lerp clamps t so the last
        // step lands on the target.
        Vector3 initPos = SWDApplication.instance.avatarSystem.GetAvatarPostion();
        Vector3 destPos = Vector3.zero;

        Vector3 initSca = SWDApplication.instance.avatarSystem.GetAvatarSize();
        Vector3 destSca = Vector3.zero;

        if (enterQuest == false)
        {
            // Return trip: options are hidden and the avatar goes back to the visit position set
            // at entry.
            m_OptionGO.SetActive(false);

            destPos = new Vector3(0.6f, -0.99f, 1.0f);
            destSca = new Vector3(1.1f, 1.1f, 1.0f);
        }
        else if (enterQuest == true)
        {
            // Quiz trip: the second avatar is hidden, and the main avatar is enlarged to 1.6 and
            // moved left.
            partSelector.avatarGirl.SetActive(false);

            destPos = new Vector3(-0.63f, -1.75f, 1.0f);
            destSca = new Vector3(1.6f, 1.6f, 1.0f);
        }
        float t = 0;
        while (t < 1)
        {
            t += Time.deltaTime * 4.0f;
            SWDApplication.instance.avatarSystem.SetAvatarPosition(Vector3.Lerp(initPos, destPos, t));
            SWDApplication.instance.avatarSystem.SetAvatarScale(Vector3.Lerp(initSca, destSca, t));
            yield return 0;
        }

        // The next stage runs only after the move finishes. The return trip switches to Quest mode
        // and plays the reply dialog stored by OnQuitionResult.
        if (enterQuest == false)
        {
            partSelector.avatarGirl.SetActive(true);

            m_DialogType = EDialogType.Quest;
            StartDialog();
        }
        else if (enterQuest == true)
        {
            Question();
        }
    }

    /// <summary>
    /// 問答對話結束，顯示獲得內容
    /// </summary>
    void OnQuestDialogFinished()
    {
        // The reward message shows once, then the idle state starts whether or not there was a
        // message.
        if (isShowGot)
        {
            SWDApplication.instance.ShowConfirmWindow(m_GotContent);
            isShowGot = false;
        }

        StartOpera();
    }

    /// <summary>
    /// 提問與回答內容
    /// </summary>
    void Question()
    {
        // Each setup failure falls back to StartOpera, so the visit still reaches its idle state.
        if (m_OptionGO == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置選項開關物件實例參照!");
            StartOpera();
            return;
        }

        if (m_UILabOptions == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置選項文字介面實例參照!");
            StartOpera();
            return;
        }

        m_VisitTopicTmp = GetRandomTopicTmp();
        if (m_VisitTopicTmp == null)
        {
            SWDApplication.UniWarningDebug("ERROR:找不到題庫樣版!");
            StartOpera();
            return;
        }

        // Value 0 stands for Answer_1, the correct answer. Example: a shuffle of [2, 0, 3, 1]
        // shows Answer_3, Answer_1, Answer_4, Answer_2 and sets m_AnswerOption to 1. Slots beyond
        // the label count are skipped.
        List<int> answerIndex = new List<int>() { 0, 1, 2, 3 };
        answerIndex = RandomSortList(answerIndex);
        for (int i = 0; i < answerIndex.Count; i++)
        {
            //超過選項數量
            if (i > m_UILabOptions.Length - 1)
            {
                break;
            }

            //正解
            if (answerIndex[i] == 0)
            {
                m_AnswerOption = i;
            }

            switch (answerIndex[i])
            {
                case 0:
                    m_UILabOptions[i].text = "[464646]" + m_VisitTopicTmp.Answer_1;
                    break;
                case 1:
                    m_UILabOptions[i].text = "[464646]" + m_VisitTopicTmp.Answer_2;
                    break;
                case 2:
                    m_UILabOptions[i].text = "[464646]" + m_VisitTopicTmp.Answer_3;
                    break;
                case 3:
                    m_UILabOptions[i].text = "[464646]" + m_VisitTopicTmp.Answer_4;
                    break;
            }
        }

        // The question text replaces the dialog label. No wait timer is armed, so it stays until
        // an option is clicked.
        m_OptionGO.SetActive(true);
        //單句對白
        SetDialogContent(m_VisitTopicTmp.TopicContent);
    }

    /// <summary>
    /// Inserting each item at a random index from 0 to the current count gives a random order; the
    /// input list is left as is. Example: inserting 0, 1, 2 at positions 0, 0, 1 gives [1, 2, 0].
    /// </summary>
    public List<T> RandomSortList<T>(List<T> ListT)
    {
        System.Random random = new System.Random();
        List<T> newList = new List<T>();
        foreach (T item in ListT)
        {
            newList.Insert(random.Next(newList.Count + 1), item);
        }
        return newList;
    }

    public void OnClickOption_0()
    {
        OnClickOption(0);
    }

    public void OnClickOption_1()
    {
        OnClickOption(1);
    }

    public void OnClickOption_2()
    {
        OnClickOption(2);
    }

    public void OnClickOption_3()
    {
        OnClickOption(3);
    }

    void OnClickOption(int optionIndex)
    {
        //全部選項取消點擊，未選的灰掉
        for (int i = 0; i < m_UILabOptions.Length; i++)
        {
            // Every option's collider is turned off, so only one answer can be picked. Each
            // label's parent must carry a Collider and a child UISprite.
            m_UILabOptions[i].transform.parent.GetComponent<Collider>().enabled = false;
            if (i != optionIndex)
            {
                m_UILabOptions[i].transform.parent.GetComponentInChildren<UISprite>().color = Color.gray;
            }
        }

        // Correctness is a slot comparison with the index Question stored for Answer_1.
        m_IsRight = (optionIndex == m_AnswerOption);

        //延遲後繼續往後傳送
        Invoke("PostServerAnswer", 0.75f);
    }

    void PostServerAnswer()
    {
        // Sends only the target's ID and whether the answer was right; reward type and amounts are
        // not computed here.
        JsonSlot_Social.VisitTopic(m_VisitData.iTargetRoleID, m_IsRight ? ENUM_FriendVisitRewardAnswer.ENUM_FriendVisitRewardAnswer_Correct : ENUM_FriendVisitRewardAnswer.ENUM_FriendVisitRewardAnswer_Wrong);
    }

    /// <summary>
    /// 取得隨機題庫資料
    /// </summary>
    /// <returns></returns>
    S_FriendVisitTopic_Tmp GetRandomTopicTmp()
    {
        List<int> guidList = new List<int>();

        // ResetByOrder rewinds the ordered reader so the loop reads from the start. Random.Range
        // with int bounds excludes the upper one, so each index in the list can be picked.
        GameDataDB.FriendVisitTopicDB.ResetByOrder();
        for (int i = 0, max = GameDataDB.FriendVisitTopicDB.GetDataSize(); i < max; i++)
        {
            guidList.Add(GameDataDB.FriendVisitTopicDB.GetDataByOrder().GUID);
        }

        if (guidList.Count == 0)
        {
            return null;
        }

        int guid = guidList[UnityEngine.Random.Range(0, guidList.Count)];
        return GameDataDB.FriendVisitTopicDB.GetData(guid);
    }

    /// <summary>
    /// 答題回復
    /// </summary>
    /// <param name="emRewardType"></param>
    /// <param name="iRewardValue"></param>
    /// <param name="iAddWit"></param>
    public void OnQuitionResult(ENUM_FriendVisitRewardType emRewardType, int iRewardValue, int iAddWit)
    {
        //獲取物件名稱
        bool gotName = true;
        string objectType = string.Empty;
        int objectValue = 0;

        // None, or an item without a template, sets gotName false, so no reward line, message or
        // record is produced. Money and Diamond use the amount, and an item counts as 1.
        switch (emRewardType)
        {
            case ENUM_FriendVisitRewardType.ENUM_FriendVisitRewardType_None:
                gotName = false;
                break;
            case ENUM_FriendVisitRewardType.ENUM_FriendVisitRewardType_Money:
                objectType = SentenceManager.GetSystemSentence(4);
                objectValue = iRewardValue;
                break;
            case ENUM_FriendVisitRewardType.ENUM_FriendVisitRewardType_Diamond:
                objectType = SentenceManager.GetSystemSentence(5);
                objectValue = iRewardValue;
                break;
            case ENUM_FriendVisitRewardType.ENUM_FriendVisitRewardType_Item:
                S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(iRewardValue);
                if (itemTmp == null)
                {
                    gotName = false;
                    break;
                }
                objectType = itemTmp.Name;
                objectValue = 1; //寫死，因為這邊拿到的都不是拼圖
                break;
        }

        // Resetting to zero lets the reply dialog start at its first sentence when
        // Displacement(false) replays it.
        ResetDialogFlag();

        List<string> dialogList = new List<string>();

        // Topic types other than the two listed add no sentences, so only the reward line, if any,
        // is played.
        if (m_IsRight == false)
        {
            switch (m_VisitTopicTmp.Type)
            {
                case ENUM_FriendVisitTopicType.ENUM_VisitTopicType_0:
                    dialogList.AddRange(GetSentenceList(18051));
                    break;
                case ENUM_FriendVisitTopicType.ENUM_VisitTopicType_1:
                    dialogList.AddRange(GetSentenceList(18031));
                    break;
            }
        }
        else if (m_IsRight == true)
        {
            //答對
            switch (m_VisitTopicTmp.Type)
            {
                case ENUM_FriendVisitTopicType.ENUM_VisitTopicType_0:
                    dialogList.AddRange(GetSentenceList(18041));
                    break;
                case ENUM_FriendVisitTopicType.ENUM_VisitTopicType_1:
                    dialogList.AddRange(GetSentenceList(18021));
                    break;
            }
        }

        if (gotName == true)
        {
            dialogList.Add(SentenceManager.GetSystemSentence(18061));

            //顯示訊息
            if (m_IsRight == false)
            {
                // Format arguments are {0} the amount and {1} the reward name; for a correct
                // answer that gained wit, {2} is the wit amount.
                m_GotContent = string.Format(SentenceManager.GetSystemSentence(18504), objectValue, objectType);
            }
            else if (m_IsRight == true)
            {
                if (iAddWit > 0)
                {
                    m_GotContent = string.Format(SentenceManager.GetSystemSentence(18502), objectValue, objectType, iAddWit);
                }
                else
                {
                    m_GotContent = string.Format(SentenceManager.GetSystemSentence(18503), objectValue, objectType);
                }
            }

            // The target is recorded only when a named reward was given, and that record later
            // blocks a second quiz with the same target.
            isShowGot = true;

            //記錄
            //訊息暫存取出紀錄
            if (m_VisitRecord == null)
            {
                m_VisitRecord = new ClientRolesDate();
                m_VisitRecord.GetData(ENUM_RolePrefsString.VisitTopicRecord);
            }
            else
            {
                m_VisitRecord.GetData(ENUM_RolePrefsString.VisitTopicRecord);
            }

            //加入紀錄
            m_VisitRecord.Add(m_VisitData.iTargetRoleID);

            //有獎勵才去更新獎勵狀態好友列表
            if (Friend_SetupFriendList.instanceFriendList != null)
            {
                Friend_SetupFriendList.instanceFriendList.ResetRewardSchematic();
            }
        }

        //獲取句子內容
        m_DialogContent = dialogList.ToArray();

        // The return move plays the reply dialog once the avatar is back in place.
        SWDApplication.instance.StartCoroutine(Displacement(false));
    }

    /// <summary>
    /// 開始拜訪狀態，恢復介面可操作性
    /// </summary>
    void StartOpera()
    {
        //房間按鈕開啟
        if (m_RoomButtonGO != null)
        {
            // This idle state is where the enter, quiz and touch stages end. The buttons turned on
            // here are hidden again by a touch and switched off at exit.
            m_RoomButtonGO.SetActive(true);
        }

        //拜訪結束-對話框關閉
        if (m_DialogBoxGO != null)
        {
            m_DialogBoxGO.SetActive(false);
        }
        //拜訪結束-對話框關閉
        if (m_DialogNameBoxGO != null)
        {
            m_DialogNameBoxGO.SetActive(false);
        }

        //拜訪結束-打開獎盃按鈕
        if (m_ButtonAward != null)
        {
            m_ButtonAward.SetActive(true);
        }

        //好友不開加入好友按鈕
        if (!m_IsFriend)
        {
            //開啟按鈕(加入好友)
            if (m_ButtonGO != null)
            {
                m_ButtonGO.SetActive(true);
            }
        }
    }

    public void OnClickReturn()
    {
        // Starts the exit behind the mask; the restore runs in OnMaskFadeInForExit once the fade
        // completes.
        UIFade.FadeOutFadeIn(null, m_BlackMaskGO, OnMaskFadeInForExit, null, 0f, true);
    }

    void OnMaskFadeInForExit(object obj)
    {
        //穿回原本的服裝
        ResetWearData();

        //釋放玩轉台/場景功能
        SWDApplication.instance.mastersSystem.LockAvatar(true);

        //自動走路開關
        SWDApplication.instance.avatarSystem.FreezeSwitch(m_AvatarFreeze);
        // The camera goes back to its Awake depth, and the avatar to the values
        // SetAvatarVisitPosition saved.
        if (m_AvatarCamera != null)
        {
            m_AvatarCamera.depth = m_AvatarCameraDepth;
        }
        SWDApplication.instance.avatarSystem.SetAvatarPosition(m_AvatarPosition);
        SWDApplication.instance.avatarSystem.SetAvatarScale(m_AvatarScale);
        SWDApplication.instance.avatarSystem.SetAvatarActive(m_AvatarEnable);

        BGSwitch(false);//只有Enter階段能開

        // The room copy destroys itself after its shot; the room system gets its own manager back.
        if (m_OriginRoomManager != null)
        {
            SWDApplication.instance.roomSystem.m_RoomManager = m_OriginRoomManager;
            m_OriginRoomManager = null;
        }

        //房間按鈕關閉
        if (m_RoomButtonGO != null)
        {
            m_RoomButtonGO.SetActive(false);
        }

        //關閉物件
        VisitBase derivedRef = GetVisitDerived(m_VisitData.visitType);
        // Only the VisitBase whose visitType matches this visit is switched off.
        if (derivedRef != null)
        {
            derivedRef.GOSwitch(false);
        }

        //刪除主角
        if (partSelector != null)
        {
            // Destroys the second avatar made in SetAvatarGO_L; the shared main avatar stays.
            Destroy(partSelector.avatarGirl);
        }

        //隱藏按鈕(加入好友)
        if (m_ButtonGO != null)
        {
            m_ButtonGO.SetActive(false);
        }

        //隱藏目標玩家獎盃位置
        if (m_ButtonAward != null)
        {
            m_ButtonAward.SetActive(false);
        }

        //刷新狀態
        JsonSlot_Social.IsRefreshSocialUI = true;

        //大遮罩淡入退出
        UIFade.FadeOutFadeIn(m_BlackMaskGO, null, OnMaskFadeOutForExit, null, 0f, true);
    }

    void ResetWearData()
    {
        // Passes m_IsPartical to each part, so the caller decides how much of the restored look
        // applies; hair color is set after the parts in both branches.
        if (m_InitWearData != null)
        {
            SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();

            //穿衣
            if (m_InitWearData.sWearID != null)
            {
                for (int i = 0; i < m_InitWearData.sWearID.Length; i++)
                {
                    SWDApplication.instance.avatarSystem.SetAvatarPartTexture(m_InitWearData.sWearID[i], m_IsPartical);
                }
            }

            if (m_InitWearData.sSalonID != null)
            {
                for (int i = 0; i < m_InitWearData.sSalonID.Length; i++)
                {
                    SWDApplication.instance.avatarSystem.SetAvatarPartTexture(m_InitWearData.sSalonID[i], m_IsPartical);
                }
            }

            SWDApplication.instance.avatarSystem.PartSelector.SetHairColor(m_InitWearData.iHairColor);
        }
        else
        {
            SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();

            List<int> clothesList = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData;
            for (int i = 0; i < clothesList.Count; i++)
            {
                SWDApplication.instance.avatarSystem.SetAvatarPartTexture(clothesList[i], m_IsPartical);
            }

            List<int> salonList = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;
            for (int i = 0; i < salonList.Count; i++)
            {
                SWDApplication.instance.avatarSystem.SetAvatarPartTexture(salonList[i], m_IsPartical);
            }

            SWDApplication.instance.avatarSystem.PartSelector.SetHairColor(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor);
        }
    }

    void OnMaskFadeOutForExit(object obj)
    {
        // The callback runs before destruction, both here at the normal exit and on the early
        // abort in OpenVisitRoom.
        if (m_OnFinished != null)
        {
            m_OnFinished(m_OnFinishedObj);
        }

        //摧毀自己
        if (this != null)
        {
            Destroy(gameObject);
        }

        SWDApplication.ReleaseUnusedMemory();
    }

    void ResetDialogFlag()
    {
        dialogIndex = 0;
    }

    public void OnClickInvite()
    {
        //申請好友成功的條件由接收方回復時再刪除
        JsonSlot_Social.ApplyForSocial(m_VisitData.iTargetRoleID, m_VisitData.bFriendFull);
    }

    /// <summary>
    /// 交友申請成功(使用動作順序呼叫)
    /// </summary>
    public void OnAddFriendSuccess()
    {
        // Hides only the invite button; m_IsFriend keeps its value for the rest of the visit.
        if (m_ButtonGO != null)
        {
            m_ButtonGO.SetActive(false);
        }
    }
    /// <summary>
    /// 拜訪-摸他回調
    /// </summary>
    public void OnTouchTargetBody()
    {
        // The buttons are hidden so idle actions cannot start during the reaction;
        // OnTouchDialogFinished brings them back through StartOpera.
        ResetDialogFlag();
        m_DialogContent = GetTouchDialog();

        //關閉按鈕
        if (m_RoomButtonGO != null)
        {
            m_RoomButtonGO.SetActive(false);
        }
        //隱藏按鈕(加入好友)
        if (m_ButtonGO != null)
        {
            m_ButtonGO.SetActive(false);
        }
        //隱藏獎盃按鈕
        if (m_ButtonAward != null)
        {
            m_ButtonAward.SetActive(false);
        }

        m_DialogType = EDialogType.TouchRole;
        StartDialog();
    }

    string[] GetTouchDialog()
    {
        List<string> dialogList = new List<string>();

        if (!m_IsFriend)
        {
            // The first ten touches choose a run by title-level gap, and from the eleventh one run
            // is used. Example: with the player at level 10 and a non-friend target at 5, the
            // second touch has round 1, so the run starting at 18201 plays and the round moves to
            // 2.
            if (touchTimes < 10)
            {
                int level = SWDApplication.instance.roleSystem.GetRole_TitleLevel();
                S_ArtistTitleData_Tmp enemyTitleTmp = GameDataDB.ArtistTitleDataDB.GetData(m_VisitData.iTitle);
                int enemyLevel = SWDApplication.instance.titleSystem.GetTitleLevel(m_VisitData.iTitle);
                if (level - enemyLevel > 3)
                {
                    switch (m_Round)
                    {
                        case 0:
                            dialogList.AddRange(GetSentenceList(18191));
                            break;
                        case 1:
                            dialogList.AddRange(GetSentenceList(18201));
                            break;
                        case 2:
                            dialogList.AddRange(GetSentenceList(18211));
                            break;
                    }
                    
                }
                else if (enemyLevel - level > 3)
                {
                    switch (m_Round)
                    {
                        case 0:
                            dialogList.AddRange(GetSentenceList(18141));
                            break;
                        case 1:
                            dialogList.AddRange(GetSentenceList(18151));
                            break;
                        case 2:
                            dialogList.AddRange(GetSentenceList(18171));
                            break;
                    }
                   
                }
                else
                {
                    switch (m_Round)
                    {
                        case 0:
                            dialogList.AddRange(GetSentenceList(18221));
                            break;
                        case 1:
                            dialogList.AddRange(GetSentenceList(18231));
                            break;
                        case 2:
                            dialogList.AddRange(GetSentenceList(18241));
                            break;
                    }
                    
                }
                // The round wraps after 2 and advances only during the first ten touches.
                m_Round++;
                if (m_Round > 2)
                {
                    m_Round = 0;
                }
            }
            else
            {
                dialogList.AddRange(GetSentenceList(18251));
            }
        }
        else if (m_IsFriend == true)
        {
            if (touchTimes < 10)
            {
                int level = SWDApplication.instance.roleSystem.GetRole_TitleLevel();
                S_ArtistTitleData_Tmp enemyTitleTmp = GameDataDB.ArtistTitleDataDB.GetData(m_VisitData.iTitle);
                int enemyLevel = SWDApplication.instance.titleSystem.GetTitleLevel(m_VisitData.iTitle);
                if (level - enemyLevel > 3)
                {
                    dialogList.AddRange(GetSentenceList(18111));
                }
                else if (enemyLevel - level > 3)
                {
                    dialogList.AddRange(GetSentenceList(18101));
                }
                else
                {
                    dialogList.AddRange(GetSentenceList(18121));
                }
            }
            else
            {
                dialogList.AddRange(GetSentenceList(18131));
            }
           
        }
        // Counted on every touch, including those past the tenth.
        touchTimes++;

        return dialogList.ToArray();
    }

    void OnTouchDialogFinished()
    {
        //開始拜訪狀態，恢復介面可操作性
        StartOpera();
    }

    /// <summary>
    /// 向伺服器請求更新被檢視用戶獎狀
    /// </summary>
    /// <param name="iTargetRoleID"></param>
    public void RequestTargetAwards(int iTargetRoleID)
    {
        // Cleared first so records from an earlier request do not mix with the new target's.
        sTargetAwardsData.Clear();
        JsonSlot_Social.ViewingTargetAwards(iTargetRoleID);
    }

    /// <summary>
    /// 將被檢視用戶獎狀記錄起來
    /// </summary>
    /// <param name="sAwardsData"></param>
    public void UpdateTargetAwards(S_AwardsData sAwardsData)
    {
        // Records in sTargetAwardsData are keyed by iDBFID, so a repeated record replaces the
        // earlier one.
        if (sTargetAwardsData.ContainsKey(sAwardsData.iDBFID))
        {
            sTargetAwardsData[sAwardsData.iDBFID] = sAwardsData;
        }
        else
        {
            sTargetAwardsData.Add(sAwardsData.iDBFID, sAwardsData);
        }
    }

    /// <summary>
    /// 顯示被檢視用戶獎狀頁面
    /// </summary>
    public void ShowTargetAwards()
    {
        //開啟獎盃頁面
        SWDApplication.instance.awardsSystem.AddAwardCupPage(false);
        // The layer is set on the whole page hierarchy right after the page is added.
        AwardsSystem.SetLayerRecursively(SWDApplication.instance.awardsSystem.m_awardCupPage, 31); //玩轉台LAYER
    }
}
