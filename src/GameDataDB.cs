/// <summary>
/// GameDataDB.cs
/// 所有已讀取 DBF,完成序列化的物件都在這
/// </summary>
using UnityEngine;
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;

/// <summary>
/// Holds every game data table as static state and fills each one from .dbf text files that carry
/// one JSON row per line. DetectDBFUpdate and LoadDBF fetch a remote XML update list, compare each
/// entry's time with the time stored in user prefs, and pass the stale files on to the patch
/// system. LoadDBFData then reads the tables in a fixed order through GetPath_DBF, LoadFromFile and
/// CovertData, and LoadOtherDBFData appends further dialogue files afterwards. Once the tables are
/// in, derived state is built: clothing fixes, the function switch array and the furniture suit
/// GUID list. Progress is reported through public static flags and counters.
/// </summary>
public class GameDataDB{
    /// <summary>
    /// Folder prefix that GetPath_DBF puts before every table file name. Initialize sets it, and so
    /// does each language branch of LoadDBF, where it always ends in "/". File names are appended
    /// with no separator, so any value set here must end in one.
    /// </summary>
    private static string m_DBF_Path;

    /// <summary>
    /// Set by LoadDBFData when Dialogue0 yields no rows and Dialogue_D0 is read in its place.
    /// LoadOtherDBFData reads it to choose between the numbered Dialogue_D segments and the fixed
    /// Dialogue1 to Dialogue4 files.
    /// </summary>
    private static bool newDialogue = false;
    
    /// <summary>
    /// Number of update-list entries judged stale. DetectDBFUpdate adds to it without resetting it
    /// first. LoadDBF sets it back to zero once its own list fetch succeeds, recounts it, and
    /// passes the result to StartDownloadDBFData.
    /// </summary>
    public static int UpdateDBFCount = 0;
    /// <summary>
    /// Set by DetectDBFUpdate just before it starts LoadDBF, and cleared near the end of
    /// LoadDBFData after every table has been read.
    /// </summary>
    public static bool NewDBFDownloading = false; // 分割下載資料庫中

	//登出提示
	public static bool NetworkError = false;
    
    /// <summary>
    /// Set only at the end of LoadDBFData, after the last table is read. No yield follows it there,
    /// so the derived-data steps after it finish in the same frame.
    /// </summary>
    public static bool InitialDone = false;   // 是否初始化完成
    /// <summary>
    /// Set at the end of LoadOtherDBFData once the extra dialogue files have been tried. It is set
    /// whether or not any of them loaded.
    /// </summary>
    public static bool LoadDialogueDone = false;  // 是否讀取完成
    /// <summary>
    /// Set as the last step of LoadServerIP, after the bundled local list is read and the version
    /// connection is set up.
    /// </summary>
    public static bool LoadServerIPDone = false;  // 是否讀取完成

    public static bool LoadVersionUpdateListDone = false;   //是否讀取完成
    public static bool LoadVersionUpdateListFail = false;   //是否讀取失敗

    /// <summary>
    /// Progress total: LoadDBFData sets it to 97 and LoadOtherDBFData sets it to 4, and both reset
    /// CurrentLoadDBF to zero.
    /// </summary>
    public static int MaxLoadDBF = 0;       // 要求讀取 DBF 的總數量
    /// <summary>
    /// LoadFromFile adds one for each successful read, and every extra Goods or Dialogue segment
    /// counts too. Failed reads and missing optional files do not advance it.
    /// </summary>
    public static int CurrentLoadDBF = 0;   // 目前讀取 DBF 的總數量

    /// <summary>
    /// 存放 DLC 檔案(多個 Asset)的 AssetBundle 的管理者。
    /// </summary>
    public static AssetBundleLoader m_AssetBundleLoader = new AssetBundleLoader();
    /// <summary>
    /// Keyed by file name with ".dbfs" removed. Each value holds the remote URL, the local path,
    /// the time and the MD5 of one file that LoadDBF found stale. Add throws on a repeated key, so
    /// an update list that names the same file twice ends LoadDBF with an exception. It is cleared
    /// before each recount and again at the end of LoadDBFData.
    /// </summary>
    public static Dictionary<string, DBFLoadData> DBFPathDictionary = new Dictionary<string, DBFLoadData>();
    /// <summary>
    /// One int per ENUM_FunctionSwitchType value below ENUM_FunctionSwitchType_Max.
    /// InitFunctionSwitch fills it and GetFunctionSwitchValue reads it; every slot is 0 until the
    /// first fill.
    /// </summary>
    private static int[] m_sFunctionSwitch = new int[(int)ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_Max];//功能开关数组

    /// <summary>
    /// 協助伺服器與客舨資料一致檢查的容器，不發出請求給伺服器時(開發模式)，忽略此設定
    /// </summary>
    public static Dictionary<string, ServerCheckDbfData> ServerCheckDbfDictionary = new Dictionary<string, ServerCheckDbfData>();

    /// <summary>
    /// Each T_GameDB below is one table that LoadFromFile empties and refills during LoadDBFData.
    /// In this class GetData is always called with a row GUID.
    /// </summary>
    public static T_GameDB<S_CreateRole_Tmp> CreateRoleDB = new T_GameDB<S_CreateRole_Tmp>();
    public static T_GameDB<S_CreateRoleHead_Tmp> CreateRoleHeadDB = new T_GameDB<S_CreateRoleHead_Tmp>();
    public static T_GameDB<S_Clothes_Tmp> ClothesDB = new T_GameDB<S_Clothes_Tmp>();
    public static T_GameDB<S_GirlClothesType_Tmp> GirlClothesTypeDB = new T_GameDB<S_GirlClothesType_Tmp>();
    public static T_GameDB<S_Constellation_Tmp> ConstellationDB = new T_GameDB<S_Constellation_Tmp>();
    public static T_GameDB<S_RandomName_Tmp> RandomNameDB = new T_GameDB<S_RandomName_Tmp>();
    public static T_GameDB<S_WageEarners_Tmp> WageEarnersDB = new T_GameDB<S_WageEarners_Tmp>();

    /// <summary>
    /// Filled twice. LoadServerIP first reads the copy bundled in streaming assets, and LoadDBFData
    /// reads it again later. InitFunctionSwitch looks up the row for localListGUID here.
    /// </summary>
    public static T_GameDB<S_LocalList_Tmp> LocalListDB = new T_GameDB<S_LocalList_Tmp>();
    /// <summary>
    /// GetFunctionSwitchValue looks up one fixed row here for each language.
    /// </summary>
    public static T_GameDB<S_WorldList_Tmp> WorldListDB = new T_GameDB<S_WorldList_Tmp>();

    public static T_GameDB<S_Reward_Tmp> RewardDB = new T_GameDB<S_Reward_Tmp>();

