/*
 * Runs a fitting-room page with three box lists: the clothes the player owns, special clothes sold
 * by the current store type, and particle clothes sold under store sub type 21. Mode and page
 * buttons lead to OnClickButton, which first undoes try-ons of clothes the player does not own
 * (CheckReturnClothes) and then rebuilds the boxes. Clicking a box calls OnClickBox, which tries
 * clothes on by writing the shared wear slots in the player's role data and the avatar textures,
 * or selects a store item for purchase. OnClickJoinConfirm checks the outfit and sends the wear
 * request. ReceiveWear then sends the registration unless the page is being left through
 * OnClickReturn. The shared state is currMode, currPage, boxs, currStoreTmpGuid, m_SpecialGUIDs,
 * m_ParticalGUID and m_IsReturn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BaseLib;

/// <summary>
/// 試衣間主頁面物件
/// </summary>
public class Masters_FittingRoom : MastersPage
{
    /// <summary>
    /// The button handlers, OnClickButton and OnClickBox switch on this mode, so a new member needs
    /// a case in each switch that should handle it.
    /// </summary>
    public enum EMode
    {
        Wardrobe,            // 服裝間模式
        Special,            // 特殊服裝商店模式
        Partical,          // 扮鬼拍即合服飾商店模式
    }

    /// <summary>
    /// EPage values are cast straight to ENUM_ClothesGroup and back, so member order is
    /// significant. Partical has value 5, the value that ReceiveOpenWardrobe sends to the particle
    /// list as ENUM_ClothesGroup_5.
    /// </summary>
    public enum EPage
    {
        UpperBody,          // 上半身
        Body,               // 身體
        Shoes,              // 鞋子
        Accessory,          // 配件
        Jewwlry,            // 飾品

        Partical,          // 扮鬼拍即合
        Jumpsuits         // 連身衣
    }

    /// <summary>
    /// Boxes fill two rows column by column: index 0 at (-155,80), 1 at (-155,-84), 2 at (3,80), 3
    /// at (3,-84). Here x = index % 2 selects the row and y = index / 2 selects the column.
    /// </summary>
    private const int COLUMN_COUNT = 2;             // 行數顯示數量

    /// <summary>
    /// These three objects are returned by both GetFadeInGOs and GetFadeOutGOs, so the page fades
    /// them in and out as one group.
    /// </summary>
    [SerializeField]
    private GameObject managerLGO;                  // 管理物件(左)
    [SerializeField]
    private GameObject managerRGO;                  // 管理物件(右)
    [SerializeField]
    private GameObject managerFGO;                  // 管理物件(前)

    [SerializeField]
    private Masters_FittingButton[] modeButtons;    // 模式按鈕
    [SerializeField]
    private Masters_FittingButton[] typeButtons;    // 類型按鈕

    [SerializeField]
    private UILabel uiLabItemName;                  // 道具名稱
    [SerializeField]
    private UILabel[] uiLabValues;                  // 數值文字物件

    [SerializeField]
    private GameObject boxPrefab;                   // 商店物品(衣櫥模式)預製物件
    [SerializeField]
    private GameObject sellPrefab;                  // 商店物品(購買模式)預置物件

    [SerializeField]
    private Collider returnCoder;                   // 返回碰撞

    /// <summary>
    /// Every Create method builds a new list, and ClearBoxs destroys the box objects and sets the
    /// list to null. ClearBoxs and ResetBuyButtonState return early when it is null.
    /// </summary>
    private List<Masters_FittingBox> boxs;          // 衣服物件清單

    [SerializeField]
    private UIScrollView uiScv;                     // 卷動判組

    /// <summary>
    /// Both store lists are filled on first use and are not cleared by ResetData, so later visits
    /// reuse the entries found the first time.
    /// </summary>
    private List<S_Store_Tmp> specialClothes;       // 特殊服飾列表
    private List<S_Store_Tmp> particalClothes;      // 扮鬼拍即合服飾列表
    /// <summary>
    /// Store GUID of the selected sell box. In Special mode, and in Partical mode for items not
    /// owned, a second click on the same box opens the purchase ask box instead of wearing the
    /// item. Zero means nothing is selected.
    /// </summary>
    private int currStoreTmpGuid;                   // 當前購買的商店物品GUID
    [SerializeField]
    private GameObject askBoxGO;                    // 購買確認訊息盒物件
    [SerializeField]
    private UILabel uiLabAskText;                   // 提示文字物件

    private Camera particalCamera;                  // 粒子相機
    private float particalCameraDepth;              // 粒子相機原始深度
    /// <summary>
    /// These defaults differ from the Wardrobe/Jumpsuits pair that OnEnterPage opens. Without that
    /// difference, OnClickButton's same-content early return would skip building the boxes.
    /// ResetData restores the same pair for the next visit.
    /// </summary>
    private EMode currMode = EMode.Special;                    // 當前模式
    private EPage currPage = EPage.Jewwlry;                    // 當前頁面
    /// <summary>
    /// Collects the clothes GUID of every box clicked in Special mode, duplicates included.
    /// CheckReturnClothes resets all wear if any of them is not owned.
    /// </summary>
    private List<int> m_SpecialGUIDs;               // 特殊服裝GUID清單
    /// <summary>
    /// GUID of the last particle box clicked; 0 means none. CheckReturnClothes compares it with
    /// owned clothes and then clears it.
    /// </summary>
    private int m_ParticalGUID;                     // 粒子服裝GUID
    public List<S_ClothesData> initWearData = new List<S_ClothesData>();             // 初始穿戴資料
    [SerializeField]
    private GameObject m_ParticalLabelGOs;          // 粒子分頁按鈕容器GameObject
    /// <summary>
    /// PostWear sets this flag and ReceiveWear reads it, so the reply to a wear request sent while
    /// returning does not go on to registration.
    /// </summary>
    private bool m_IsReturn = false;                // 回頁不存檔

    /// <summary>
    /// The camera is found by name only while the field is still null, and its original depth is
    /// saved. OnClickReturn and ReceiveJoinMasters put that depth back after OnEnterPage changes
    /// it.
    /// </summary>
    public override void MastersAwake()
    {
        base.MastersAwake();

        // 保存粒子相機深度
        if (particalCamera == null)
        {
            particalCamera = GameObject.Find("ParticleCamera").camera;
        }
        if (particalCamera != null)
        {
            particalCameraDepth = particalCamera.depth;
        }
    }

    /// <summary>
    /// 啟始化
    /// </summary>
    public override void MastersStart()
    {
        // Handlers are added with += on each serialized button, skipping null entries. Mode
        // buttons pass their own mode and page, while page buttons keep the current mode.
        base.MastersStart();

        // 註冊按鈕事件
        if (modeButtons != null)
		{
			for ( int i = 0 ; i < modeButtons.Length ; i++ )
			{
                if (modeButtons[i] != null) modeButtons[i].onClick += OnClickModeButton;
			}
		}
            

        if (typeButtons != null)
		{
			for ( int i = 0 ; i < typeButtons.Length ; i++ )
			{
                if (typeButtons[i] != null) typeButtons[i].onClick += OnClickPageButton;
			}
		}
    }

    /// <summary>
    /// 進入本卡頁
    /// </summary>
    public override void OnEnterPage(object obj)
    {
        // Wear is reset before the wardrobe boxes are built, so their tick marks and info panel
        // read the reset wear slots. m_SpecialGUIDs is recreated only after OnClickButton, so the
        // check inside that call still sees the previous visit's list. The particle camera depth
        // is set to a fixed 5 until the page is left. The scroll reset runs as a coroutine on the
        // application object, not on this page.
        base.OnEnterPage(obj);

        // 關閉UI
        MapSystem.instance.mapTableSystem.StatusUISwitch(true);

        // 重置角色穿戴
        SWDApplication.instance.mastersSystem.ResetRoleWear(true);

        // 清空服裝數值資訊
        SetClothesValueAndName(null);

        // 重置座標
        SWDApplication.instance.avatarSystem.ResetDefaultPosition();

        // 執行面板切換動作
        OnClickButton(EMode.Wardrobe, EPage.Jumpsuits);

        // 開啟返回碰撞
        if (returnCoder != null)
        {
            returnCoder.enabled = true;
        }

        // 初始化特殊服飾GUID清單
        m_SpecialGUIDs = new List<int>();

        //設定攝影機深度
        particalCamera.depth = 5f;

        // 延遲重置卷動視窗位置
        SWDApplication.instance.StartCoroutine(YieldResetPosition());
    }

    /// <summary>
    /// 離開本卡頁完成
    /// </summary>
    public override void QuitFinished()
    {
        // ResetData puts the mode and page back to their defaults so that the next OnEnterPage
        // really rebuilds the list.
        base.QuitFinished();

        // 清空試衣間資料
        ResetData();

        // 重置座標
        SWDApplication.instance.avatarSystem.ResetDefaultPosition();
    }

    /// <summary>
    /// Fade in and fade out use the same three manager objects.
    /// </summary>
    public override GameObject[] GetFadeInGOs()
    {
        return new GameObject[] { managerLGO, managerRGO, managerFGO };
    }

    public override GameObject[] GetFadeOutGOs()
    {
        return new GameObject[] { managerLGO, managerRGO, managerFGO };
    }

    /// <summary>
    /// 物件按下返回
    /// </summary>
    public void OnClickReturn()
    {
        //設定攝影機深度
        particalCamera.depth = particalCameraDepth;

        // 回頁不存檔
        SWDApplication.instance.mastersSystem.ResetRoleWear(false);
        // The flag makes ReceiveWear stop after the reply, so leaving sends the wear state without
        // registering. PrevPage is called right away and does not wait for that reply.
        PostWear(true);

        // 離開自己
        SWDApplication.instance.mastersSystem.PrevPage();
    }

    /// <summary>
    /// 清空試衣間資料
    /// </summary>
    private void ResetData()
    {
        // These are the same defaults as the field initializers, which keeps the first
        // OnClickButton of the next visit from matching the current state.
        currMode = EMode.Special;
        currPage = EPage.Jewwlry;

        // 清空舊項目
        ClearBoxs();
    }

    /// <summary>
    /// 按下模式按鈕事件
    /// </summary>
    private void OnClickModeButton(Masters_FittingButton button)
    {
        // Mode buttons carry both a mode and a page, so choosing a mode also chooses its starting
        // page.
        OnClickButton(button.mode, button.page);
    }

    /// <summary>
    /// 按下頁面按鈕事件
    /// </summary>
    private void OnClickPageButton(Masters_FittingButton button)
    {
        // 拍鬼拍攝內容下,不給動作
        if (currMode == EMode.Partical) return;
        // The page buttons are hidden in particle mode by TypeButtonSwitch, and this check also
        // ignores any click that still reaches the handler.
        OnClickButton(currMode, button.page);
    }

    /// <summary>
    /// 按下按鈕
    /// </summary>
    private void OnClickButton(EMode mode,EPage page)
    {
        // 相同內容,不給動作
        if (currMode == mode && currPage == page) return;

        // 檢查退回的服裝
        CheckReturnClothes();

        // 註記當前模式與當前頁面
        currMode = mode;
        // CheckReturnClothes has already run against the old mode's records, so any unowned
        // clothes tried on there are taken off before the new mode is recorded.
        currPage = page;

        // 按鈕焦點
        ModeButtonFocus(currMode);
        TypeButtonFocus(currPage);

        SetClothesValueAndName(null);

        // Each case rebuilds the boxes. Special resets the selected store item to 0 and calls
        // ResetBuyButtonState with 0, which leaves on only boxes whose store GUID is 0. Partical
        // also clears the selection, while Wardrobe keeps currStoreTmpGuid unchanged.
        switch (currMode)
        {
            case EMode.Special:
                TypeButtonSwitch(true);
                CreateSpecialBoxs(page);
                currStoreTmpGuid = 0;
                ResetBuyButtonState(currStoreTmpGuid);
                break;

            case EMode.Partical:
                TypeButtonSwitch(false);
                currStoreTmpGuid = 0;
                CreateParticalBoxs();
                break;

            case EMode.Wardrobe:
                TypeButtonSwitch(true);
                CreateWardrobeBoxs(currPage);
                break;
        }

        // 切換分頁並延遲重置界面置原點
        SWDApplication.instance.StartCoroutine(YieldResetPosition());
    }

    /// <summary>
    /// 切換類型按鈕顯示
    /// </summary>
    /// <param name="sw">是否顯示類型按鈕(true = 開啟/false = 關閉)</param>
    private void TypeButtonSwitch(bool sw)
    {
        // With no page buttons there is no container to find, so the particle labels are left as
        // they were as well.
        if (typeButtons == null || typeButtons.Length == 0)
        {
            return;
        }

        // The container is taken as the parent of the first page button, so all page buttons are
        // expected to share that parent.
        GameObject container = typeButtons[0].transform.parent.gameObject;
        if (container != null)
        {
            container.SetActive(sw);
        }

        // 粒子服飾用的分頁標籤與類型按鈕相反顯示
        if (m_ParticalLabelGOs != null)
            m_ParticalLabelGOs.SetActive(!sw);
    }

    /// <summary>
    /// 檢查退回的服裝
    /// </summary>
    private void CheckReturnClothes()
    {
        // Any clicked special GUID missing from the owned clothes dictionary triggers one full
        // wear reset. For example, if 101 and 102 were tried on and only 101 is owned, 102 causes
        // the reset.
        bool clear = false;
        // 移除特殊服飾
        if (m_SpecialGUIDs != null && m_SpecialGUIDs.Count > 0)
        {
            for (int i = 0; i < m_SpecialGUIDs.Count; i++)
            {
                if (!SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(m_SpecialGUIDs[i]))
                {
                    clear = true;
                }
            }
        }
        if (clear)
        {
            SWDApplication.instance.mastersSystem.ResetRoleWear(true);
        }

        // 移除粒子服飾
        clear = false;
        // A particle item is undone only when one was clicked and the player does not own it. Only
        // the particle texture and the particle wear slot are cleared, not the rest of the outfit.
        if (m_ParticalGUID != 0 && !SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(m_ParticalGUID))
        {
            clear = true;
        }
        if (clear)
        {
            SWDApplication.instance.avatarSystem.PartSelector.RemovePartTextureWithClothesType((int)ENUM_ClothesType.ENUM_ClothesType_Particle);
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_Particle] = 0;
        }

        // 清空特殊服飾GUID系列/清空粒子服飾GUID
        if (m_SpecialGUIDs != null)
            m_SpecialGUIDs.Clear();
        // Both records are emptied after every check, so each mode switch starts tracking try-ons
        // from scratch.
        m_ParticalGUID = 0;
    }

    /// <summary>
    /// 延遲重置卷使視窗置原點
    /// </summary>
    private IEnumerator YieldResetPosition()
    {
        // 重新定位
        yield return new WaitForSeconds(0.1f);
        // The first reset comes 0.1 s after the call. Unity destroys the old boxes at the end of
        // the frame, so this reset sees the new set.
        if (uiScv != null)
        {
            uiScv.ResetPosition();
        }

        // 重新定位
        yield return new WaitForSeconds(0.31f);
        // The second reset comes about 0.41 s after the call, repeating the snap to the origin
        // once the scroll view has had more frames to settle.
        if (uiScv != null)
        {
            uiScv.ResetPosition();
        }
    }

    #region Create

    /// <summary>
    /// 創建衣櫥Boxs
    /// </summary>
    private void CreateWardrobeBoxs(EPage page)
    {
        // The old boxes are destroyed first. The list stays null when the prefab is missing, so no
        // boxes remain.
        ClearBoxs();
        if (boxPrefab == null)
        {
            SWDApplication.UniWarningDebug("ERROR:沒有服飾預製物!");
            return;
        }

        boxs = new List<Masters_FittingBox>();

        // column counts only boxes actually placed, so skipped clothes leave no gaps in the grid.
        int column = 0;
        // The page is cast to a clothes group by its value, and only owned clothes whose position
        // maps to that group are shown.
        ENUM_ClothesGroup group = (ENUM_ClothesGroup)page;
        foreach (S_ClothesData roleClothes in SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.Values)
        {
            S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(roleClothes.iDBFID);
            if (clothesTmp == null)
            {
                continue;
            }
            if (clothesTmp.ClothesPositionToGroup() != group)
            {
                continue;
            }
            GameObject clothesBoxGO = Instantiate(boxPrefab) as GameObject;
            clothesBoxGO.transform.parent = boxPrefab.transform.parent;

            // 設定物件位置
            clothesBoxGO.transform.localScale = Vector3.one;
            // For example, the third shown item (column 2) gives x = 0 and y = 1, so it lands at
            // (3,80), the top of the second column.
            int x = column % COLUMN_COUNT;
            int y = column / COLUMN_COUNT;

            Vector3 p0 = new Vector3(-155f, 80f, 0f);
            clothesBoxGO.transform.localPosition = p0 + new Vector3(158f * y, -164f * x, 0f);

            clothesBoxGO.SetActive(true);

            Masters_FittingBox clothesBox = clothesBoxGO.GetComponent<Masters_FittingBox>();
            if (clothesBox == null)
            {
                return;
            }

            // This is the same template lookup as clothesTmp above. Its name, icon, values and
            // level all come from the player's owned-clothes entry ID.
            S_Clothes_Tmp tmp = GameDataDB.ClothesDB.GetData(roleClothes.iDBFID);
            if (tmp == null)
            {
                SWDApplication.UniErrorDebug("ERROR:找不到樣版資料! " + roleClothes.iDBFID);
            }
            UIAtlas atlas = ResourceManager.Instance.GetUI(tmp.IconAtlas);
            string spriteName = string.Empty;
            // In particle mode the icon path is used as the sprite name as it is. Otherwise the
            // first atlas sprite whose name contains the icon path is chosen, and the name stays
            // empty if none matches or the atlas is not found.
            switch (currMode)
            {
                case EMode.Partical:
                    spriteName = tmp.IconPath;
                    break;
                default:
                    BetterList<string> names = null;
                    if (atlas != null)
                    {
                        names = atlas.GetListOfSprites();
                    }
                    if (tmp != null && names != null)
                    {
                        for (int i = 0; i < names.size; i++)
                        {
                            if (names[i].Contains(tmp.IconPath))
                            {
                                spriteName = names[i];
                                break;
                            }
                        }
                    }
                    break;
            }

            bool isWeared = false;
            // The item counts as worn if its ID appears in any wear slot, not only in the slot for
            // its own position.
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData != null)
            {
                for (int i = 0; i < SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData.Count; i++)
                {
                    if (roleClothes.iDBFID == SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i])
                    {
                        isWeared = true;
                        break;
                    }
                }
            }

            clothesBox.onClickBox = OnClickBox;
            clothesBox.SetItem(atlas, spriteName);
            clothesBox.SetLevel(clothesTmp.ClothesLv);
            clothesBox.ButtonSwitch(false);
            clothesBox.SetTickSwitch(isWeared);
            // A price of -1 and an empty currency icon mark the box as having no price, which is
            // how owned clothes are shown.
            clothesBox.SetPrice(-1);
            clothesBox.SetSpendICON(string.Empty);

            clothesBox.guid = roleClothes.iDBFID;
            if (isWeared)
            {
                // The info panel is set for each worn item in turn, so the last worn item in
                // dictionary order is the one left displayed.
                SetClothesValueAndName(tmp);
            }

            column++;
            boxs.Add(clothesBox);
        }
    }

    /// <summary>
    /// 創建購買服飾Boxs
    /// </summary>
    private void CreateSpecialBoxs(EPage page)
    {
        // Unlike the wardrobe, sell boxes come from the store table, and each box carries both a
        // store GUID for buying and a clothes GUID for wearing.
        ClearBoxs();
        if (sellPrefab == null)
        {
            SWDApplication.UniWarningDebug("沒有服飾預製物!");
            return;
        }

        boxs = new List<Masters_FittingBox>();

        int column = 0;
        ENUM_ClothesGroup group = (ENUM_ClothesGroup)page;

        // The store table is read in its own order: ResetByOrder rewinds it, then GetDataByOrder
        // is called once per entry up to the data size. Entries are kept only when their Type
        // equals the current masters store type.
        if (specialClothes == null)
        {
            // 查詢當前商店物件種類
            int storeType = SWDApplication.instance.mastersSystem.MastersTmp.StoreType;

            // 生成該類型的販賣商店服飾列表物件
            specialClothes = new List<S_Store_Tmp>();
            GameDataDB.StoreDB.ResetByOrder();
            int storeMax = GameDataDB.StoreDB.GetDataSize();
            for (int i = 0; i < storeMax; i++)
            {
                S_Store_Tmp storeTmp = GameDataDB.StoreDB.GetDataByOrder();
                if ((int)storeTmp.Type != storeType)
                {
                    continue;
                }
                specialClothes.Add(storeTmp);
            }
        }

        if (specialClothes == null)
        {
            SWDApplication.UniWarningDebug("特殊服飾列表空值！");
            return;
        }

        if (specialClothes.Count == 0)
        {
            SWDApplication.UniWarningDebug("沒有販賣特殊服飾！");
            return;
        }

        // Entries with no clothes template are logged and skipped, and entries outside the page's
        // group are skipped without logging.
        for (int i = 0; i < specialClothes.Count; i++)
        {
            S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(specialClothes[i].BuyClothes);
            if (clothesTmp == null)
            {
                SWDApplication.UniWarningDebug("樣版空值!");
                continue;
            }
            if (clothesTmp.ClothesPositionToGroup() != group)
            {
                continue;
            }
            GameObject clothesBoxGO = Instantiate(sellPrefab) as GameObject;
            clothesBoxGO.transform.parent = sellPrefab.transform.parent;

            // 設定物件位置
            clothesBoxGO.transform.localScale = Vector3.one;
            int x = column % COLUMN_COUNT;
            int y = column / COLUMN_COUNT;

            Vector3 p0 = new Vector3(-155f, 80f, 0f);
            clothesBoxGO.transform.localPosition = p0 + new Vector3(158f * y, -164f * x, 0f);

            clothesBoxGO.SetActive(true);

            Masters_FittingBox clothesBox = clothesBoxGO.GetComponent<Masters_FittingBox>();
            if (clothesBox == null)
            {
                return;
            }

            UIAtlas atlas = ResourceManager.Instance.GetUI(clothesTmp.IconAtlas);
            string spriteName = string.Empty;
            BetterList<string> names = null;
            if (atlas != null)
            {
                names = atlas.GetListOfSprites();
            }
            if (clothesTmp != null && names != null)
            {
                for (int n = 0; n < names.size; n++)
                {
                    if (names[n].Contains(clothesTmp.IconPath))
                    {
                        spriteName = names[n];
                        break;
                    }
                }
            }

            bool isWeared = false;
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData != null)
            {
                for (int n = 0; n < SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData.Count; n++)
                {
                    if (clothesTmp.GUID == SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[n])
                    {
                        isWeared = true;
                        break;
                    }
                }
            }

            clothesBox.onClickBox = OnClickBox;
            clothesBox.SetItem(atlas, spriteName);
            clothesBox.SetLevel(clothesTmp.ClothesLv);
            clothesBox.ButtonSwitch(false);
            clothesBox.SetTickSwitch(false);
            // A diamond price takes precedence over a money price. If both are 0, neither SetPrice
            // nor SetSpendICON is called, and the box keeps whatever the prefab shows.
            if (specialClothes[i].CostDiamond > 0)
            {
                clothesBox.SetPrice(specialClothes[i].CostDiamond);
                clothesBox.SetSpendICON("Title_Gem");
            }
            else if (specialClothes[i].CostMoney > 0)
            {
                clothesBox.SetPrice(specialClothes[i].CostMoney);
                clothesBox.SetSpendICON("Title_Money");
            }

            // OnClickBox uses storeGuid to select an item for purchase and guid to wear it.
            clothesBox.storeGuid = specialClothes[i].GUID;
            clothesBox.guid = clothesTmp.GUID;

            // 套用服飾數值說明
            if (isWeared && clothesTmp.ClothesPositionToGroup() == ENUM_ClothesGroup.ENUM_ClothesGroup_0)
            {
                // The info panel is filled here only for a worn item whose group is
                // ENUM_ClothesGroup_0. Worn items in other groups leave it blank.
                SetClothesValueAndName(clothesTmp);
            }

            column++;
            boxs.Add(clothesBox);
        }
    }

    /// <summary>
    /// 創建扮鬼拍即合Boxs
    /// </summary>
    private void CreateParticalBoxs()
    {
        // The particle list ignores the page: it shows every store entry with sub type 21 and
        // always uses the fixed atlas from GetUIAtlasPartical.
        ClearBoxs();
        if (sellPrefab == null)
        {
            SWDApplication.UniWarningDebug("沒有服飾預製物!");
            return;
        }

        boxs = new List<Masters_FittingBox>();

        int column = 0;
        UIAtlas atlas = GetUIAtlasPartical();

        if (particalClothes == null)
        {
            // 查詢當前商店物件種類
            int storeType = SWDApplication.instance.mastersSystem.MastersTmp.StoreType;

            // 生成該類型的販賣商店服飾列表物件
            particalClothes = new List<S_Store_Tmp>();
            GameDataDB.StoreDB.ResetByOrder();
            int storeMax = GameDataDB.StoreDB.GetDataSize();
            for (int i = 0; i < storeMax; i++)
            {
                S_Store_Tmp storeTmp = GameDataDB.StoreDB.GetDataByOrder();
                if (storeTmp.SubType != ENUM_StoreSubType.ENUM_StoreSubType_21)
                {
                    continue;
                }
                particalClothes.Add(storeTmp);
            }
        }

        if (particalClothes == null)
        {
            SWDApplication.UniWarningDebug("特效服飾列表空值！");
            return;
        }

        if (particalClothes.Count == 0)
        {
            SWDApplication.UniWarningDebug("沒有販賣特效服飾！");
            return;
        }

        // No group filter applies here, so every entry with a clothes template gets a box.
        for (int i = 0; i < particalClothes.Count; i++)
        {
            S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(particalClothes[i].BuyClothes);
            if (clothesTmp == null)
            {
                SWDApplication.UniWarningDebug("ERROR:樣版空值! " + particalClothes[i].BuyClothes);
                continue;
            }
            GameObject clothesBoxGO = Instantiate(sellPrefab) as GameObject;
            clothesBoxGO.transform.parent = sellPrefab.transform.parent;

            // 設定物件位置
            clothesBoxGO.transform.localScale = Vector3.one;
            int x = column % COLUMN_COUNT;
            int y = column / COLUMN_COUNT;

            Vector3 p0 = new Vector3(-155f, 80f, 0f);
            clothesBoxGO.transform.localPosition = p0 + new Vector3(158f * y, -164f * x, 0f);

            clothesBoxGO.SetActive(true);

            Masters_FittingBox clothesBox = clothesBoxGO.GetComponent<Masters_FittingBox>();
            if (clothesBox == null)
            {
                return;
            }

            string spriteName = string.Empty;
            BetterList<string> names = null;
            if (atlas != null)
            {
                names = atlas.GetListOfSprites();
            }
            if (clothesTmp != null && names != null)
            {
                for (int n = 0; n < names.size; n++)
                {
                    if (names[n].Contains(clothesTmp.IconPath))
                    {
                        spriteName = names[n];
                        break;
                    }
                }
            }

            bool isWeared = false;
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData != null)
            {
                for (int n = 0; n < SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData.Count; n++)
                {
                    if (clothesTmp.GUID == SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[n])
                    {
                        isWeared = true;
                        break;
                    }
                }
            }

            clothesBox.onClickBox = OnClickBox;
            clothesBox.SetItem(atlas, spriteName);
            clothesBox.SetLevel(clothesTmp.ClothesLv);
            clothesBox.ButtonSwitch(false);
            clothesBox.SetTickSwitch(false);
            // Ownership is checked before price, so an owned particle item shows no price even if
            // the store lists one.
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(clothesTmp.GUID))
            {
                // 已持有的粒子服飾不顯示價格
                clothesBox.SetPrice(-1);
                clothesBox.SetSpendICON(string.Empty);
            }
            else if (particalClothes[i].CostDiamond > 0)
            {
                clothesBox.SetPrice(particalClothes[i].CostDiamond);
                clothesBox.SetSpendICON("Title_Gem");
            }
            else if (particalClothes[i].CostMoney > 0)
            {
                clothesBox.SetPrice(particalClothes[i].CostMoney);
                clothesBox.SetSpendICON("Title_Money");
            }

            clothesBox.storeGuid = particalClothes[i].GUID;
            clothesBox.guid = clothesTmp.GUID;

            // Unlike the special list, a worn particle item is shown as ticked and also fills the
            // info panel.
            if (isWeared)
            {
                SetClothesValueAndName(clothesTmp);
                clothesBox.SetTickSwitch(true);
            }

            column++;
            boxs.Add(clothesBox);
        }
    }
    #endregion

    /// <summary>
    /// 取得服飾部位的品質數值
    /// </summary>
    private int GetPower(S_Clothes_Tmp clothesTmp)
    {
        // The result is 0 when there is no template, when the wear position falls outside 0 to 18,
        // or when no upgrade row exists.
        if (clothesTmp == null)
        {
            return 0;
        }
        if ((int)clothesTmp.WearPosition < 0 || (int)clothesTmp.WearPosition > 18)
        {
            return 0;
        }
        // The upgrade row is looked up with the wear position as its key, and the quality value of
        // type 0 is returned.
        S_Upgrade_Tmp upgrade = GameDataDB.UpgradeDB.GetData((int)clothesTmp.WearPosition);
        if (upgrade == null)
        {
            return 0;
        }
        return upgrade.GetQualityValue(ENUM_QualityType.ENUM_QualityType_0);
    }

    /// <summary>
    /// 重置已穿戴打勾的Boxs
    /// </summary>
    private void ResetTickGO(bool clear = false)
    {
        // Passing true only clears every tick. OnClickBox does this first so that the later
        // recompute, or the lack of one, decides which boxes end up ticked.
        if (clear)
        {
            for (int i = 0; i < boxs.Count; i++)
            {
                boxs[i].SetTickSwitch(false);
            }
        }
        else
        {
            for (int i = 0; i < boxs.Count; i++)
            {
                S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(boxs[i].guid);
                int pos = clothesTmp.GetPosition();
                // For slots above Capes, only the wear slot is compared with the box. For Capes
                // and below, a match in the same index of the salon data also ticks the box.
                if (pos > (int)ENUM_ClothesType.ENUM_ClothesType_Capes)
                {
                    // A box is ticked only when the slot for its own position holds exactly its
                    // clothes GUID.
                    if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[pos] == boxs[i].guid)
                    {
                        boxs[i].SetTickSwitch(true);
                    }
                    else
                    {
                        boxs[i].SetTickSwitch(false);
                    }
                }
                else
                {
                    if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[pos] == boxs[i].guid || SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[pos] == boxs[i].guid)
                    {
                        boxs[i].SetTickSwitch(true);
                    }
                    else
                    {
                        boxs[i].SetTickSwitch(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 清除Boxs
    /// </summary>
    private void ClearBoxs()
    {
        if (boxs == null)
        {
            return;
        }
        for (int i = 0; i < boxs.Count; i++)
        {
            if (boxs[i] != null)
            {
                // Each box's whole game object is destroyed, not just the component. Null entries
                // are skipped.
                Destroy(boxs[i].gameObject);
            }
        }
        // Setting the list to null marks that no list is built until a Create method runs again.
        boxs = null;
    }

    /// <summary>
    /// 取得服飾UIAtlas
    /// </summary>
    private UIAtlas GetUIAtlasPartical()
    {
        // All particle boxes take their sprites from this single atlas, whatever the icon atlas in
        // their clothes template says.
        return ResourceManager.Instance.GetUI("8_Head");
    }

    /// <summary>
    /// 點擊服飾box
    /// </summary>
    private void OnClickBox(Masters_FittingBox clothesBox)
    {
        if (clothesBox == null)
        {
            return;
        }
        // Ticks are cleared before anything else. A click that returns early, such as opening the
        // ask box, leaves every box unticked.
        ResetTickGO(true);
        // 按下階段
        switch (currMode)
        {
            // Wardrobe clicks skip the store selection and go straight to wearing or taking off.
            case EMode.Wardrobe:
                break;
            case EMode.Special:
                // 加入特殊GUID
                if (m_SpecialGUIDs == null)
                {
                    m_SpecialGUIDs = new List<int>();
                }
                // Every special click is recorded before the ownership check, so
                // CheckReturnClothes can later undo try-ons of items the player does not own.
                m_SpecialGUIDs.Add(clothesBox.guid);

                // The first click on a sell box selects it, shows only its buy button and goes on
                // to try it on. A second click on the already selected box opens the ask box with
                // system sentence 7028 and does not wear anything.
                if (currStoreTmpGuid != clothesBox.storeGuid)
                {
                    currStoreTmpGuid = clothesBox.storeGuid;
                    ResetBuyButtonState(currStoreTmpGuid);
                }
                else
                {
                    SetAskText(SentenceManager.GetSystemSentence(7028));
                    AskBoxSwitch(true);
                    return;
                }
                break;

            // Ownership decides what a repeated click on a particle box does: for an owned item it
            // re-ticks from the wear slots, and for an item not owned it asks to buy with sentence
            // 7035.
            case EMode.Partical:
                // 加入粒子GUID
                m_ParticalGUID = clothesBox.guid;

                // 所幸檢查到Client有粒子服飾則給現在已選中服飾, 否者做其他檢查與動作
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(m_ParticalGUID))
                {
                    // A first click on an owned particle item records it and hides every buy
                    // button, since an owned item has nothing to buy.
                    if (currStoreTmpGuid != clothesBox.storeGuid)
                    {
                        currStoreTmpGuid = clothesBox.storeGuid;
                        ResetBuyButtonState(-1);
                    }
                    else
                    {
                        // 按下持有服裝時需要結算是否按下其他服裝, 其他服裝復原UICheckbox
                        ResetTickGO(false);
                        // A repeated click on an owned particle item only restores the ticks and
                        // returns, so the item is neither worn again nor taken off.
                        return;
                    }
                }
                else
                {// 未持有服裝
                    // An unowned particle item follows the same select-then-ask pattern as the
                    // special store.
                    if (currStoreTmpGuid != clothesBox.storeGuid)
                    {
                        currStoreTmpGuid = clothesBox.storeGuid;
                        ResetBuyButtonState(currStoreTmpGuid);
                    }
                    else
                    {
                        SetAskText(SentenceManager.GetSystemSentence(7035));
                        AskBoxSwitch(true);
                        return;
                    }
                }
                break;
        }

        // Wearing is always done by clothes GUID, and the template decides which wear slot the
        // item goes in.
        int guid = clothesBox.guid;
        S_Clothes_Tmp clothes = GameDataDB.ClothesDB.GetData(guid);
        if (clothes == null)
        {
            SWDApplication.UniWarningDebug("ERROR:找不到服飾樣版! : " + guid);
            return;
        }

        // The info panel is updated even when the click ends in taking off the item or in a
        // level-limit message.
        SetClothesValueAndName(clothes);

        // 當下物件是穿戴中的物件而且也不是造型物件 (沒有 ? 脫下 : 穿戴)
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[clothes.GetPosition()] == clothes.GetGUID() && !clothes.IsSalon())
        {
            // 沒穿連身衣, 或點擊的不是連身衣涵蓋的部位 (是 ? 脫下當下物件 : 略過)
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_OnePiece] == 0 
                || (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_OnePiece] != 0 
                    && clothes.GetPosition() != (int)ENUM_ClothesType.ENUM_ClothesType_Body 
                    && clothes.GetPosition() != (int)ENUM_ClothesType.ENUM_ClothesType_Pants 
                    && clothes.GetPosition() != (int)ENUM_ClothesType.ENUM_ClothesType_Shoes))
            {
                // Clicking an item already worn in its slot takes it off. The exception is a body,
                // pants or shoes item while a one-piece is worn, which falls through to the wear
                // path below.
                SWDApplication.instance.avatarSystem.RemoveAvatarPartTexture(guid);
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[clothes.GetPosition()] = 0;
                SWDApplication.UniDebug("Take off Clothes : " + guid);
                return;
            }
        }

        // 按下物件等級大於玩家等級時 (是 ? 信息訊息 : 略過)
        if (clothes.ClothesLv > SWDApplication.instance.roleSystem.GetRole_Level())
        {
            // Clothes above the role's level are refused with a message, and the wear slots stay
            // unchanged.
            SWDApplication.UniDebug(clothes.ClothesLv + ":" + SWDApplication.instance.roleSystem.GetRole_Level());
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.ClothesLevelLimit);
            return;
        }

        // 當下是否穿戴連身衣 (沒有 ? 穿戴服裝 : 脫下連身衣後 + 穿戴服裝)
        int onePieceWordGuid = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_OnePiece];
        // A one-piece slot value of 0 finds no template, which sends the click to the plain wear
        // branch.
        S_Clothes_Tmp onePiece = GameDataDB.ClothesDB.GetData(onePieceWordGuid);
        if (onePiece != null)
        {
            // 三個接合處直接拿掉連身衣
            if (clothes.GetPosition() == (int)ENUM_ClothesType.ENUM_ClothesType_Body || clothes.GetPosition() == (int)ENUM_ClothesType.ENUM_ClothesType_Pants || clothes.GetPosition() == (int)ENUM_ClothesType.ENUM_ClothesType_Shoes)
            {
                // When a one-piece is worn and the clicked item goes in one of the three covered
                // slots, the one-piece is removed and all four slots are zeroed. For example, with
                // one-piece X worn, clicking shoes S clears body, pants, shoes and one-piece, then
                // sets shoes to S.
                SWDApplication.instance.avatarSystem.RemoveAvatarPartTexture(onePieceWordGuid);
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_Body] = 0;
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_Pants] = 0;
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_Shoes] = 0;
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_OnePiece] = 0;
            }
            // If the clicked item is in another slot, it is added while the one-piece stays worn.
            SWDApplication.instance.avatarSystem.SetAvatarPartTexture(guid, true);
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[clothes.GetPosition()] = guid;
            SWDApplication.UniDebug("Wear ShopItem : " + guid);
        }
        else
        {
            // The texture is applied and the slot written first, and only then are the slots that
            // conflict with the new item cleared.
            SWDApplication.instance.avatarSystem.SetAvatarPartTexture(guid, true);
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[clothes.GetPosition()] = guid;
            // 穿連身衣直接給Body服飾欄位清空(此時穿連身衣則當前沒穿戴Body, 而上下兩欄位同時存在, 與Server的規定不同, 故動作)
            if (clothes.GetPosition() == (int)ENUM_ClothesType.ENUM_ClothesType_OnePiece)
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_Body] = 0;
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_Pants] = 0;
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_Shoes] = 0;
            }
            // 穿戴Pants給Shoes欄位清空(此時穿戴Shoes則當前沒穿戴Pants, 且上述已清空Body, 而上下兩欄位同時存在, 與Server的規定不同, 故動作)
            if (clothes.GetPosition() == (int)ENUM_ClothesType.ENUM_ClothesType_Pants)
            {
                // Pants and shoes are treated as mutually exclusive, so wearing one zeroes the
                // other without removing its texture here.
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_Shoes] = 0;
            }
            // 穿戴Shoes給Pants欄位清空(此時穿戴Pants則當前沒穿戴Shoes, 且上述已清空Body, 而上下兩欄位同時存在, 與Server的規定不同, 故動作)
            if (clothes.GetPosition() == (int)ENUM_ClothesType.ENUM_ClothesType_Shoes)
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_Pants] = 0;
            }
            SWDApplication.UniDebug("Wear ShopItem : " + guid);
        }

        // 切換模式
        switch (currMode)
        {
            // Wardrobe items are always owned, so ticks are always recomputed from the wear slots
            // after a change.
            case EMode.Wardrobe:
                ResetTickGO(false);
                break;

            // In store modes, unowned try-ons stay unticked from the clear at the start of the
            // click, and ticks are recomputed only when the clicked item is owned.
            default:
                // 按下持有服裝時, 其他服裝復原UICheckbox
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(clothesBox.guid))
                {
                    ResetTickGO(false);
                }
                break;
        }
    }

    /// <summary>
    /// 重設Buy按鈕狀態
    /// </summary>
    /// <param name="storeGuid">要顯示購買按鈕的商店物品GUID</param>
    private void ResetBuyButtonState(int storeGuid = -1)
    {
        // With no list built there is nothing to switch, so the call does nothing.
        if (boxs == null)
        {
            return;
        }
        for (int i = 0; i < boxs.Count; i++)
        {
            if (boxs[i] != null)
            {
                // Only boxes whose store GUID equals the argument show a buy button. The default
                // -1 hides them all as long as no box has store GUID -1.
                if (boxs[i].storeGuid == storeGuid)
                {
                    boxs[i].ButtonSwitch(true);
                }
                else
                {
                    boxs[i].ButtonSwitch(false);
                }
            }
        }
    }

    #region ButtonFocus

    /// <summary>
    /// 模式按鈕焦點
    /// </summary>
    private void ModeButtonFocus(EMode mode)
    {
        // Exactly the buttons whose mode matches are highlighted, and every other non-null button
        // is set off.
        if (modeButtons == null)
        {
            return;
        }
        for (int i = 0; i < modeButtons.Length; i++)
        {
            if (modeButtons[i] != null)
            {
                if (modeButtons[i].mode == mode)
                {
                    modeButtons[i].SetButtonStatus(true);
                }
                else
                {
                    modeButtons[i].SetButtonStatus(false);
                }
            }
        }
    }

    /// <summary>
    /// 類別按鈕焦點
    /// </summary>
    private void TypeButtonFocus(EPage page)
    {
        if (typeButtons == null)
        {
            return;
        }
        for (int i = 0; i < typeButtons.Length; i++)
        {
            if (typeButtons[i] != null)
            {
                if (typeButtons[i].page == page)
                {
                    typeButtons[i].SetButtonStatus(true);
                    // A scale coroutine starts for every page button on each focus change: the
                    // chosen one grows to 1.2 and the rest go back to 1.
                    SWDApplication.instance.StartCoroutine(ButtonScale(typeButtons[i].transform, new Vector3(1.2f, 1.2f, 1f)));
                }
                else
                {
                    typeButtons[i].SetButtonStatus(false);
                    SWDApplication.instance.StartCoroutine(ButtonScale(typeButtons[i].transform, Vector3.one));
                }
            }
        }
    }

    /// <summary>
    /// 按鈕縮放動畫
    /// </summary>
    private IEnumerator ButtonScale(Transform trans, Vector3 target)
    {
        // The animation starts from the scale at the moment of the call, so it moves smoothly from
        // whatever state an earlier animation left.
        Vector3 init = trans.localScale;
        float t = 0f;
        while (t < 1f)
        {
            // t grows by 3.3 per second, so the change takes about 0.3 s, roughly 18 frames at 60
            // fps. Vector3.Lerp clamps t, so the last frame lands exactly on the target.
            t += Time.deltaTime * 3.3f;
            trans.localScale = Vector3.Lerp(init, target, t);
            // Yielding 0 waits one frame between steps.
            yield return 0;
        }
    }

    #endregion

    #region ButtonClick

    /// <summary>
    /// 按下加入公會
    /// </summary>
    public void OnClickJoinConfirm()
    {
        // A timed-out masters period stops the request before any outfit check.
        if (SWDApplication.instance.mastersSystem.CheckTimeOut())
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Masters_TimeOut);
            return;
        }

        // 需穿連身衣或上下兩件式服裝
        bool wearReady = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_OnePiece] != 0
            || (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_Body] != 0
                && SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_Pants] != 0)
            || (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_Body] != 0
                && SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)ENUM_ClothesType.ENUM_ClothesType_Shoes] != 0);
        // The outfit is ready with a one-piece, or with a body item plus pants or shoes. For
        // example, body and shoes set with pants 0 passes, while body alone fails and shows system
        // sentence 1165.
        if (!wearReady)
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1165));
            return;
        }

        // 重置所有購買按鈕
        currStoreTmpGuid = 0;
        // The purchase selection and all buy buttons are cleared before the wear request is sent.
        ResetBuyButtonState(-1);

        // The flag defaults to false, so the reply goes on to registration in ReceiveWear.
        PostWear();
    }

    /// <summary>
    /// 發送開啟衣櫥包
    /// </summary>
    private void PostOpenWardrobe(EPage page)
    {
        // The page is cast to a group by value and handed straight to ReceiveOpenWardrobe.
        ENUM_ClothesGroup group = (ENUM_ClothesGroup)page;
        ReceiveOpenWardrobe(group);
    }

    public void ReceiveOpenWardrobe(ENUM_ClothesGroup group)
    {
        // Group 5 builds the particle store list. Every other group is cast back to a page and
        // builds the owned-clothes list.
        switch (group)
        {
            case ENUM_ClothesGroup.ENUM_ClothesGroup_5:
                CreateParticalBoxs();
                break;
            default:
                EPage page = (EPage)group;
                CreateWardrobeBoxs(page);
                break;
        }
    }

    /// <summary>
    /// 發送換裝包
    /// </summary>
    private void PostWear(bool isReturn = false)
    {
        // The flag is stored before sending so that ReceiveWear can tell a return from a join.
        m_IsReturn = isReturn;

        // 是否當前造型購置面版
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Outfit)
        {
            // When the clothes image is Outfit, each wear slot is copied into the outfit data at
            // the same index before the request, so the outfit record matches what was tried on.
            for (int i = 0; i < SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData.Count; i++)
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[i] = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i];
            }
        }

        // The request sends the role's current clothes image with the masters request type.
        JsonSlot_Clothes.Wear(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage, ENUM_RequestWearType.ENUM_RequestWearType_Masters, 0);
    }

    /// <summary>
    /// 收到換裝包
    /// </summary>
    public void ReceiveWear()
    {
        // 回頁面
        if (m_IsReturn)
        {
            // A reply to a return-time wear request stops here, since the page has already been
            // left.
            return;
        }

        // 發送加入公會
        int emGroupCardMasterDBFID = SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID();
        // The new state follows the current one: no registration becomes registration, and
        // registration or change becomes change. Any other current state leaves the default, no
        // registration.
        ENUM_MastersRegistrationState emState = ENUM_MastersRegistrationState.ENUM_MastersRegistrationState_NoRegistration;

        switch (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emMastersState)
        {
            case ENUM_MastersRegistrationState.ENUM_MastersRegistrationState_NoRegistration:
                emState = ENUM_MastersRegistrationState.ENUM_MastersRegistrationState_Registration;
                break;

            case ENUM_MastersRegistrationState.ENUM_MastersRegistrationState_Registration:
                emState = ENUM_MastersRegistrationState.ENUM_MastersRegistrationState_Change;
                break;

            case ENUM_MastersRegistrationState.ENUM_MastersRegistrationState_Change:
                emState = ENUM_MastersRegistrationState.ENUM_MastersRegistrationState_Change;
                break;
        }

        // The registration uses the weekly schedule DBFID from the masters system.
        PostJoinMasters(emGroupCardMasterDBFID, emState);
    }

    /// <summary>
    /// 發送加入公會
    /// </summary>
    private void PostJoinMasters(int mastersGuid, ENUM_MastersRegistrationState emState)
    {
        // ReceiveJoinMasters is the matching handler for the reply.
        JsonSlot_Masters.Registration(mastersGuid, emState);
    }

    /// <summary>
    /// 收到加入公會
    /// </summary>
    public void ReceiveJoinMasters()
    {
        //設定攝影機深度
        particalCamera.depth = particalCameraDepth;

        // The camera depth is restored before leaving, as OnClickReturn also does.
        SWDApplication.instance.mastersSystem.PrevPage();
    }

    #endregion

    /// <summary>
    /// 設定服飾數值資訊
    /// </summary>
    private void SetClothesValueAndName(S_Clothes_Tmp clothesTmp)
    {
        // A null template clears the name and all four value labels, which is how mode switches
        // and page entry blank the panel.
        if (clothesTmp == null)
        {
            ClearClothesValueAndName();
            return;
        }

        if (uiLabItemName != null)
        {
            uiLabItemName.text = clothesTmp.Name;
        }

        // Fewer than four value labels leaves them untouched, while the name is still set.
        if (uiLabValues != null && uiLabValues.Length >= 4)
        {
            // Each of the four ability slots maps one-to-one to a label, and a slot whose value is
            // 0 or less, or whose word is empty, shows an empty label.
            string ability1 = S_Ability.GetAbilityWord(clothesTmp.AbilityType1);
            string ability2 = S_Ability.GetAbilityWord(clothesTmp.AbilityType2);
            string ability3 = S_Ability.GetAbilityWord(clothesTmp.AbilityType3);
            string ability4 = S_Ability.GetAbilityWord(clothesTmp.AbilityType4);

			if ( clothesTmp.AbilityValue1 > 0 && !string.IsNullOrEmpty(ability1))
			{
				// The [ffffff] tags color the text white and [-] ends that color. A value of 12
				// shows as the ability word followed by " +12".
				uiLabValues[0].text = "[ffffff]" + ability1 + " [ffffff]+" + clothesTmp.AbilityValue1 + "[-]";
			}
			else
			{
				uiLabValues[0].text = string.Empty;
			}

			if ( clothesTmp.AbilityValue2 > 0 && !string.IsNullOrEmpty(ability2))
			{
				uiLabValues[1].text = "[ffffff]" + ability2 + " [ffffff]+" + clothesTmp.AbilityValue2 + "[-]";
			}
			else
			{
				uiLabValues[1].text = string.Empty;
			}

			if ( clothesTmp.AbilityValue3 > 0 && !string.IsNullOrEmpty(ability3))
			{
				uiLabValues[2].text = "[ffffff]" + ability3 + " [ffffff]+" + clothesTmp.AbilityValue3 + "[-]";
			}
			else
			{
				uiLabValues[2].text = string.Empty;
			}

			if ( clothesTmp.AbilityValue4 > 0 && !string.IsNullOrEmpty(ability4))
			{
				uiLabValues[3].text = "[ffffff]" + ability4 + " [ffffff]+" + clothesTmp.AbilityValue4 + "[-]";
			}
			else
			{
				uiLabValues[3].text = string.Empty;
			}
        }
    }

    /// <summary>
    /// 清空服飾數值資訊
    /// </summary>
    private void ClearClothesValueAndName()
    {
        if (uiLabItemName != null)
        {
            uiLabItemName.text = string.Empty;
        }

        // The same four-label minimum applies as in SetClothesValueAndName.
        if (uiLabValues != null && uiLabValues.Length >= 4)
        {
            uiLabValues[0].text = string.Empty;
            uiLabValues[1].text = string.Empty;
            uiLabValues[2].text = string.Empty;
            uiLabValues[3].text = string.Empty;
        }
    }

    /// <summary>
    /// 收到穿戴服裝失敗
    /// </summary>
    public void OnWearFailure()
    {
        // A failed wear request resets the role's wear data through the masters system.
        SWDApplication.instance.mastersSystem.ResetRoleWear(true);
    }

    /// <summary>
    /// 購買確認框切換
    /// </summary>
    private void AskBoxSwitch(bool sw)
    {
        // The ask box is opened by a repeated click on a selected sell box and closed by either of
        // its buttons.
        if (askBoxGO != null)
        {
            askBoxGO.SetActive(sw);
        }
    }

    /// <summary>
    /// 設定提示文字
    /// </summary>
    private void SetAskText(string text)
    {
        // The text comes from a system sentence chosen by OnClickBox, 7028 for special items and
        // 7035 for particle items.
        if (uiLabAskText != null)
        {
            uiLabAskText.text = text;
        }
    }

    /// <summary>
    /// 購買確認框 - OK
    /// </summary>
    public void OnClickBuy_OK()
    {
        AskBoxSwitch(false);

        // The purchase is for the store item currently selected in currStoreTmpGuid. OnBuySuccess
        // handles a successful reply.
        JsonSlot_Store.StoreBuy(currStoreTmpGuid);
    }

    /// <summary>
    /// 購買確認框 - Cancel
    /// </summary>
    public void OnClickBuy_Cancel()
    {
        // Cancelling keeps the current selection, so the next click on the same box opens the ask
        // box again.
        AskBoxSwitch(false);
    }

    /// <summary>
    /// 購買成功
    /// </summary>
    public void OnBuySuccess()
    {
        // 重置UI控制項
        for (int i = 0; i < boxs.Count; i++)
        {
            // Boxes for the bought store item lose their price and icon, marking the item as
            // owned.
            if (boxs[i].storeGuid == currStoreTmpGuid)
            {
                boxs[i].SetPrice(-1);
                boxs[i].SetSpendICON(string.Empty);
            }
        }
        // All buy buttons are hidden, and the ticks are recomputed from the wear slots, since the
        // bought item now counts as owned.
        ResetBuyButtonState(-1);
        ResetTickGO();
    }
}