    public static T_GameDB<S_RoleLevel_Tmp> RoleLevelDB = new T_GameDB<S_RoleLevel_Tmp>();
    public static T_GameDB<S_SavvyLevel_Tmp> SavvyLevelDB = new T_GameDB<S_SavvyLevel_Tmp>();
    public static T_GameDB<S_Color_Tmp> ColorDB = new T_GameDB<S_Color_Tmp>();
    public static T_GameDB<S_RandomFamilyName_Tmp> RandomFamilyNameDB = new T_GameDB<S_RandomFamilyName_Tmp>();
    public static T_GameDB<S_RandomWomansName_Tmp> RandomWomansNameDB = new T_GameDB<S_RandomWomansName_Tmp>();
    public static T_GameDB<S_StringFilter_Tmp> StringFilterDB = new T_GameDB<S_StringFilter_Tmp>();////敏感性内容数据表
    public static T_GameDB<S_StringFilterChat_Tmp> StringFilterChatDB = new T_GameDB<S_StringFilterChat_Tmp>();
    public static T_GameDB<S_StringTablePacket_Tmp> StringTablePacketDB = new T_GameDB<S_StringTablePacket_Tmp>(); 
    public static T_GameDB<S_ArtistTitleData_Tmp> ArtistTitleDataDB = new T_GameDB<S_ArtistTitleData_Tmp>();
    public static T_GameDB<S_Scene_Tmp> SceneDB = new T_GameDB<S_Scene_Tmp>();
    public static T_GameDB<S_Event_Tmp> EventDB = new T_GameDB<S_Event_Tmp>();
    public static T_GameDB<S_Support_Tmp> SupportDB = new T_GameDB<S_Support_Tmp>();
    /// <summary>
    /// Filled in two stages. LoadDBFData clears it and reads Dialogue0, or Dialogue_D0 in its
    /// place. LoadOtherDBFData then appends the remaining dialogue files without clearing.
    /// </summary>
    public static T_GameDB<S_Dialogue_Tmp> DialogueDB = new T_GameDB<S_Dialogue_Tmp>();
    public static T_GameDB<S_Quest_Tmp> QuestDB = new T_GameDB<S_Quest_Tmp>();
	public static T_GameDB<S_Store_Tmp> StoreDB = new T_GameDB<S_Store_Tmp>();
    public static T_GameDB<S_Salon_Tmp> SalonDB = new T_GameDB<S_Salon_Tmp>();
    public static T_GameDB<S_ItemMall_Tmp> ItemMallDB = new T_GameDB<S_ItemMall_Tmp>();
	public static T_GameDB<S_NoticeType_Tmp> NoticeTypeDB = new T_GameDB<S_NoticeType_Tmp>();
	/// <summary>
	/// Read from NoticeTV01.dbf, not from a file named after the table.
	/// </summary>
	public static T_GameDB<S_Notice_Tmp> NoticeDB = new T_GameDB<S_Notice_Tmp>();
    public static T_GameDB<S_NoticeTarget_Tmp> NoticeTargetDB = new T_GameDB<S_NoticeTarget_Tmp>();
    public static T_GameDB<S_RoomLevel_Tmp> RoomLevelDB = new T_GameDB<S_RoomLevel_Tmp>();
	public static T_GameDB<S_ArtsAwardsList_Tmp> ArtsAwardsListDB = new T_GameDB<S_ArtsAwardsList_Tmp>();
    public static T_GameDB<S_ArtsAwardsType_Tmp> ArtsAwardsTypeDB = new T_GameDB<S_ArtsAwardsType_Tmp>();
    public static T_GameDB<S_ArtsAwardsGroup_Tmp> ArtsAwardsGroupDB = new T_GameDB<S_ArtsAwardsGroup_Tmp>();
    public static T_GameDB<S_Upgrade_Tmp> UpgradeDB = new T_GameDB<S_Upgrade_Tmp>();
    public static T_GameDB<S_CloseUp_Tmp> CloseUpDB = new T_GameDB<S_CloseUp_Tmp>();
    public static T_GameDB<S_WeeklySchedule_Tmp> WeeklyScheduleDB = new T_GameDB<S_WeeklySchedule_Tmp>();
    public static T_GameDB<S_Masters_Tmp> MastersDB = new T_GameDB<S_Masters_Tmp>();
    public static T_GameDB<S_MastersVoteReward_Tmp> MastersVoteRewardDB = new T_GameDB<S_MastersVoteReward_Tmp>();
    public static T_GameDB<S_MastersCanvassing_Tmp> MastersCanvassingDB = new T_GameDB<S_MastersCanvassing_Tmp>();
    /// <summary>
    /// Read from Version_Android.dbf; the file name does not depend on the platform. LoadVersion
    /// scans this table for the newest row of a local list.
    /// </summary>
    public static T_GameDB<S_Version_Tmp> VersionDB = new T_GameDB<S_Version_Tmp>();
    public static T_GameDB<S_FansEvent_Tmp> FansEventDB = new T_GameDB<S_FansEvent_Tmp>();
    public static T_GameDB<S_Item_Tmp> ItemDB = new T_GameDB<S_Item_Tmp>();
    public static T_GameDB<S_SceneExplore_Tmp> SceneExploreDB = new T_GameDB<S_SceneExplore_Tmp>();
    public static T_GameDB<S_NpcAbility_Tmp> NpcAbilityDB = new T_GameDB<S_NpcAbility_Tmp>();
    public static T_GameDB<S_NpcGift_Tmp> NpcGiftDB = new T_GameDB<S_NpcGift_Tmp>();
    public static T_GameDB<S_NpcGiftDialogue_Tmp> NpcGiftDialogueDB = new T_GameDB<S_NpcGiftDialogue_Tmp>();
    public static T_GameDB<S_NpcData_Tmp> NpcDataDB = new T_GameDB<S_NpcData_Tmp>();
    public static T_GameDB<S_LoginReward_Tmp> LoginRewardDB = new T_GameDB<S_LoginReward_Tmp>();
    public static T_GameDB<S_Stage_Tmp> StageDB = new T_GameDB<S_Stage_Tmp>();
    public static T_GameDB<S_Achievement_Tmp> AchievementDB = new T_GameDB<S_Achievement_Tmp>();
    /// <summary>
    /// SentenceDB, SentenceUserDB and SentencePreloadDB share one row type but are separate tables,
    /// read from Sentence, SentenceUser and SentencePreload.
    /// </summary>
    public static T_GameDB<S_Sentence_Tmp> SentenceDB = new T_GameDB<S_Sentence_Tmp>();
    public static T_GameDB<S_Sentence_Tmp> SentenceUserDB = new T_GameDB<S_Sentence_Tmp>();
    /// <summary>
    /// LoadServerIP first fills it from the bundled streaming assets copy. LoadDBFData later clears
    /// it and reloads it through GetPath_DBF.
    /// </summary>
    public static T_GameDB<S_Sentence_Tmp> SentencePreloadDB = new T_GameDB<S_Sentence_Tmp>();
    public static T_GameDB<S_Announcement_Tmp> AnnouncementDB = new T_GameDB<S_Announcement_Tmp>();
    public static T_GameDB<S_Activity_Tmp> ActivityDB = new T_GameDB<S_Activity_Tmp>();
    public static T_GameDB<S_Lottery01_Tmp> Lottery01DB = new T_GameDB<S_Lottery01_Tmp>();
    public static T_GameDB<S_Topic_Tmp> TopicDB = new T_GameDB<S_Topic_Tmp>();
    public static T_GameDB<S_Battle_Tmp> BattleDB = new T_GameDB<S_Battle_Tmp>();
    public static T_GameDB<S_BattlePrompt_Tmp> BattlePromptDB = new T_GameDB<S_BattlePrompt_Tmp>();
    public static T_GameDB<S_Teletext_Tmp> TeletextDB = new T_GameDB<S_Teletext_Tmp>();
    public static T_GameDB<S_FriendVisitTopic_Tmp> FriendVisitTopicDB = new T_GameDB<S_FriendVisitTopic_Tmp>();
    public static T_GameDB<S_ActivityCB_Tmp> ActivityCBDB = new T_GameDB<S_ActivityCB_Tmp>();
    public static T_GameDB<S_LimitedOnSell_Tmp> LimitedOnSellDB = new T_GameDB<S_LimitedOnSell_Tmp>();
    public static T_GameDB<S_ResetRule_Tmp> ResetRuleDB = new T_GameDB<S_ResetRule_Tmp>();
    /// <summary>
    /// Rows are stored under GUID 0 up to the switch enum's max, and each row holds Value_0 to
    /// Value_7. InitFunctionSwitch picks one of those columns according to the local list's
    /// FunctionSwitchIndex.
    /// </summary>
    public static T_GameDB<S_FunctionSwitch_Tmp> FunctionSwitchDB = new T_GameDB<S_FunctionSwitch_Tmp>();
    public static T_GameDB<S_ItemMallNote_Tmp> ItemMallNoteDB = new T_GameDB<S_ItemMallNote_Tmp>();
    public static T_GameDB<S_ActivityWheel_Tmp> ActivityWheelDB = new T_GameDB<S_ActivityWheel_Tmp>();
    public static T_GameDB<S_ActivityWheelRewaed_Tmp> ActivityWheelRewaedDB = new T_GameDB<S_ActivityWheelRewaed_Tmp>();
    public static T_GameDB<S_CGMemories_Tmp> CGMemoriesDB = new T_GameDB<S_CGMemories_Tmp>();
    public static T_GameDB<S_Suit_Tmp> SuitDB = new T_GameDB<S_Suit_Tmp>();
    public static T_GameDB<S_GoodsStore_Tmp> GoodsStoreDB = new T_GameDB<S_GoodsStore_Tmp>();
    /// <summary>
    /// Read from Goods.dbf. When that file yields no rows, it is read from Goods_D0, Goods_D1 and
    /// so on, up to the first segment that fails to load.
    /// </summary>
    public static T_GameDB<S_Goods_Tmp> GoodsDB = new T_GameDB<S_Goods_Tmp>();
    public static T_GameDB<S_QuestDaily_Tmp> QuestDailyDB = new T_GameDB<S_QuestDaily_Tmp>();
    public static T_GameDB<S_DefineValueInt_Tmp> DefineValueIntDB = new T_GameDB<S_DefineValueInt_Tmp>();
    public static T_GameDB<S_DefineValueFloat_Tmp> DefineValueFloatDB = new T_GameDB<S_DefineValueFloat_Tmp>();
	public static T_GameDB<S_NpcLoveDate_Tmp> NpcLoveDateDB = new T_GameDB<S_NpcLoveDate_Tmp>();
    public static T_GameDB<S_TopicLoveDate_Tmp> TopicLoveDateDB = new T_GameDB<S_TopicLoveDate_Tmp>();
    public static T_GameDB<S_ProvideAP_Tmp> ProvideAPDB = new T_GameDB<S_ProvideAP_Tmp>();
     public static T_GameDB<S_VipLevel_Tmp> VipLevelDB = new T_GameDB<S_VipLevel_Tmp>();
    public static T_GameDB<S_NoticeReward_Tmp> NoticeRewardDB = new T_GameDB<S_NoticeReward_Tmp>();
    public static T_GameDB<S_Company_Tmp> CompanyDB = new T_GameDB<S_Company_Tmp>();
    public static T_GameDB<S_Portrait_Tmp> PortraitDB = new T_GameDB<S_Portrait_Tmp>();
	public static T_GameDB<S_ArtistTitleGroup_Tmp> ArtistTitleGroupDB = new T_GameDB<S_ArtistTitleGroup_Tmp>();
    public static T_GameDB<S_ActivityGrow_Tmp> ActivityGrowDB = new T_GameDB<S_ActivityGrow_Tmp>();
    public static T_GameDB<S_StarAgency_Tmp> StarAgencyDB = new T_GameDB<S_StarAgency_Tmp>();
    public static T_GameDB<S_StarAgencyInvest_Tmp> StarAgencyInvestDB = new T_GameDB<S_StarAgencyInvest_Tmp>();
    public static T_GameDB<S_DrawingBox_Tmp> DrawingBoxDB = new T_GameDB<S_DrawingBox_Tmp>();
	public static T_GameDB<S_DrawingBoxData_Tmp> DrawingBoxDataDB = new T_GameDB<S_DrawingBoxData_Tmp>();
    public static T_GameDB<S_FurnitureType_Tmp> FurnitureTypeDB = new T_GameDB<S_FurnitureType_Tmp>();
    public static T_GameDB<S_CreateRoleFurniture_Tmp> CreateRoleFurnitureDB = new T_GameDB<S_CreateRoleFurniture_Tmp>();
    public static T_GameDB<S_Craft_Tmp> CraftDB = new T_GameDB<S_Craft_Tmp>();
    public static T_GameDB<S_CraftLevel_Tmp> CraftLevelDB = new T_GameDB<S_CraftLevel_Tmp>();
    public static T_GameDB<S_FavorabilityLevel_Tmp> FavorabilityLevelDB = new T_GameDB<S_FavorabilityLevel_Tmp>();    
    public static T_GameDB<S_ActivityLoginReward_Tmp> ActivityLoginRewardDB = new T_GameDB<S_ActivityLoginReward_Tmp>();   
    public static T_GameDB<S_PayListInGame_Tmp> PayListInGameDB = new T_GameDB<S_PayListInGame_Tmp>();
    public static T_GameDB<S_BindingAccountType_Tmp> BindingAccountTypeDB = new T_GameDB<S_BindingAccountType_Tmp>();
    public static T_GameDB<S_ActBulletin_Tmp> ActBulletinDB = new T_GameDB<S_ActBulletin_Tmp>();
	public static T_GameDB<S_OperationalReward_Tmp> OperationalRewardDB = new T_GameDB<S_OperationalReward_Tmp>();
    public static T_GameDB<S_BuyToWin_Tmp> BuyToWinDB = new T_GameDB<S_BuyToWin_Tmp>();
    public static T_GameDB<S_StarAgencyReward_Tmp> StarAgencyRewardDB = new T_GameDB<S_StarAgencyReward_Tmp>();
    public static T_GameDB<S_StarAgencyCompete_Tmp> StarAgencyCompeteDB = new T_GameDB<S_StarAgencyCompete_Tmp>();
    /// <summary>
    /// InitFurnitureSuitArray collects the positive GUIDs of this table into m_FurnitureSuitArray.
    /// </summary>
    public static T_GameDB<S_FurnitureSuit_Tmp> FurnitureSuitDB = new T_GameDB<S_FurnitureSuit_Tmp>();
    public static T_GameDB<S_NoticeGame1Database_Tmp> NoticeGame1DatabaseDB = new T_GameDB<S_NoticeGame1Database_Tmp>();
    public static T_GameDB<S_NoticeGame1WordPool_Tmp> NoticeGame1WordPoolDB = new T_GameDB<S_NoticeGame1WordPool_Tmp>();
    public static T_GameDB<S_ActivityNpg_Tmp> ActivityNpgDB = new T_GameDB<S_ActivityNpg_Tmp>();
    public static T_GameDB<S_NoticeGame2LevelData_Tmp> NoticeGame2LevelDataDB = new T_GameDB<S_NoticeGame2LevelData_Tmp>();
    public static T_GameDB<S_NoticeGame3LevelData_Tmp> NoticeGame3LevelDataDB = new T_GameDB<S_NoticeGame3LevelData_Tmp>();
    public static T_GameDB<S_LimtedStore_Tmp> LimtedStoreDB = new T_GameDB<S_LimtedStore_Tmp>();
    public static T_GameDB<S_RewardMessage_Tmp> RewardMessageDB = new T_GameDB<S_RewardMessage_Tmp>();
    public static T_GameDB<S_ItemLotteryData_Tmp> ItemLotteryDataDB = new T_GameDB<S_ItemLotteryData_Tmp>();
    public static T_GameDB<S_ActivityBonusLimited_Tmp> ActivityBonusLimitedDB = new T_GameDB<S_ActivityBonusLimited_Tmp>();
    public static T_GameDB<S_DyeMaker_Tmp> DyeMakerDB = new T_GameDB<S_DyeMaker_Tmp>();
    public static T_GameDB<S_DyeHouse_Tmp> DyeHouseDB = new T_GameDB<S_DyeHouse_Tmp>();

	/// <summary>
	/// Positive GUIDs of FurnitureSuitDB rows in ascending order, built by InitFurnitureSuitArray.
	/// It stays null until that method runs.
	/// </summary>
	private static int[] m_FurnitureSuitArray;

	/// <summary>
	/// 偵測是否有更新現象
	/// </summary>
	/// <returns>The db FU pdate.</returns>
	public static IEnumerator DetectDBFUpdate()
	{
		//---取得版本檔和本機版本的設定檔---
		string XMLFileName = C_AssetBundleMgr.GetXMLFileName ();
		
		// The update list URL is the patch server path plus "/DBF" plus the name from
		// GetXMLFileName. LoadDBF fetches the same URL.
		string Assertbundles_URL = C_AssetBundleMgr.GetPatchServerFilePath();

        string AssetbundlePath = Assertbundles_URL;

		WWW www_update = new WWW( 
                                AssetbundlePath + "/DBF" + XMLFileName
		                        );
		
		// Yielding the WWW suspends the coroutine until the request finishes. A failed request is
		// only logged here, so UpdateDBFCount keeps its old value, and LoadDBF starts only if that
		// value is above zero.
		yield return www_update;
		if( www_update.error != null ) 
		{
            SWDApplication.UniDebug(www_update.error);
		}
		else
		{
			XmlDocument AssetBundleXML = new XmlDocument();
			// With no resolver, LoadXml does not fetch any external DTD or entity that the
			// downloaded text refers to.
			AssetBundleXML.XmlResolver = null;
			AssetBundleXML.LoadXml(www_update.text);
			
			//---取得Asset Bundle 和檔案訊息---
			XmlNode Node = AssetBundleXML.SelectSingleNode ("descendant::UpdateList");
            // If there is no UpdateList element, nothing is counted and the count stays as it was.
            if (Node != null)
            {
                XmlNodeList nodes = Node.ChildNodes;
                foreach (XmlNode node in nodes)
                {
                    // Every child of UpdateList must be an element. A comment node there would
                    // make this cast throw and end the coroutine.
                    XmlElement xe = (XmlElement)node;

                    string FileName = xe.GetAttribute("Name");
                    string FileTime = xe.GetAttribute("Time");

                    // Names are stored with ".dbfs" removed, so "Item.dbfs" is checked under the
                    // pref key "Item".
                    FileName = FileName.Replace(".dbfs", string.Empty);

                    // An entry counts as stale when no time is stored for it or the stored time
                    // differs from its Time attribute. Unlike LoadDBF, this check does not look at
                    // whether the local file exists.
                    if (SWDApplication.instance.gsScript.LoadUserPrefString(FileName).Equals(string.Empty) ||
                        !SWDApplication.instance.gsScript.LoadUserPrefString(FileName).Equals(FileTime))
                    {
                        UpdateDBFCount++;
                    }
                }
            }

            SWDApplication.UniDebug("Update DBF Count : " + UpdateDBFCount);
        }

		if( UpdateDBFCount > 0 )
		{
			// LoadDBF runs as its own coroutine. It fetches the list again and recounts from zero
			// instead of reusing the count made here.
			NewDBFDownloading = true;
			SWDApplication.instance.StartCoroutine( LoadDBF() );
		}
	

	}


	/// <summary>
	/// 讀取DBF後的寫入動作
	/// </summary>
	/// <returns>The DB.</returns>
	public static IEnumerator LoadDBF()
	{
        // Only English and Simplified Chinese are handled. For any other language the coroutine
        // ends at once with nothing fetched and m_DBF_Path unchanged.
        if (SWDApplication.instance.language == LanguageType.English)
        {
            string XMLFileName = C_AssetBundleMgr.GetXMLFileName();

            string Assertbundles_URL = C_AssetBundleMgr.GetPatchServerFilePath();

            string DBF_Path = Assertbundles_URL;

            string AssetbundlePath = Assertbundles_URL;

            string LocalPath = string.Empty;

            // With patchDBF off, files are expected in the bundled streaming assets folder; with
            // it on, they live in persistent data. GetPath_DBF later reads from whichever folder
            // is chosen here.
            if (!SWDApplication.instance.patchDBF)
            {
                LocalPath = Application.streamingAssetsPath + "/ServerData/DBF/";
            }
            else
            {
                LocalPath = Application.persistentDataPath + "/DBF/";
            }

            // Stored before the fetch, so GetPath_DBF resolves paths under this folder even if the
            // list request then fails.
            m_DBF_Path = LocalPath;

            SWDApplication.UniDebug(AssetbundlePath + "/DBF" + XMLFileName);

            WWW www_update = new WWW(
                                        AssetbundlePath + "/DBF" + XMLFileName
                                    );

            yield return www_update;
            // On failure the network error window is shown and the coroutine ends.
            // DBFPathDictionary and UpdateDBFCount are left untouched, so no download is started.
            if (www_update.error != null)
            {
                SWDApplication.UniDebug(www_update.error);
                
                NetworkError = true;
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.NetworkError);
                SWDApplication.UniDebug("Show Network Error Window");
                yield break;
            }
            else
            {
                // Old entries are dropped before the recount, which keeps Add below from meeting
                // keys left over from an earlier run.
                if (DBFPathDictionary.Count != 0)
                {
                    DBFPathDictionary.Clear();
                }

                UpdateDBFCount = 0;
                NetworkError = false;

                XmlDocument AssetBundleXML = new XmlDocument();
                AssetBundleXML.XmlResolver = null;
                AssetBundleXML.LoadXml(www_update.text);

                //---取得Asset Bundle 和檔案訊息---
                XmlNode Node = AssetBundleXML.SelectSingleNode("descendant::UpdateList");
                if (Node != null)
                {
                    // Collects the local path of every listed file, stale or not. RemoveUnusedDBF
                    // then keeps exactly the files the server still lists.
                    List<string> updateList = new List<string>();
                    #region 伺服器端DBF
                    XmlNodeList nodes = Node.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        XmlElement xe = (XmlElement)node;

                        string FileName = xe.GetAttribute("Name");
                        string Dir = xe.GetAttribute("Dir");
                        string FileTime = xe.GetAttribute("Time");
                        string FileMD5 = xe.GetAttribute("MD5");

                        FileName = FileName.Replace(".dbfs", string.Empty);

                        //新增 判斷檔案是否存在
                        string localFilePath = LocalPath + FileName + ".dbfs";
                        updateList.Add(localFilePath);

                        // A missing local file also counts as stale, so a deleted file is
                        // downloaded again even when its stored time still matches.
                        if (SWDApplication.instance.gsScript.LoadUserPrefString(FileName).Equals(string.Empty) ||
                            !SWDApplication.instance.gsScript.LoadUserPrefString(FileName).Equals(FileTime) ||
                            !isFileExist(localFilePath))//要先解決 不存在裡面的問題才能比對
                        {
                            UpdateDBFCount++;
                            // Example: Name "Item.dbfs" with Dir "A" gives the remote path patch
                            // server + "/DBF/A/Item.dbfs" and the local path LocalPath +
                            // "Item.dbfs". Dir only affects the remote side.
                            string path = DBF_Path + "/DBF/" + Dir + "/" + FileName + ".dbfs";
                            SWDApplication.UniWarningDebug(path);

                            DBFLoadData loadData = new DBFLoadData();
                            loadData.DBFPath = path;
                            loadData.DBFLocalPath = localFilePath;
                            loadData.DBFFileTime = FileTime;
                            loadData.DBFMD5 = FileMD5;
                            DBFPathDictionary.Add(FileName, loadData);

                            // Clearing the stored time keeps the file marked stale. If this run
                            // stops before a new time is saved, the next check still picks the
                            // file up.
                            SWDApplication.instance.gsScript.SaveUserPrefString(FileName, string.Empty);
                        }
                    }
                    #endregion

                    SWDApplication.UniDebug("UpdateDBFCount : " + UpdateDBFCount);

                    // Runs before the download starts and deletes local .dbfs files that are no
                    // longer listed. It acts only for Simplified Chinese.
                    RemoveUnusedDBF(updateList);
                    // Only the stale count is passed here. The per-file URLs, paths, times and
                    // MD5s stay in DBFPathDictionary.
                    SWDApplication.instance.patchSystem.StartDownloadDBFData(UpdateDBFCount);
                }
            }
        }
        else if (SWDApplication.instance.language == LanguageType.SimplifiedChinese)
        {
            #region 簡中DBF

            // With no update list version, or with an empty DBF entry in it, the download step is
            // skipped. The patch system is marked done and LoadDBFData reads whatever is already
            // present, under the m_DBF_Path set by an earlier Initialize or LoadDBF.
            if (SWDApplication.instance.tempDataSystem.sUpdateListVersion == null)
            {
                SWDApplication.instance.patchSystem.isDownloadDBFDone = true;
                SWDApplication.instance.StartCoroutine(LoadDBFData());
                // LoadDBFData runs as a separate coroutine. This one waits one frame and then
                // ends.
                yield return null;
                yield break;
            }
            if (string.IsNullOrEmpty(SWDApplication.instance.tempDataSystem.sUpdateListVersion.strDBF))
            {
                SWDApplication.instance.patchSystem.isDownloadDBFDone = true;
                SWDApplication.instance.StartCoroutine(LoadDBFData());
                yield return null;
                yield break;
            }


            // From here the steps are the same as in the English branch: same URL, same folder
            // choice, same staleness rule and same hand-off.
            string XMLFileName = C_AssetBundleMgr.GetXMLFileName();

            string Assertbundles_URL = C_AssetBundleMgr.GetPatchServerFilePath();

            string DBF_Path = Assertbundles_URL;

            string AssetbundlePath = Assertbundles_URL;

            string LocalPath = string.Empty;

            if (!SWDApplication.instance.patchDBF)
            {
                LocalPath = Application.streamingAssetsPath + "/ServerData/DBF/";
            }
            else
            {
                LocalPath = Application.persistentDataPath + "/DBF/";
            }

            m_DBF_Path = LocalPath;

            SWDApplication.UniDebug(AssetbundlePath + "/DBF" + XMLFileName);

            WWW www_update = new WWW(
                                        AssetbundlePath + "/DBF" + XMLFileName
                                    );

            yield return www_update;
            // As in the English branch, a failed fetch shows the network error window and ends the
            // coroutine with nothing queued.
            if (www_update.error != null)
            {
                SWDApplication.UniDebug(www_update.error);

                NetworkError = true;
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.NetworkError);
                SWDApplication.UniDebug("Show Network Error Window");
                yield break;
            }
            else
            {
                if (DBFPathDictionary.Count != 0)
                {
                    DBFPathDictionary.Clear();
                }

                UpdateDBFCount = 0;
                NetworkError = false;

                XmlDocument AssetBundleXML = new XmlDocument();
                AssetBundleXML.XmlResolver = null;
                AssetBundleXML.LoadXml(www_update.text);

                //---取得Asset Bundle 和檔案訊息---
                XmlNode Node = AssetBundleXML.SelectSingleNode("descendant::UpdateList");
                if (Node != null)
                {
                    List<string> updateList = new List<string>();
                    #region 伺服器端DBF
                    XmlNodeList nodes = Node.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        XmlElement xe = (XmlElement)node;

                        string FileName = xe.GetAttribute("Name");
                        string Dir = xe.GetAttribute("Dir");
                        string FileTime = xe.GetAttribute("Time");
                        string FileMD5 = xe.GetAttribute("MD5");

                        FileName = FileName.Replace(".dbfs", string.Empty);

                        //新增 判斷檔案是否存在
                        string localFilePath = LocalPath + FileName + ".dbfs";
                        updateList.Add(localFilePath);

                        // A stale entry is one with no stored time, a different stored time, or no
                        // local file. Its stored time is cleared until a new one is saved.
                        if (SWDApplication.instance.gsScript.LoadUserPrefString(FileName).Equals(string.Empty) ||
                            !SWDApplication.instance.gsScript.LoadUserPrefString(FileName).Equals(FileTime) ||
                            !isFileExist(localFilePath))//要先解決 不存在裡面的問題才能比對
                        {
                            UpdateDBFCount++;
                            string path = DBF_Path + "/DBF/" + Dir + "/" + FileName + ".dbfs";
                            SWDApplication.UniWarningDebug(path);

                            DBFLoadData loadData = new DBFLoadData();
                            loadData.DBFPath = path;
                            loadData.DBFLocalPath = localFilePath;
                            loadData.DBFFileTime = FileTime;
                            loadData.DBFMD5 = FileMD5;
                            DBFPathDictionary.Add(FileName, loadData);

                            SWDApplication.instance.gsScript.SaveUserPrefString(FileName, string.Empty);
                        }
                    }
                    #endregion

                    SWDApplication.UniDebug("UpdateDBFCount : " + UpdateDBFCount);

                    // Deletes unlisted local files before the count is passed to the patch system.
                    RemoveUnusedDBF(updateList);
                    SWDApplication.instance.patchSystem.StartDownloadDBFData(UpdateDBFCount);
                }
            }
            #endregion
        }

    }

    public static bool isFileExist(string filePath)
    {
        // File.Exists returns false, instead of throwing, for null, empty or malformed paths and
        // for directories, so this method does the same.
        if (File.Exists(filePath))
        {
            return true;
        }
        return false;
    }

    //刪除不需要的資料
    public static void RemoveUnusedDBF(List<string> elementList)
    {
        // Only Simplified Chinese prunes files. For other languages every local file is kept.
        if (SWDApplication.instance.language == LanguageType.SimplifiedChinese)
        {
            #region 簡中DBF

            // Always scans persistentDataPath + "/DBF", whatever patchDBF says. Matching is by
            // bare file name, so the folder part of the elementList entries does not matter.
            string path = UnityEngine.Application.persistentDataPath + "/DBF";
            if (Directory.Exists(path))
            {
                string[] dbfsFiles = Directory.GetFiles(path, "*.dbfs");
                List<string> localFilePathList = new List<string>();
                foreach (string file in dbfsFiles)
                {
                    // localFilePathList gets one name per entry of dbfsFiles, in the same order,
                    // so index i refers to the same file in both lists.
                    localFilePathList.Add(Path.GetFileName(file));
                }

                List<string> updateFilePathList = new List<string>();
                foreach (string element in elementList)
                {
                    // The last "/"-separated piece is the file name. LoadDBF builds its paths with
                    // "/", so ".../DBF/Item.dbfs" gives "Item.dbfs".
                    string[] splitArray = element.Split(new char[1] { '/' });
                    updateFilePathList.Add(splitArray[splitArray.Length - 1]);
                }

                int totalUnusedCount = 0;

                for (int i = 0; i < dbfsFiles.Length; i++)
                {
                    // Example: local files A.dbfs and B.dbfs against a list that names only A.dbfs
                    // deletes B.dbfs and logs a count of 1. Contains compares with case
                    // sensitivity.
                    if (!updateFilePathList.Contains(localFilePathList[i]))
                    {
                        //**刪除檔案
                        if (File.Exists(dbfsFiles[i]))
                        {
                            // The existence check skips files that vanished after the listing was
                            // taken. Only files actually deleted are counted.
                            File.Delete(dbfsFiles[i]);
                            totalUnusedCount++;
                        }
                    }
                }
                Debug.Log(" 刪除[" + totalUnusedCount + " 個物件]");
            }
            #endregion
        }
    }


    /// <summary>
    /// 讀取伺服器列表DBF，並且依其中的資料帶入"其他DBF"的下載路徑
    /// </summary>
    /// <returns>The server IP.</returns>
    public static IEnumerator LoadServerIP()
    {
        // The two-second wait applies only to Simplified Chinese and happens before any file is
        // read.
        if (SWDApplication.instance.language == LanguageType.SimplifiedChinese)
        {
            yield return new WaitForSeconds(2.0f);
        }

        //Local資料的DBF from streamAsset
        string localDBFPath = string.Empty;
        // Reads from the bundled folder for the current language: DBF for English, CNDBF for
        // Simplified Chinese. For any other language the path stays empty, so each request goes to
        // the bare file name.
        if (SWDApplication.instance.language == LanguageType.English)
        {
            localDBFPath = Application.streamingAssetsPath + "/ServerData/DBF/";
        }
        else if (SWDApplication.instance.language == LanguageType.SimplifiedChinese)
        {
            localDBFPath = Application.streamingAssetsPath + "/ServerData/CNDBF/";
        }
        
        WWW www_localList = new WWW (localDBFPath + "LocalList.dbfs");
		yield return www_localList;
		// string.Empty as the check name keeps these rows out of ServerCheckDbfDictionary. The
		// result is not checked, so a failed read leaves LocalListDB cleared and the coroutine
		// carries on.
		LoadFromFile<S_LocalList_Tmp> (LocalListDB, www_localList, true /*清除舊資料*/, string.Empty /*不檢查服務器一致性*/, false /*不過濾亂碼*/, true /*顯示錯誤訊息*/);

        WWW www_SentencePreload = new WWW (localDBFPath + "SentencePreload.dbfs");
		yield return www_SentencePreload;
        LoadFromFile<S_Sentence_Tmp>(SentencePreloadDB, www_SentencePreload, true /*清除舊資料*/, string.Empty /*不檢查服務器一致性*/, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        // Runs only after both bundled tables have been read.
        SWDApplication.instance.InitlocalList();

        // The returned flag and the language together decide whether JsonSlot_Patch.VersionData is
        // called; it is called only for Simplified Chinese.
        bool bIsCN_LINE = SWDApplication.instance.InitVersionConnect();
		
		if( bIsCN_LINE && SWDApplication.instance.language == LanguageType.SimplifiedChinese)
		{
			JsonSlot_Patch.VersionData();
		}

        // Set whether or not the two reads above succeeded.
        LoadServerIPDone = true;
	}


	/// <summary>
	/// 讀取資料庫 in DBF 開始
	/// </summary>
	/// <returns>The DB.</returns>
	public static IEnumerator LoadDBFData()
	{
		// CurrentLoadDBF restarts at zero for this pass, and each successful LoadFromFile below
		// adds one.
		MaxLoadDBF = 97;
		CurrentLoadDBF = 0;

		string FileName = string.Empty;

        // The progress display is shown before the first read and hidden again after the last
        // derived-data step.
        SWDApplication.instance.patchSystem.ShowPatchDBFProgress();

        #region DBF讀取
        // Each block builds a URL with GetPath_DBF, yields until the WWW is done, then parses the
        // result into one table. The fourth argument is the name the rows are registered under in
        // ServerCheckDbfDictionary; string.Empty skips that registration.
        FileName = "LocalList.dbf";
        WWW www_localList = new WWW ( GetPath_DBF(FileName) );
		
		yield return www_localList;
		// The last argument only decides whether a failed read is logged. A failed read with
		// clearing on still leaves the table empty, and loading moves on to the next table.
		LoadFromFile<S_LocalList_Tmp> (LocalListDB, www_localList, true /*清除舊資料*/, FileName ,false /*不過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "WorldList.dbf";
        WWW www_worldList = new WWW ( GetPath_DBF(FileName) );

		yield return www_worldList;
		LoadFromFile<S_WorldList_Tmp> (WorldListDB, www_worldList, true /*清除舊資料*/, FileName ,false /*不過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "Reward.dbf";
        WWW www_reward = new WWW ( GetPath_DBF(FileName) );

		yield return www_reward;
		LoadFromFile<S_Reward_Tmp> (RewardDB, www_reward, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "RoleLevel.dbf";
        WWW www_rolelevel = new WWW ( GetPath_DBF(FileName) );

        yield return www_rolelevel;
        LoadFromFile<S_RoleLevel_Tmp>(RoleLevelDB, www_rolelevel, true /*清除舊資料*/, FileName, false /*不過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "SavvyLevel.dbf";
        WWW www_savvylevel = new WWW ( GetPath_DBF(FileName) );

        yield return www_savvylevel;
        LoadFromFile<S_SavvyLevel_Tmp>(SavvyLevelDB, www_savvylevel, true /*清除舊資料*/, FileName, false /*不過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "CreateRole.dbf";
        WWW www_createRole = new WWW ( GetPath_DBF(FileName) );

		yield return www_createRole;
        LoadFromFile<S_CreateRole_Tmp>(CreateRoleDB, www_createRole, true /*清除舊資料*/, FileName, false /*不過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "CreateRoleHead.dbf";
        WWW www_createRoleHead = new WWW ( GetPath_DBF(FileName) );

		yield return www_createRoleHead;
		// Unlike most of its neighbours, CreateRoleHead passes string.Empty, so its rows are not
		// registered for the server check.
		LoadFromFile<S_CreateRoleHead_Tmp> (CreateRoleHeadDB, www_createRoleHead, true /*清除舊資料*/,  string.Empty/*不檢查服務器一致性*/,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "Clothes.dbf";
        WWW www_clothes = new WWW ( GetPath_DBF(FileName) );

		yield return www_clothes;
		LoadFromFile<S_Clothes_Tmp> (ClothesDB, www_clothes, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "GirlClothesType.dbf";
        WWW www_girlClothesType = new WWW ( GetPath_DBF(FileName) );

		yield return www_girlClothesType;
		LoadFromFile<S_GirlClothesType_Tmp> (GirlClothesTypeDB, www_girlClothesType, true /*清除舊資料*/, FileName ,false /*不過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "Constellation.dbf";
        WWW www_constellation = new WWW ( GetPath_DBF(FileName) );

		yield return www_constellation;
        LoadFromFile<S_Constellation_Tmp>(ConstellationDB, www_constellation, true /*清除舊資料*/, FileName, false /*不過濾亂碼*/, true /*顯示錯誤訊息*/);


        FileName = "WageEarners.dbf";
        WWW www_wageEarners = new WWW (GetPath_DBF(FileName));

        yield return www_wageEarners;
		LoadFromFile<S_WageEarners_Tmp> (WageEarnersDB, www_wageEarners, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "Color.dbf";
        WWW www_color = new WWW ( GetPath_DBF(FileName) );

		yield return www_color;
		LoadFromFile<S_Color_Tmp> (ColorDB, www_color, true /*清除舊資料*/, string.Empty /*不檢查服務器一致性*/,false /*不過濾亂碼*/,true /*顯示錯誤訊息*/);
		
		
		FileName = "RandomFamilyName.dbf";
		WWW www_RandomFamilyName = new WWW ( GetPath_DBF(FileName) );
		
		yield return www_RandomFamilyName;
		LoadFromFile<S_RandomFamilyName_Tmp> (RandomFamilyNameDB, www_RandomFamilyName, true /*清除舊資料*/, string.Empty/*不檢查服務器一致性*/,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);
		
		FileName = "RandomWomansName.dbf";
		WWW www_RandomWomansName = new WWW ( GetPath_DBF(FileName) );
		
		yield return www_RandomWomansName;
		LoadFromFile<S_RandomWomansName_Tmp> (RandomWomansNameDB, www_RandomWomansName, true /*清除舊資料*/, string.Empty /*不檢查服務器一致性*/,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);
		
		FileName = "StringFilter.dbf";
		WWW www_StringFilter = new WWW ( GetPath_DBF(FileName) );
		
		yield return www_StringFilter;
		LoadFromFile<S_StringFilter_Tmp> (StringFilterDB, www_StringFilter, true /*清除舊資料*/, string.Empty /*不檢查服務器一致性*/,false /*不過濾亂碼*/,true /*顯示錯誤訊息*/);
		
		
		FileName =  "StringFilterChat.dbf";
		WWW www_StringFilterChat = new WWW ( GetPath_DBF(FileName) );
		
		yield return www_StringFilterChat;
		LoadFromFile<S_StringFilterChat_Tmp> (StringFilterChatDB, www_StringFilterChat, true /*清除舊資料*/, string.Empty /*不檢查服務器一致性*/,false /*不過濾亂碼*/,true /*顯示錯誤訊息*/);
		
		FileName = "StringTablePacket.dbf";
        WWW www_StringTablePacket = new WWW (GetPath_DBF(FileName));
		
        yield return www_StringTablePacket;
        LoadFromFile<S_StringTablePacket_Tmp>(StringTablePacketDB, www_StringTablePacket, true /*清除舊資料*/, string.Empty /*不檢查服務器一致性*/,false /*不過濾亂碼*/,true /*顯示錯誤訊息*/);
		
		FileName = "ArtistTitleData.dbf";
		WWW www_ArtistTitleData = new WWW ( GetPath_DBF(FileName) );
		
		yield return www_ArtistTitleData;
		LoadFromFile<S_ArtistTitleData_Tmp> (ArtistTitleDataDB, www_ArtistTitleData, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);
		
		FileName = "Scene.dbf";
		WWW www_Scene = new WWW ( GetPath_DBF(FileName) );
		
		yield return www_Scene;
		LoadFromFile<S_Scene_Tmp> (SceneDB, www_Scene, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "Event.dbf";
        WWW www_Event = new WWW ( GetPath_DBF(FileName) );
		
        yield return www_Event;
		LoadFromFile<S_Event_Tmp> (EventDB, www_Event, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "Support.dbf";
        WWW www_Support = new WWW ( GetPath_DBF(FileName) );
		
        yield return www_Support;
		LoadFromFile<S_Support_Tmp> (SupportDB, www_Support, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

		FileName = "Quest.dbf";
		WWW www_Quest = new WWW ( GetPath_DBF(FileName) );
		
		yield return www_Quest;
		LoadFromFile<S_Quest_Tmp> (QuestDB, www_Quest, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);
		
		
		FileName = "Store.dbf";
		WWW www_Store = new WWW ( GetPath_DBF(FileName) );
		
		yield return www_Store;
		LoadFromFile<S_Store_Tmp> (StoreDB, www_Store, true /*清除舊資料*/,  FileName /*檢查服務器一致性*/, false /*不過濾亂碼*/,true /*顯示錯誤訊息*/);
		

		FileName = "Salon.dbf";
		WWW www_Salon = new WWW(GetPath_DBF(FileName));		

		yield return www_Salon;
		LoadFromFile<S_Salon_Tmp> (SalonDB, www_Salon, true /*清除舊資料*/,  FileName/*檢查服務器一致性*/,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

		FileName = "ItemMall.dbf";
		WWW www_ItemMall = new WWW ( GetPath_DBF(FileName) );
		
		yield return www_ItemMall;
		LoadFromFile<S_ItemMall_Tmp> (ItemMallDB, www_ItemMall, true /*清除舊資料*/ , FileName,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "NoticeType.dbf";
        WWW www_NoticeType = new WWW ( GetPath_DBF(FileName) );

		yield return www_NoticeType;
		LoadFromFile<S_NoticeType_Tmp> (NoticeTypeDB, www_NoticeType, true /*清除舊資料*/, string.Empty /*不檢查服務器一致性*/,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

		FileName = "NoticeTV01.dbf";
		WWW www_Notice = new WWW (GetPath_DBF(FileName));
		
		yield return www_Notice;
		LoadFromFile<S_Notice_Tmp> (NoticeDB, www_Notice, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "NoticeTarget.dbf";
        WWW www_NoticeTarget = new WWW (GetPath_DBF(FileName));
		
        yield return www_NoticeTarget;
        LoadFromFile<S_NoticeTarget_Tmp>(NoticeTargetDB, www_NoticeTarget, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);
        
        FileName = "RoomLevel.dbf";
        WWW www_RoomLevel = new WWW ( GetPath_DBF(FileName) );

		yield return www_RoomLevel;
		LoadFromFile<S_RoomLevel_Tmp> (RoomLevelDB, www_RoomLevel, true /*清除舊資料*/, FileName ,false /*不過濾亂碼*/,true /*顯示錯誤訊息*/);

        //以下为ArtsAwards.dbf
        FileName = "ArtsAwardsList.dbf";
        WWW www_ArtsAwardsList = new WWW(GetPath_DBF(FileName));

        yield return www_ArtsAwardsList;
		LoadFromFile<S_ArtsAwardsList_Tmp> (ArtsAwardsListDB, www_ArtsAwardsList, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "ArtsAwardsType.dbf";
        WWW www_ArtsAwardsType = new WWW(GetPath_DBF(FileName));

        yield return www_ArtsAwardsType;
		LoadFromFile<S_ArtsAwardsType_Tmp> (ArtsAwardsTypeDB, www_ArtsAwardsType, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "ArtsAwardsGroup.dbf";
        WWW www_ArtsAwardsGroup = new WWW(GetPath_DBF(FileName));

        yield return www_ArtsAwardsGroup;
		LoadFromFile<S_ArtsAwardsGroup_Tmp> (ArtsAwardsGroupDB, www_ArtsAwardsGroup, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);
		
		FileName = "Upgrade.dbf";
		WWW www_Upgrade = new WWW ( GetPath_DBF(FileName) );

		yield return www_Upgrade;
		LoadFromFile<S_Upgrade_Tmp> (UpgradeDB, www_Upgrade, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "CloseUp.dbf";
        WWW www_CloseUp = new WWW ( GetPath_DBF(FileName) );

		yield return www_CloseUp;
		LoadFromFile<S_CloseUp_Tmp> (CloseUpDB, www_CloseUp, true /*清除舊資料*/,  FileName/*檢查服務器一致性*/,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "WeeklySchedule.dbf";
        WWW www_WeeklySchedule = new WWW(GetPath_DBF(FileName));

        yield return www_WeeklySchedule;
		LoadFromFile<S_WeeklySchedule_Tmp> (WeeklyScheduleDB, www_WeeklySchedule, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);


        FileName = "Masters.dbf";
		WWW www_Masters = new WWW (GetPath_DBF(FileName));
		
		yield return www_Masters;
		LoadFromFile<S_Masters_Tmp> (MastersDB, www_Masters, true /*清除舊資料*/, FileName, true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "MastersVoteReward.dbf";
        WWW www_MastersVoteReward = new WWW(GetPath_DBF(FileName));
        
        yield return www_MastersVoteReward;
        LoadFromFile<S_MastersVoteReward_Tmp>(MastersVoteRewardDB, www_MastersVoteReward, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);
        
        FileName = "MastersCanvassing.dbf";
        WWW www_MastersCanvassing = new WWW(GetPath_DBF(FileName));
        
        yield return www_MastersCanvassing;
        LoadFromFile<S_MastersCanvassing_Tmp>(MastersCanvassingDB, www_MastersCanvassing, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        // The file name is fixed, so VersionDB holds the rows of the Android version file on every
        // platform.
        FileName = "Version_Android.dbf";
        WWW www_Version = new WWW(GetPath_DBF(FileName));

        yield return www_Version;
        LoadFromFile<S_Version_Tmp>(VersionDB, www_Version, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

		// Cleared here, and the LoadFromFile below clears it again. Dialogue is read with error
		// logging off, because Dialogue0 may be absent.
		DialogueDB.Clear();

        FileName = "Dialogue0.dbf";
        WWW www_Dialogue = new WWW (GetPath_DBF(FileName));

		yield return www_Dialogue;
		LoadFromFile<S_Dialogue_Tmp> (DialogueDB, www_Dialogue, true /*清除舊資料*/, string.Empty /*不檢查服務器一致性*/,true /*過濾亂碼*/,false /*不顯示錯誤訊息*/);
		// A table with no rows after Dialogue0 means that file failed or had no valid rows. The
		// segmented Dialogue_D0 is then tried, and newDialogue tells LoadOtherDBFData to continue
		// from Dialogue_D1.
		if( DialogueDB.GetDataSize() == 0 ) 
		{
			FileName = "Dialogue_D0.dbf";
			www_Dialogue = new WWW (GetPath_DBF(FileName));

			yield return www_Dialogue;
			LoadFromFile<S_Dialogue_Tmp> (DialogueDB, www_Dialogue, true /*清除舊資料*/,string.Empty /*不檢查服務器一致性*/, true /*過濾亂碼*/,false /*不顯示錯誤訊息*/);
		
			// Set even when Dialogue_D0 also fails to load.
			newDialogue = true;
		}

        FileName = "FansEvent.dbf";
        WWW www_FansEvent = new WWW ( GetPath_DBF(FileName) );
        
        yield return www_FansEvent;
        LoadFromFile<S_FansEvent_Tmp>(FansEventDB, www_FansEvent, true /*清除舊資料*/,  FileName/*檢查服務器一致性*/,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

		FileName = "Item.dbf";
        WWW www_Item = new WWW ( GetPath_DBF(FileName) );
		
        yield return www_Item;
		LoadFromFile<S_Item_Tmp> (ItemDB, www_Item, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "SceneExplore.dbf";
        WWW www_SceneExplore = new WWW(GetPath_DBF(FileName));

        yield return www_SceneExplore;
		LoadFromFile<S_SceneExplore_Tmp> (SceneExploreDB, www_SceneExplore, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "NpcAbility.dbf";
        WWW www_npcAbility = new WWW(GetPath_DBF(FileName));

        yield return www_npcAbility;
        LoadFromFile<S_NpcAbility_Tmp>(NpcAbilityDB, www_npcAbility, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "NpcGift.dbf";
        WWW www_NpcGift = new WWW(GetPath_DBF(FileName));

        yield return www_NpcGift;
        LoadFromFile<S_NpcGift_Tmp>(NpcGiftDB, www_NpcGift, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "NpcGiftDialogue.dbf";
        WWW www_NpcGiftDialogue = new WWW(GetPath_DBF(FileName));

        yield return www_NpcGiftDialogue;
        LoadFromFile<S_NpcGiftDialogue_Tmp>(NpcGiftDialogueDB, www_NpcGiftDialogue, true /*清除舊資料*/,  string.Empty/*不檢查服務器一致性*/,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "NpcData.dbf";
        WWW www_NpcData = new WWW(GetPath_DBF(FileName));

        yield return www_NpcData;
        LoadFromFile<S_NpcData_Tmp>(NpcDataDB, www_NpcData, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

		FileName = "LoginReward.dbf";
		WWW www_LoginReward = new WWW(GetPath_DBF(FileName));

		yield return www_LoginReward;
		LoadFromFile<S_LoginReward_Tmp> (LoginRewardDB, www_LoginReward, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "Stage.dbf";
        WWW www_Stage = new WWW(GetPath_DBF(FileName));

        yield return www_Stage;
		LoadFromFile<S_Stage_Tmp> (StageDB, www_Stage, true /*清除舊資料*/, string.Empty /*不檢查服務器一致性*/,false /*不過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "Achievement.dbf";
        WWW www_Achievement = new WWW ( GetPath_DBF(FileName) );

		yield return www_Achievement;
		LoadFromFile<S_Achievement_Tmp> (AchievementDB, www_Achievement, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

		#region 讀取每日一句

		FileName = "Sentence.dbf";
		WWW www_Sentence = new WWW (GetPath_DBF(FileName));
		
		yield return www_Sentence;
		LoadFromFile<S_Sentence_Tmp> (SentenceDB, www_Sentence, true /*清除舊資料*/, string.Empty /*不檢查服務器一致性*/,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

		FileName = "SentencePreload.dbf";
		WWW www_SentencePreload = new WWW (GetPath_DBF(FileName));
		
		yield return www_SentencePreload;
        LoadFromFile<S_Sentence_Tmp>(SentencePreloadDB, www_SentencePreload, true /*清除舊資料*/, string.Empty /*不檢查服務器一致性*/, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);
		
		
		FileName =  "SentenceUser.dbf";
		WWW www_SentenceUser = new WWW (GetPath_DBF(FileName));
		
		yield return www_SentenceUser;
		LoadFromFile<S_Sentence_Tmp> (SentenceUserDB, www_SentenceUser, true /*清除舊資料*/, string.Empty /*不檢查服務器一致性*/,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);
		
		
		FileName = "Announcement.dbf";
		WWW www_Announcement = new WWW (GetPath_DBF(FileName));
		
		yield return www_Announcement;
		LoadFromFile<S_Announcement_Tmp> (AnnouncementDB, www_Announcement, true /*清除舊資料*/, string.Empty /*不檢查服務器一致性*/,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

		#endregion		

		FileName = "Activity.dbf";
		WWW www_Activity = new WWW ( GetPath_DBF(FileName) );

		yield return www_Activity;
		LoadFromFile<S_Activity_Tmp> (ActivityDB, www_Activity, true /*清除舊資料*/,  FileName/*檢查服務器一致性*/,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);


		FileName = "Lottery01.dbf";
		WWW www_Lottery01 = new WWW ( GetPath_DBF(FileName) );
		
		yield return www_Lottery01;
		LoadFromFile<S_Lottery01_Tmp> (Lottery01DB, www_Lottery01, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "Topic.dbf";
        WWW www_Topic = new WWW(GetPath_DBF(FileName));

        yield return www_Topic;
		LoadFromFile<S_Topic_Tmp> (TopicDB, www_Topic, true /*清除舊資料*/,  string.Empty /*不檢查服務器一致性*/,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);
		 
		FileName = "Battle.dbf";
		WWW www_Battle = new WWW ( GetPath_DBF(FileName) );
		
		yield return www_Battle;
		LoadFromFile<S_Battle_Tmp> (BattleDB, www_Battle, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "BattlePrompt.dbf";
        WWW www_BattlePrompt = new WWW(GetPath_DBF(FileName));

        yield return www_BattlePrompt;
        LoadFromFile<S_BattlePrompt_Tmp>(BattlePromptDB, www_BattlePrompt, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

		FileName = "Teletext.dbf";
        WWW www_Teletext = new WWW ( GetPath_DBF(FileName) );
		
        yield return www_Teletext;
		LoadFromFile<S_Teletext_Tmp> (TeletextDB, www_Teletext, true /*清除舊資料*/,  string.Empty /*不檢查服務器一致性*/,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "FriendVisitTopic.dbf";
        WWW www_FriendVisitTopic = new WWW(GetPath_DBF(FileName));
		
        yield return www_FriendVisitTopic;
		LoadFromFile<S_FriendVisitTopic_Tmp> (FriendVisitTopicDB, www_FriendVisitTopic, true /*清除舊資料*/,  string.Empty /*不檢查服務器一致性*/,false /*不過濾亂碼*/,true /*顯示錯誤訊息*/);


		FileName = "ActivityCB.dbf";
		WWW www_ActivityCB = new WWW ( GetPath_DBF(FileName) );
		
		yield return www_ActivityCB;
		LoadFromFile<S_ActivityCB_Tmp> (ActivityCBDB, www_ActivityCB, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "LimitedOnSell.dbf";
        WWW www_LimitedOnSell = new WWW (GetPath_DBF(FileName));
		
        yield return www_LimitedOnSell;
		LoadFromFile<S_LimitedOnSell_Tmp> (LimitedOnSellDB, www_LimitedOnSell, true /*清除舊資料*/,  FileName/*檢查服務器一致性*/,false /*不過濾亂碼*/, true /*顯示錯誤訊息*/);

		FileName = "ResetRule.dbf";
		WWW www_ResetRule = new WWW (GetPath_DBF(FileName));
		
        yield return www_ResetRule;
		LoadFromFile<S_ResetRule_Tmp> (ResetRuleDB, www_ResetRule, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

		FileName = "FunctionSwitch.dbf";
		WWW www_FunctionSwitch = new WWW (GetPath_DBF(FileName));
		
        yield return www_FunctionSwitch;
		LoadFromFile<S_FunctionSwitch_Tmp> (FunctionSwitchDB, www_FunctionSwitch, true /*清除舊資料*/, FileName ,false /*不過濾亂碼*/,true /*顯示錯誤訊息*/);

		FileName = "ItemMallNote.dbf";
		WWW www_ItemMallNote = new WWW (GetPath_DBF(FileName));
		
        yield return www_ItemMallNote;
		LoadFromFile<S_ItemMallNote_Tmp> (ItemMallNoteDB, www_ItemMallNote, true /*清除舊資料*/,  string.Empty /*不檢查服務器一致性*/,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

		FileName = "ActivityWheel.dbf";
		WWW www_ActivityWheel = new WWW (GetPath_DBF(FileName));
		
        yield return www_ActivityWheel;
		LoadFromFile<S_ActivityWheel_Tmp> (ActivityWheelDB, www_ActivityWheel, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);
		
		FileName = "ActivityWheelRewaed.dbf";
		WWW www_ActivityWheelRewaed = new WWW (GetPath_DBF(FileName));
		
        yield return www_ActivityWheelRewaed;
		LoadFromFile<S_ActivityWheelRewaed_Tmp> (ActivityWheelRewaedDB, www_ActivityWheelRewaed, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

		FileName = "CGMemories.dbf";
		WWW www_CGMemories = new WWW (GetPath_DBF(FileName));
		
        yield return www_CGMemories;
		LoadFromFile<S_CGMemories_Tmp> (CGMemoriesDB, www_CGMemories, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);
		
        FileName = "Suit.dbf";
		WWW www_Suit = new WWW (GetPath_DBF(FileName));
		
        yield return www_Suit;
		LoadFromFile<S_Suit_Tmp> (SuitDB, www_Suit, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

		FileName = "GoodsStore.dbf";
		WWW www_GoodsStore = new WWW (GetPath_DBF(FileName));
		
        yield return www_GoodsStore;
		LoadFromFile<S_GoodsStore_Tmp> (GoodsStoreDB, www_GoodsStore, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);
		
		FileName = "QuestDaily.dbf";
		WWW www_QuestDaily = new WWW (GetPath_DBF(FileName));
		
        yield return www_QuestDaily;
		LoadFromFile<S_QuestDaily_Tmp> (QuestDailyDB, www_QuestDaily, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/, true /*顯示錯誤訊息*/);
		
        FileName = "DefineValueInt.dbf";
		WWW www_DefineValueInt = new WWW (GetPath_DBF(FileName));
		
        yield return www_DefineValueInt;
		LoadFromFile<S_DefineValueInt_Tmp> (DefineValueIntDB, www_DefineValueInt, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/, true /*顯示錯誤訊息*/);
		
        FileName = "DefineValueFloat.dbf";
		WWW www_DefineValueFloat = new WWW (GetPath_DBF(FileName));
		
        yield return www_DefineValueFloat;
		LoadFromFile<S_DefineValueFloat_Tmp> (DefineValueFloatDB, www_DefineValueFloat, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/, true /*顯示錯誤訊息*/);
        
		FileName = "NpcLoveDate.dbf";
		WWW www_NpcLoveDate = new WWW (GetPath_DBF(FileName));
		
        yield return www_NpcLoveDate;
		LoadFromFile<S_NpcLoveDate_Tmp> (NpcLoveDateDB, www_NpcLoveDate, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/, true /*顯示錯誤訊息*/);
        
        FileName = "TopicLoveDate.dbf";
        WWW www_topicLoveDate = new WWW(GetPath_DBF(FileName));

        yield return www_topicLoveDate;
        LoadFromFile<S_TopicLoveDate_Tmp>(TopicLoveDateDB, www_topicLoveDate, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "ProvideAP.dbf";
        WWW www_ProvideAP = new WWW(GetPath_DBF(FileName));

        yield return www_ProvideAP;
        LoadFromFile<S_ProvideAP_Tmp>(ProvideAPDB, www_ProvideAP, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

         FileName = "VipLevel.dbf";
        WWW www_VipLevel = new WWW (GetPath_DBF(FileName));
		
        yield return www_VipLevel;
        LoadFromFile<S_VipLevel_Tmp>(VipLevelDB, www_VipLevel, true /*清除舊資料*/, FileName, false /*不過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "NoticeReward.dbf";
        WWW www_NoticeReward = new WWW(GetPath_DBF(FileName));
        
        yield return www_NoticeReward;
        LoadFromFile<S_NoticeReward_Tmp>(NoticeRewardDB, www_NoticeReward, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "Company.dbf";
        WWW www_Company = new WWW(GetPath_DBF(FileName));
        
        yield return www_Company;
        LoadFromFile<S_Company_Tmp>(CompanyDB, www_Company, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);
        
         FileName = "Portrait.dbf";
        WWW www_Portrait = new WWW(GetPath_DBF(FileName));
        
        yield return www_Portrait;
        LoadFromFile<S_Portrait_Tmp>(PortraitDB, www_Portrait, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

		FileName = "ArtistTitleGroup.dbf";
		WWW www_ArtistTitleGroup = new WWW (GetPath_DBF(FileName));
		
		yield return www_ArtistTitleGroup;
		LoadFromFile<S_ArtistTitleGroup_Tmp> (ArtistTitleGroupDB, www_ArtistTitleGroup, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);	

        FileName = "ActivityGrow.dbf";
        WWW www_ActivityGrow = new WWW(GetPath_DBF(FileName));
        
        yield return www_ActivityGrow;
        LoadFromFile<S_ActivityGrow_Tmp>(ActivityGrowDB, www_ActivityGrow, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "StarAgency.dbf";
        WWW www_StarAgency = new WWW(GetPath_DBF(FileName));
        
        yield return www_StarAgency;
        LoadFromFile<S_StarAgency_Tmp>(StarAgencyDB, www_StarAgency, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "StarAgencyInvest.dbf";
        WWW www_StarAgencyInvest = new WWW(GetPath_DBF(FileName));
        
        yield return www_StarAgencyInvest;
        LoadFromFile<S_StarAgencyInvest_Tmp>(StarAgencyInvestDB, www_StarAgencyInvest, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "DrawingBox.dbf";
        WWW www_DrawingBox = new WWW(GetPath_DBF(FileName));

        yield return www_DrawingBox;
		LoadFromFile<S_DrawingBox_Tmp> (DrawingBoxDB, www_DrawingBox, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);
		
        FileName = "DrawingBoxData.dbf";
        WWW www_DrawingBoxData = new WWW(GetPath_DBF(FileName));
		
        yield return www_DrawingBoxData;
		LoadFromFile<S_DrawingBoxData_Tmp> (DrawingBoxDataDB, www_DrawingBoxData, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);
		
		FileName = "FurnitureType.dbf";
		WWW www_FurnitureType = new WWW(GetPath_DBF(FileName));
		
        yield return www_FurnitureType;
		LoadFromFile<S_FurnitureType_Tmp> (FurnitureTypeDB, www_FurnitureType, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);
		
		FileName = "CreateRoleFurniture.dbf";
		WWW www_CreateRoleFurniture = new WWW(GetPath_DBF(FileName));
		
        yield return www_CreateRoleFurniture;
		LoadFromFile<S_CreateRoleFurniture_Tmp> (CreateRoleFurnitureDB, www_CreateRoleFurniture, true /*清除舊資料*/, FileName ,true /*過濾亂碼*/,true /*顯示錯誤訊息*/);

        FileName = "Craft.dbf";
        WWW www_Craft = new WWW(GetPath_DBF(FileName));

        yield return www_Craft;
        LoadFromFile<S_Craft_Tmp>(CraftDB, www_Craft, true /*清除舊資料*/, FileName, false /*不過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "CraftLevel.dbf";
        WWW www_CraftLevel = new WWW(GetPath_DBF(FileName));

        yield return www_CraftLevel;
        LoadFromFile<S_CraftLevel_Tmp>(CraftLevelDB, www_CraftLevel, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "FavorabilityLevel.dbf";
        WWW www_FavorabilityLevel = new WWW(GetPath_DBF(FileName));

        yield return www_FavorabilityLevel;
        LoadFromFile<S_FavorabilityLevel_Tmp>(FavorabilityLevelDB, www_FavorabilityLevel, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);
        
         FileName = "ActivityLoginReward.dbf";
         WWW www_ActivityLoginReward = new WWW(GetPath_DBF(FileName));

        yield return www_ActivityLoginReward;
        LoadFromFile<S_ActivityLoginReward_Tmp>(ActivityLoginRewardDB, www_ActivityLoginReward, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "PayListInGame.dbf";
        WWW www_PayListInGame = new WWW(GetPath_DBF(FileName));
        
        yield return www_PayListInGame;
        LoadFromFile<S_PayListInGame_Tmp>(PayListInGameDB, www_PayListInGame, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);
        
        FileName = "BindingAccountType.dbf";
        WWW www_BindingAccountType = new WWW(GetPath_DBF(FileName));
        
        yield return www_BindingAccountType;
        LoadFromFile<S_BindingAccountType_Tmp>(BindingAccountTypeDB, www_BindingAccountType, true /*清除舊資料*/, FileName, false /*不過濾亂碼*/, true /*顯示錯誤訊息*/);

                FileName = "ActBulletin.dbf";
        WWW www_ActBulletin = new WWW(GetPath_DBF(FileName));
        
        yield return www_ActBulletin;
        LoadFromFile<S_ActBulletin_Tmp>(ActBulletinDB, www_ActBulletin, true /*清除舊資料*/, string.Empty, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "OperationalReward.dbf";
        WWW www_OperationalReward = new WWW(GetPath_DBF(FileName));
        
		yield return www_OperationalReward;
		LoadFromFile<S_OperationalReward_Tmp> (OperationalRewardDB, www_OperationalReward, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);


        FileName = "BuyToWin.dbf";
        WWW www_BuyToWin = new WWW (GetPath_DBF(FileName));
		
        yield return www_BuyToWin;
        LoadFromFile<S_BuyToWin_Tmp>(BuyToWinDB, www_BuyToWin, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "StarAgencyReward.dbf";
        WWW www_StarAgencyReward = new WWW(GetPath_DBF(FileName));
        
        yield return www_StarAgencyReward;
        LoadFromFile<S_StarAgencyReward_Tmp>(StarAgencyRewardDB, www_StarAgencyReward, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "StarAgencyCompete.dbf";
        WWW www_StarAgencyCompete = new WWW(GetPath_DBF(FileName));
        
        yield return www_StarAgencyCompete;
        LoadFromFile<S_StarAgencyCompete_Tmp>(StarAgencyCompeteDB, www_StarAgencyCompete, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "FurnitureSuit.dbf";
        WWW www_FurnitureSuit = new WWW(GetPath_DBF(FileName));
        
        yield return www_FurnitureSuit;
        LoadFromFile<S_FurnitureSuit_Tmp>(FurnitureSuitDB, www_FurnitureSuit, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);


        FileName = "NoticeGame1Database.dbf";
        WWW www_NoticeGame1Database = new WWW(GetPath_DBF(FileName));
        
        yield return www_NoticeGame1Database;
        LoadFromFile<S_NoticeGame1Database_Tmp>(NoticeGame1DatabaseDB, www_NoticeGame1Database, true /*清除舊資料*/, string.Empty, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "NoticeGame1WordPool.dbf";
        WWW www_NoticeGame1WordPool = new WWW(GetPath_DBF(FileName));
        
        yield return www_NoticeGame1WordPool;
        LoadFromFile<S_NoticeGame1WordPool_Tmp>(NoticeGame1WordPoolDB, www_NoticeGame1WordPool, true /*清除舊資料*/, string.Empty, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "ActivityNpg.dbf";
        WWW www_ActivityNpg = new WWW(GetPath_DBF(FileName));
        
        yield return www_ActivityNpg;
        LoadFromFile<S_ActivityNpg_Tmp>(ActivityNpgDB, www_ActivityNpg, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "NoticeGame2LevelData.dbf";
        WWW www_NoticeGame2LevelData = new WWW(GetPath_DBF("NoticeGame2LevelData.dbf"));

        yield return www_NoticeGame2LevelData;
        LoadFromFile<S_NoticeGame2LevelData_Tmp>(NoticeGame2LevelDataDB, www_NoticeGame2LevelData, true /*清除舊資料*/,string.Empty, false /*不過濾亂碼*/, true /*顯示錯誤訊息*/);
        
        FileName = "NoticeGame3LevelData.dbf";
        WWW www_NoticeGame3LevelData = new WWW(GetPath_DBF("NoticeGame3LevelData.dbf"));

        yield return www_NoticeGame3LevelData;
		LoadFromFile<S_NoticeGame3LevelData_Tmp> (NoticeGame3LevelDataDB, www_NoticeGame3LevelData, true /*清除舊資料*/, string.Empty ,false /*不過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "LimtedStore.dbf";
        WWW www_LimtedStore = new WWW(GetPath_DBF(FileName));

        yield return www_LimtedStore;
        LoadFromFile<S_LimtedStore_Tmp>(LimtedStoreDB, www_LimtedStore, true /*清除舊資料*/, FileName, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

		FileName = "RewardMessage.dbf";
		WWW www_RewardMessage = new WWW(GetPath_DBF(FileName));
		
		yield return www_RewardMessage;
		LoadFromFile<S_RewardMessage_Tmp> (RewardMessageDB, www_RewardMessage, true /*清除舊資料*/, string.Empty ,true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "ItemLotteryData.dbf";
        WWW www_ItemLotteryData = new WWW(GetPath_DBF(FileName));
        
        yield return www_ItemLotteryData;
        LoadFromFile<S_ItemLotteryData_Tmp>(ItemLotteryDataDB, www_ItemLotteryData, true /*清除舊資料*/, string.Empty, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "ActivityBonusLimited.dbf";
        WWW www_ActivityBonusLimited = new WWW(GetPath_DBF(FileName));

        yield return www_ActivityBonusLimited;
        LoadFromFile<S_ActivityBonusLimited_Tmp>(ActivityBonusLimitedDB, www_ActivityBonusLimited, true /*清除舊資料*/, string.Empty, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "DyeMaker.dbf";
        WWW www_DyeMakerDB = new WWW(GetPath_DBF(FileName));

        yield return www_DyeMakerDB;
        LoadFromFile<S_DyeMaker_Tmp>(DyeMakerDB, www_DyeMakerDB, true /*清除舊資料*/, string.Empty, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        FileName = "DyeHouse.dbf";
        WWW www_DyeHouseDB = new WWW(GetPath_DBF(FileName));

        yield return www_DyeHouseDB;
        LoadFromFile<S_DyeHouse_Tmp>(DyeHouseDB, www_DyeHouseDB, true /*清除舊資料*/, string.Empty, true /*過濾亂碼*/, true /*顯示錯誤訊息*/);

        // Cleared here, and Goods.dbf is read with error logging off, because the segmented
        // Goods_D files may be used in its place.
        GoodsDB.Clear();

		FileName = "Goods.dbf";
		WWW www_Goods = new WWW (GetPath_DBF(FileName));
		
		yield return www_Goods;
		// Because the table was cleared first, a failed read leaves it empty, and the size check
		// below then switches to the segments.
		LoadFromFile<S_Goods_Tmp> (GoodsDB, www_Goods, true /*清除舊資料*/, FileName ,false /*不過濾亂碼*/, false /*不顯示錯誤訊息*/);
		// 讀取Goods只有一個檔案比較奇怪，因為預設用段號 Goods_D0~ 檔 讀入，現在修改為Goods.dbf 讀入
		if( GoodsDB.GetDataSize() == 0 )
		{
			// Segments are appended without clearing until the first one that fails to load. With
			// Goods_D0 to Goods_D2 present, the loop adds three files and stops at Goods_D3. The
			// bound of 10000 is only a ceiling.
			for(int i =0; i <10000 ; i++ )
			{
				FileName = "Goods_D" + i.ToString() + ".dbf";
				www_Goods = new WWW (GetPath_DBF(FileName));
				
				yield return www_Goods;
				if( !LoadFromFile<S_Goods_Tmp> (GoodsDB, www_Goods, false /*不清除舊資料*/, FileName ,false /*不過濾亂碼*/, false /*不顯示錯誤訊息*/) )break;
			}
		}
        #endregion

		// Every table is read by this point. No yield follows, so the steps below finish in the
		// same frame.
		InitialDone = true;

		SWDApplication.UniWarningDebug("GameDataDB InitialDone");
		
		//---資料庫更新結束---
		NewDBFDownloading = false;

        DBFPathDictionary.Clear();//**重新初始化下載內容，慎防中間下載未完卻繼續下載，造成資料重複

		// Runs again now that the full LocalListDB from the DBF folder has replaced the bundled
		// copy read by LoadServerIP.
		SWDApplication.instance.InitlocalList();

		// The order matters. InitFunctionSwitch needs LocalListDB and FunctionSwitchDB and reads
		// localListGUID, and InitFurnitureSuitArray needs FurnitureSuitDB; all of these are loaded
		// above.
		DbfFoolproof();
		InitFunctionSwitch();
        InitFurnitureSuitArray();

        //Patch->Close Life
        SWDApplication.instance.patchSystem.HidePatchDBFProgress();

		SWDApplication.instance.exploreSystem.InitialTopicList ();

		SWDApplication.instance.messageBoardSystem.LoadDBFFinish ();	//已讀取檔案要通知MessageBoard 

		SWDApplication.instance.SampleDetect ();

        // Restores the device's own sleep timeout setting.
        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        // Only for Simplified Chinese is the resource system initialised at this point.
        if (SWDApplication.instance.language == LanguageType.SimplifiedChinese)
        {
            #region 簡中DBF
            SWDApplication.instance.InitResourceSystem();
            #endregion
        }
    }
	

	/// <summary>
	/// 切換送禮成時，重新載入對話的DBF
	/// </summary>
	/// <returns>The other DB.</returns>
	public static IEnumerator LoadOtherDBFData()
	{
		// Progress total for the dialogue pass; CurrentLoadDBF starts again from zero.
		MaxLoadDBF = 4;
		CurrentLoadDBF = 0;

		string FileName = string.Empty;

        SWDApplication.instance.patchSystem.ShowPatchDBFProgress();

		#region 讀取資料庫 in DBF
		// The dialogue layout chosen in LoadDBFData decides the files read here. This method must
		// run after LoadDBFData, or newDialogue keeps its default of false.
		if(newDialogue == true)
		{
			// Starts at Dialogue_D1 because LoadDBFData already read Dialogue_D0. Segments are
			// appended until the first one that fails: with D1 and D2 present, two are added and
			// the loop stops at D3.
			for(int i =1; i <10000 ; i++ )
			{
				FileName = "Dialogue_D" + i.ToString() + ".dbf";
				WWW www_Dialogue = new WWW (GetPath_DBF(FileName));
				
				yield return www_Dialogue;
				if( !LoadFromFile<S_Dialogue_Tmp> (DialogueDB, www_Dialogue, false /*不清除舊資料*/, string.Empty /*不檢查服務器一致性*/,true /*過濾亂碼*/,false /*不顯示錯誤訊息*/) )break;
			}
		}
		else
		{
			// The four fixed files are appended in order and each result is ignored, so a missing
			// file is skipped without a log entry.
			WWW www_Dialogue = new WWW (GetPath_DBF("Dialogue1.dbf"));
			yield return www_Dialogue;
			LoadFromFile<S_Dialogue_Tmp> (DialogueDB, www_Dialogue, false /*不清除舊資料*/, string.Empty /*不檢查服務器一致性*/,true /*過濾亂碼*/,false /*不顯示錯誤訊息*/);
			
			www_Dialogue = new WWW (GetPath_DBF("Dialogue2.dbf"));
			yield return www_Dialogue;
			LoadFromFile<S_Dialogue_Tmp> (DialogueDB, www_Dialogue, false /*不清除舊資料*/, string.Empty /*不檢查服務器一致性*/,true /*過濾亂碼*/,false /*不顯示錯誤訊息*/);
			
			www_Dialogue = new WWW (GetPath_DBF("Dialogue3.dbf"));
			yield return www_Dialogue;
			LoadFromFile<S_Dialogue_Tmp> (DialogueDB, www_Dialogue, false /*不清除舊資料*/, string.Empty /*不檢查服務器一致性*/,true /*過濾亂碼*/,false /*不顯示錯誤訊息*/);
			
			www_Dialogue = new WWW (GetPath_DBF("Dialogue4.dbf"));
			yield return www_Dialogue;
			LoadFromFile<S_Dialogue_Tmp> (DialogueDB, www_Dialogue, false /*不清除舊資料*/, string.Empty /*不檢查服務器一致性*/,true /*過濾亂碼*/,false /*不顯示錯誤訊息*/);
		}
		#endregion
		
		// Set once every file has been tried, even if some failed.
		LoadDialogueDone = true;

        SWDApplication.instance.patchSystem.HidePatchDBFProgress();

        //Close Loading Life
        SWDApplication.instance.CloseLoading();
        SWDApplication.UniWarningDebug ("LoadOtherDBFData");
	}

	/// <summary>
	/// 取得DBF路徑
	/// ＆防呆 如果下載 DBF_D位置檔案失敗 則編譯的DBF會自動補上
	/// ＆更新物件 存放位置 為 DOC
	/// </summary>
	/// <returns>The path DB.</returns>
	/// <param name="FileName">File name.</param>
	private static string GetPath_DBF(string FileName)
	{
        // With encoded data on, the callers' ".dbf" names become ".dbfs": "Item.dbf" turns into
        // "Item.dbfs". The suffix applies to both the primary path and the fallback path.
        if (C_AssetBundleMgr.DBF_Encode)
        {
            FileName = FileName + "s";
        }

        string path = string.Empty;
        // Both handled resource types give m_DBF_Path + FileName. For any other type the path
        // stays empty.
        switch(C_AssetBundleMgr.NowResourceType)
        {
        case ENUM_ResourceType.Developer:
            path = m_DBF_Path + FileName;
            break;
        case ENUM_ResourceType.RunTime:
            path = m_DBF_Path + FileName;
            break;
        }

        if (!SWDApplication.instance.patchDBF)
        {
            path = path;
        }
        else
        {
            path = "file:///" + path;
        }

        
        // The existence test uses the plain path without the URL prefix.
        string persistPath = m_DBF_Path + FileName;

        // If the file is not under m_DBF_Path, the copy bundled in streaming assets for the
        // current language is used instead, so a file that was never downloaded still loads from
        // the build. Example: English with "Item.dbfs" missing gives streamingAssetsPath +
        // "/ServerData/DBF/Item.dbfs".
        if (File.Exists(persistPath))
        {
            return path;
        }
        else
        {
            string localDBFPath = string.Empty;
            // For a language other than English or Simplified Chinese, the fallback is the bare
            // file name.
            if (SWDApplication.instance.language == LanguageType.English)
            {
                localDBFPath = Application.streamingAssetsPath + "/ServerData/DBF/";
            }
            else if (SWDApplication.instance.language == LanguageType.SimplifiedChinese)
            {
                localDBFPath = Application.streamingAssetsPath + "/ServerData/CNDBF/";
            }
            return localDBFPath + FileName;
        }
	}

	/// <summary>
	/// 初始化 將DBF存放地方 和 需要下載清單 存放地方清除
	/// </summary>
	/// <param name="DBF_Path">DB.</param>
	public static void Initialize( string DBF_Path ) 
	{
		// Replaces the asset bundle loader with a new instance on every call.
		m_AssetBundleLoader = new AssetBundleLoader(); 

		// For both Developer and RunTime, m_DBF_Path ends up as the given DBF_Path, with nothing
		// put in front. Any other resource type leaves it as it was.
		switch(C_AssetBundleMgr.NowResourceType)
		{
			case ENUM_ResourceType.Developer:
			{
				m_DBF_Path = MakePath( DBF_Path , true );
				
				string DBF_File_Path = "file://";
				DBF_File_Path = string.Empty;
				m_DBF_Path = 
					DBF_File_Path 
						+ m_DBF_Path ;
				
				SWDApplication.UniDebug( "DBF_Path:" + m_DBF_Path );
			}
				break;
			case ENUM_ResourceType.RunTime:
			{
				m_DBF_Path = MakePath( DBF_Path , true );
				
				string DBF_File_Path = "file://";
				DBF_File_Path = string.Empty;
				m_DBF_Path = 
					DBF_File_Path 
						+ m_DBF_Path ;
				
				SWDApplication.UniDebug( "DBF_Path:" + m_DBF_Path );
			}
				break;
		}
	}
	
	/// <summary>
	/// 使路徑正確
	/// </summary>
	/// <returns>The path.</returns>
	/// <param name="Source">Source.</param>
	/// <param name="NeedEnd">檢查結尾是否需要加 斜線</param>
	private static string MakePath( string Source , bool NeedEnd )
	{
		string Result = Source;
		return Result;
	}

	/// <summary>
	/// 將DBF檔案轉成 類別物件
	/// </summary>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	/// <param name="GameDB">Game D.</param>
	/// <param name="ShowErrorDebugMsg">Show error debug message.</param>
	private static bool LoadFromFile<T> ( T_GameDB<T> GameDB , WWW www , bool ClearData , string ServerCheckDbfFileName , bool FilterString , bool ShowErrorDebugMsg )
	{
		// The table is cleared before the result is checked, so a failed read with ClearData true
		// leaves it empty. LoadDBFData relies on that when it tests DialogueDB and GoodsDB for
		// zero rows.
		if( ClearData ) GameDB.Clear();
		
		string className = typeof(T).Name;
		// The prefix names the row type and the URL, so each log line ties a table to its source.
		string OutputString = "Load DBF[" + className +"] From ["+ www.url +"] ";
		
		SWDApplication.UniDebug( OutputString + " Loading" );
		
		// Callers yield on the WWW first, so isDone is normally true. When it is not, an error is
		// logged whatever ShowErrorDebugMsg says.
		if( www.isDone )
		{
			if( www.error == null )
			{
				List<T> readDataList = null;
                // With encoding on, C_FileCodec turns the raw bytes into text; otherwise the
                // response text is parsed as it is.
                if (C_AssetBundleMgr.DBF_Encode)
                {
                    string plainTxt = C_FileCodec.DecodeBytes(www.bytes);
                    readDataList = CovertData<T>(plainTxt, ServerCheckDbfFileName, FilterString);
                }
                else
                {
                    readDataList = CovertData<T>(www.text, ServerCheckDbfFileName, FilterString);
                }
				

				// Rows are added after any clearing, so with ClearData false the segments build up
				// in the same table.
				GameDB.AddDataFromList( readDataList );
					
				SWDApplication.UniDebug( OutputString + "OK");
				
				// Adds this response's byte count to the shared running download size.
				C_AssetBundleMgr.DownLoadSize += www.size;
			}
			else
			{
				// Both branches return false. The flag only decides whether the error is logged,
				// so optional segment probes can fail quietly.
				if(ShowErrorDebugMsg)
				{
                    SWDApplication.UniErrorDebug(OutputString + "Error:" + www.error);
					return false;
				}
				else
				{
					return false;
				}
			}
			// Only a successful read advances progress. Returning true tells the segment loops to
			// try the next file.
			CurrentLoadDBF++;
			return true;
		}
		else
		{
            SWDApplication.UniErrorDebug(OutputString + " 無法載入");
			return false;
		}
	}

    public static List<T> CovertData<T>(string txt, string ServerCheckDbfFileName, bool FilterString)
    {
        List<T> readDataList = new List<T>();
        // Splitting on the characters of "\r\n" cuts at either character, so "a\r\nb" gives "a",
        // "" and "b". Empty pieces, including real blank lines, are skipped below.
        string lineBreakSymbol = "\r\n";
        string[] splits = txt.Split(lineBreakSymbol.ToCharArray());
        foreach (string dbfLine in splits)
        {
            if (dbfLine == string.Empty) continue;

            try
            {
                // Each remaining line must hold one whole JSON object, which LitJson maps onto T.
                T dataObj = JsonMapper.ToObject<T>(dbfLine);

                // Rows that implement I_BaseDBF are also passed to ParseJson with the same line.
                // Only such rows are registered under their GUID.
                if (dataObj is I_BaseDBF)
                {
                    I_BaseDBF baseDB = dataObj as I_BaseDBF;
                    baseDB.ParseJson(dbfLine, baseDB);

                    // ServerCheckDbfFileName must not be null, since its Length is read. An empty
                    // string turns registration off.
                    if (ServerCheckDbfFileName.Length > 0)
                    {
                        AddServerCheckDbfData(ServerCheckDbfFileName, baseDB.GetGUID(), dbfLine);
                    }
                }

                // Rows that do not implement I_BaseDBF are still added, but are never registered
                // for the server check.
                readDataList.Add(dataObj);
            }
            catch (Exception exception)
            {
                // A line that fails to parse is logged with its text and skipped, so one bad row
                // does not stop the rest. The returned list holds only the rows that parsed.
                SWDApplication.UniErrorDebug(exception);
                SWDApplication.UniErrorDebug(" 資料反序列化錯誤:" + dbfLine);
            }
        }
        return readDataList;
    }
	
	/// <summary>
	/// DBF防呆
	/// </summary>
	public static void DbfFoolproof()
	{
		// Walks ClothesDB with its order cursor: ResetByOrder rewinds it, and each GetDataByOrder
		// returns the next row, Count times in all.
		int Count = ClothesDB.GetDataSize();
		ClothesDB.ResetByOrder();
		for (int i = 0; i < Count; i++ )
		{
            S_Clothes_Tmp clothes = ClothesDB.GetDataByOrder();

			if( clothes == null ) continue;
			
			// The four slots are handled alike. A value of zero forces that slot's type to Empty,
			// whatever type the table gave.
			if(clothes.AbilityValue1 == 0)
			{
                clothes.AbilityType1 = ENUM_AbilityType.ENUM_AbilityType_Empty;
			}
			if(clothes.AbilityValue2 == 0)
			{
                clothes.AbilityType2 = ENUM_AbilityType.ENUM_AbilityType_Empty;
			}
			if(clothes.AbilityValue3 == 0)
			{
                clothes.AbilityType3 = ENUM_AbilityType.ENUM_AbilityType_Empty;
			}
			if(clothes.AbilityValue4 == 0)
			{
                clothes.AbilityType4 = ENUM_AbilityType.ENUM_AbilityType_Empty;
			}
		}
	}

	public static void  InitFunctionSwitch()
	{
		// Without a local list row for localListGUID the method returns before touching the array,
		// so values from an earlier fill remain.
		S_LocalList_Tmp localList = LocalListDB.GetData(SWDApplication.instance.localListGUID);
		if(localList == null)
			return;
		
		// Every slot is zeroed first, so after a reload a slot whose row is missing reads 0.
		for(int i=0;i<m_sFunctionSwitch.Length;i++)  //开关实现
		{
			m_sFunctionSwitch[i] = 0;
		}

		// data is only set inside the switch. If FunctionSwitchIndex is outside 0 to 7, no case
		// matches and every found row writes 0.
		int data = 0;
		// FunctionSwitch rows are looked up by GUID 0 to ENUM_FunctionSwitchType_Max - 1, one for each
		// slot in m_sFunctionSwitch. A missing row leaves its slot at 0.
		for (int i = 0; i < (int)ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_Max; i++) 
		{
			S_FunctionSwitch_Tmp functionSwitch = FunctionSwitchDB.GetData(i);
			if(functionSwitch != null)
			{
				// Example: FunctionSwitchIndex 2 makes slot i hold row i's Value_2.
				switch(localList.FunctionSwitchIndex)
				{
				case 0:
					data = functionSwitch.Value_0;
					break;
				case 1:
					data = functionSwitch.Value_1;
					break;
				case 2:
					data = functionSwitch.Value_2;
					break;
				case 3:
					data = functionSwitch.Value_3;
					break;
				case 4:
					data = functionSwitch.Value_4;
					break;
				case 5:
					data = functionSwitch.Value_5;
					break;
				case 6:
					data = functionSwitch.Value_6;
					break;
				case 7:
					data = functionSwitch.Value_7;
					break;
					
				}
				m_sFunctionSwitch[i] = data;
			}
		}
	}

	/// <summary>
	/// 功能开关查询
	/// </summary>
	/// <returns>The function switch value.</returns>
	/// <param name="type">Type.</param>
	public static int GetFunctionSwitchValue(ENUM_FunctionSwitchType type)
	{
		if(type == ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_1)
		{
			S_WorldList_Tmp world = null;
			if( SWDApplication.instance.language == LanguageType.English )
			{
				world = GameDataDB.WorldListDB.GetData (300);
			} else if( SWDApplication.instance.language == LanguageType.SimplifiedChinese )
			{
				world = GameDataDB.WorldListDB.GetData (1200);
			}
			
			// Only for type _1, a fixed WorldList row per language can force the result to 0: GUID
			// 300 for English, 1200 for Simplified Chinese. It does so when that row exists, has
			// ListIndex above 0 and its LocalListGUID equals the current IPType.
			if (world != null && world.ListIndex > 0 && world.LocalListGUID == (int)SWDApplication.instance.IPType) {
				return 0;
			}
		}
		// A type outside the slots returns 0 instead of throwing.
		if((int)type < 0 || (int)type >= m_sFunctionSwitch.Length)
		{
			return 0;
		}
		// Otherwise the slot filled by InitFunctionSwitch is returned; it reads 0 before the first
		// fill.
		return m_sFunctionSwitch[(int)type];
	}

	public static int GetQuestMilestone(int questGUID)
	{
		// Returns 0 for a missing quest, so callers cannot tell it apart from a quest whose
		// Milestone is 0.
		S_Quest_Tmp quest = QuestDB.GetData(questGUID);
		if(quest == null)
			return 0;
		
		return quest.Milestone;
	}
	
	//取出指定 local 的最新版本
	public static S_Version_Tmp LoadVersion(int localListGUID)
	{
		S_Version_Tmp version;
		
		// Starting point and fallback: a new row with each listed field set to zero. It is
		// returned when no row for the local list has a GUID above 0.
		S_Version_Tmp temp= new S_Version_Tmp();
		temp.GUID = 0;
		temp.Local = 0;
		temp.A1 = 0;
		temp.A2 = 0;
		temp.P1 = 0;
		temp.P2 = 0;
		
		int Count = VersionDB.GetDataSize();
		VersionDB.ResetByOrder();
		
		// Example: rows (GUID 5, Local 1), (GUID 9, Local 1) and (GUID 12, Local 2) with
		// localListGUID 1 return the GUID 9 row. The strict comparison keeps the first of any
		// equal GUIDs.
		for (int i = 0; i < Count; i ++ )
		{
			version = VersionDB.GetDataByOrder();
			
			if( version == null ) continue;
			if( version.Local != localListGUID) continue;
			
			if( version.GUID > temp.GUID )
			{
				temp = version;
			}
		}
		
		// The result is never null.
		return temp;
	}

	public static void AddServerCheckDbfData( string FileName , int GUID , string JsonCodeLine )
	{
		ServerCheckDbfData ServerCheckDbf;
		
		// The first row registered for a file name creates that file's entry.
		if( ServerCheckDbfDictionary.ContainsKey(FileName) == false )
		{
			ServerCheckDbfData d = new ServerCheckDbfData();
			ServerCheckDbfDictionary[FileName] = d;
		}
		
		ServerCheckDbf = ServerCheckDbfDictionary[FileName];
		// Count rises on every call, but a repeated GUID overwrites its stored line, so Count can
		// exceed the number of lines held. Nothing here clears an entry when its table is
		// reloaded, so loading the same file again adds to Count again.
		ServerCheckDbf.Count++;
		ServerCheckDbf.JsonCodeLineDictionary [GUID] = JsonCodeLine;
	}

    public static void InitFurnitureSuitArray()
    {
        // GUIDs are probed upward from 1, and any GUID without a row is skipped, until as many
        // positive GUIDs as the table holds have been collected. With keys {1, 3, 4} the array is
        // [1, 3, 4], in ascending order.
        int i = 0;
        int key = 1;
        int num = 0;
        // Keys come from the table's dictionary as strings and are parsed with int.Parse. A key
        // that is not an integer throws FormatException, and keys of zero or below are not
        // counted.
        foreach (string k in FurnitureSuitDB.GetDataDictionary().Keys)
        {
            if (int.Parse(k) > 0) num++;
        }
        // The array is sized to the number of positive keys before any GUID is probed.
        m_FurnitureSuitArray = new int[num];
        while (i < num)
        {
            // A null result means there is no row for that GUID, so the probe moves on to the next
            // key without filling a slot.
            S_FurnitureSuit_Tmp data = FurnitureSuitDB.GetData(key);
            if (data == null)
            {
                key++;
                continue;
            }
            m_FurnitureSuitArray[i] = key;
            key++;
            i++;
        }
    }

    public static int[] GetFurnitureSuitArray()
    {
        // Returns the stored array itself, so a change made by one caller is seen by later
        // callers. It is null until InitFurnitureSuitArray has run.
        return m_FurnitureSuitArray;
    }
}
