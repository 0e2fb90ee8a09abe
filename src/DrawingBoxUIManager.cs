/*
 * Drives the drawing-box screen. It fades its panel groups in and out, slides a stack of per-box
 * backgrounds, poses and dresses the shared avatar, counts down the box deadline and free-draw
 * cooldown, and carries a draw from button press through a cost check box to a server request and
 * a reveal panel. Transitions are chains of UIFade calls whose finish callbacks start the next
 * step, for example OpenUI → OnUIFadeInFinished, ChangeData → OnChangeing → OnUIFadeInFinished,
 * and OnClickSwitchBox → SetCheckBox → OnClickCheckBox_Yes → OnCheckFadeOut → PostDraw or
 * CraeteObtainAndPlay. The m_Operable flag is cleared before most fades and set again in their
 * callbacks, and each OnClick handler returns early while it is false. The current box is read
 * back from drawingBoxSystem and GameDataDB, and showNpc chooses between the R and furniture
 * layouts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class DrawingBoxUIManager : MonoBehaviour
{
    [SerializeField]
    private GameObject m_ChangeButtonGO_Next;//下一頁按鈕
    [SerializeField]
    private GameObject m_ChangeButtonGO_Prev;//上一頁按鈕

    [SerializeField]
    private UISprite m_UISprBGPrefab;//背景預製
    /// <summary>
    /// One background sprite per box entry, built by CreateAllBGs and indexed by
    /// drawingBoxSystem.currIndex. It is null until OpenUI runs, and the fade lists index it
    /// directly, so currIndex must be within its count.
    /// </summary>
    private List<UISprite> m_AllBGs;//背景實例

    [SerializeField]
    private DrawingBox_Append m_AppendAwards;//附加獎勵
    [SerializeField]
    private DrawingBox_Append f_AppendAwards;//附加獎勵

    [SerializeField]
    private UILabel m_UILabTitle;//標題

    [SerializeField]
    private UILabel m_UILabTitle_furniture;//標題

    [SerializeField]
    private DrawingBox_AwardsManager m_AwardsManager;//所有獎項介面

    [SerializeField]
    private GameObject m_Manager_R_GO;//最後這幾位要隱藏
    [SerializeField]
    private GameObject m_Manager_Furiture_GO;//最後這幾位要隱藏
    [SerializeField]
    private GameObject m_AwardsGO;//獎項集合要用差
    [SerializeField]
    private GameObject m_TitleGO_R;//標題也要用差
    [SerializeField]
    private GameObject m_TitleGO_Furniture;//標題也要用差

    /// <summary>
    /// Input gate read by every OnClick handler. It is cleared before a fade starts and set again
    /// by that fade's finish callback (OnUIFadeInFinished, OnCheckFadeIn, OnChangeToMain) or by the
    /// No and time-over paths, so taps during a transition are ignored.
    /// </summary>
    private bool m_Operable; //UI是否可操作

    /// <summary>
    /// Copied from the template's ShowNPC. A value of 1 selects the R manager, append awards and
    /// on-sale panel; any other value selects the furniture variants where they are assigned.
    /// </summary>
    private int showNpc;

    //UI調整
    [SerializeField]
    private GameObject TradeItem_R;
    [SerializeField]
    private GameObject TradeItem_Furniture;

    [SerializeField]
    private DrawingBox_OnSaleUI m_ROnSaleUI;

    [SerializeField]
    private DrawingBox_OnSaleUI m_FurnitureOnSaleUI;

    [SerializeField]
    private DrawingBox_Trade drawingBoxTrade_R;

    /// <summary>
    /// End of the box's last day at 23:59:59, parsed by SetTimeInfor and compared with server time
    /// by Update and CheckCurrTimeOut.
    /// </summary>
    private DateTime m_CurrDeadline;
    /// <summary>
    /// Seconds from the first day's 00:00:00 to m_CurrDeadline. Update divides the remaining
    /// seconds by it to fill the time bar.
    /// </summary>
    private int m_CurrTotalSecs;

    [SerializeField]
    private UISprite m_UISprTimeBar;
    [SerializeField]
    private UILabel m_UILsbTime_R;
    [SerializeField]
    private UILabel m_UILsbTime_Furniture;

    [SerializeField]
    private GameObject m_CooldownObj_R;
    [SerializeField]
    private GameObject m_CooldownObj_Furniture;
    private DateTime m_FreeCooldownDeadline;
    [SerializeField]
    private UILabel m_UILsbCooldownTime_R;
    [SerializeField]
    private UILabel m_UILsbCooldownTime_Furniture;
    [SerializeField]
    private UILabel m_UILabMustTimes;//必中次數
    /// <summary>
    /// The inspector value is overwritten with the current template's GUID by OpenUI, Start and
    /// Update, and OnChangeing reads it back to refresh showNpc.
    /// </summary>
    [SerializeField]
    private int drawingBoxGUID;
    [SerializeField]
    private DrawingBox_Lottery[] m_LotteryButton;

    [SerializeField]
    private ENUM_DrawingBoxFreeType drawingFreetype;//活動免費
    //星系須加入
    [SerializeField]
    private GameObject m_StarCamera;

    /// <summary>
    /// Avatar position and scale captured in Awake before the enter slide; the leaving slide in
    /// MoveAvatarPosition returns the avatar to them.
    /// </summary>
    private Vector3 initPosition;
    private Vector3 initScale;
    /// <summary>
    /// Main camera of the avatar part selector. Its depth is 2 while the main screen shows, and it
    /// is raised to 4 when the obtain panel takes over or after the leaving slide.
    /// </summary>
    private Camera avatarCamera;

    [SerializeField]
    private GameObject m_CheckBoxGO;
    /// <summary>
    /// Mode of the last pressed lottery button. SetCheckBox stores it, and the Yes check,
    /// OnCheckFadeOut, the bRunning flag sent by PostDraw and the obtain playback all read it.
    /// </summary>
    private ENUM_WheelMode m_ChooseMode;
    [SerializeField]
    private UISprite m_UISprCheckSpendICON;
    [SerializeField]
    private UILabel m_UILabCheckSpendCount;
    [SerializeField]
    private UILabel m_UILabCheckTipCount;

    [SerializeField]
    private DrawingBox_ObtainUI m_ObtainUIPrefab;
    private DrawingBox_ObtainUI m_ObtainUI;
    [SerializeField]
    private GameObject[] m_NewBGGOs;

    /// <summary>
    /// Index of the background on screen, -1 before the first fade-in finishes. It lags behind
    /// drawingBoxSystem.currIndex until OnUIFadeInFinished, which lets ChangeBGFromTo and
    /// OnChangeing still reach the outgoing background.
    /// </summary>
    private int m_CurrBGIndex = -1;

    /// <summary>
    /// Diamond price of the last posted draw, set by PostDraw for either mode whatever cost type
    /// was sent.
    /// </summary>
    public int currSpend
    {
        get;
        set;
    }

    /// <summary>
    /// Ten-draw results kept by PlayObtain until the new obtain panel has faded in. m_Alternates
    /// holds the matching flags as bools, true where the incoming value was 1.
    /// </summary>
    private int[] m_TenDrawGUIDs;
    private bool[] m_Alternates;

    /// <summary>
    /// Avatar pose on the main screen, reached by MoveAvatarPosition(true) and left by
    /// MoveAvatarPosition(false). The negative x of targetScale mirrors the avatar horizontally.
    /// </summary>
    private Vector3 targetPosition = new Vector3(-0.99f, -0.96f, 1f);
    private Vector3 targetScale = new Vector3(-1.08f, 1.08f, 1f);

    /// <summary>
    /// Position the avatar slides to while the obtain panel is up. Only x differs from
    /// targetPosition, 1.5 units further left.
    /// </summary>
    private Vector3 obtainPosition = new Vector3(-2.49f, -0.96f, 1f);

    /// <summary>
    /// Locks input and fades out every panel group, the new-background objects and the current
    /// background. OnUIFadeOutFinished then tells drawingBoxSystem the close has finished. Wear is
    /// restored and the avatar slides back while the fade runs.
    /// </summary>
    public void CloseUI()
    {
        m_Operable = false;

        List<GameObject> go = new List<GameObject>(m_NewBGGOs);
        go.Add(m_Manager_R_GO);

        if (m_Manager_Furiture_GO != null)
        {
            go.Add(m_Manager_Furiture_GO);
        }

        go.Add(m_AwardsGO);
        go.Add(m_TitleGO_R);
        go.Add(m_TitleGO_Furniture);
        go.Add(m_AllBGs[SWDApplication.instance.drawingBoxSystem.currIndex].gameObject);
        UIFade.FadeOutFadeIn(go.ToArray(), null, OnUIFadeOutFinished, null, 0f, true);

        ResetRoleWear();

        // Started on the application instance rather than on this component, so the slide keeps
        // running if this object is disabled or destroyed when the fade ends.
        SWDApplication.instance.StartCoroutine(MoveAvatarPosition(false));
    }

    /// <summary>
    /// Replaces the activity outfit with the player's own. It clears all worn parts, resets default
    /// wear, applies each saved wear id and then each salon id, and finally the saved hair color.
    /// wearPartical is passed to every part texture call.
    /// </summary>
    public void ResetRoleWear(bool wearPartical = false)
    {
        //穿戴
        SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();
        SWDApplication.instance.avatarSystem.ResetDefaultWearData(ENUM_ClothesImage.ENUM_CLothesImage_None);

        //服飾
        List<int> wearData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData;
        for (int i = 0; i < wearData.Count; i++)
        {
            SWDApplication.instance.avatarSystem.SetAvatarPartTexture(wearData[i], wearPartical);
        }


        //美髮
        List<int> salonData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;
        for (int i = 0; i < salonData.Count; i++)
        {
            SWDApplication.instance.avatarSystem.SetAvatarPartTexture(salonData[i], wearPartical);
        }

        SWDApplication.instance.avatarSystem.PartSelector.SetHairColor(
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor);
    }

    /// <summary>
    /// Parses a six-digit hex RGB string into an opaque color, two characters per channel. For
    /// example "FF8000" gives 255, 128 and 0, so the color is (1, 0.502, 0, 1). Null, empty or
    /// wrong-length input gives white, and a non-hex character makes Convert.ToInt32 throw a
    /// FormatException.
    /// </summary>
    Color ConvertColor(string colorStr)
    {
        if (string.IsNullOrEmpty(colorStr))
        {
            return Color.white;
        }
        if (colorStr.Length != 6)
        {
            SWDApplication.UniWarningDebug("轉換顏色失敗，字母數必須為6碼!");
            return Color.white;
        }

        int r = Convert.ToInt32(colorStr[0].ToString() + colorStr[1].ToString(), 16);
        int g = Convert.ToInt32(colorStr[2].ToString() + colorStr[3].ToString(), 16);
        int b = Convert.ToInt32(colorStr[4].ToString() + colorStr[5].ToString(), 16);

        return new Color((float)r / 255f, (float)g / 255f, (float)b / 255f, 1.0f);
    }

    //外部控制用
    //-------------------------------------------------------------//
    public void OpenUI(DrawingBoxSystem.EachData data)
    {
        //Set GUID
        //------------------//
        S_DrawingBox_Tmp currTmp = SWDApplication.instance.drawingBoxSystem.GetCurrTmp();
        // Opening sequence: refresh the box id and layout flag, build the background stack, skin
        // and set up the slide of the current background, fill every panel through SetAllUI, then
        // fade the chosen groups in. The panel flag comes from a GUID lookup of drawingBoxSystem's
        // current template, while the background atlas and color come from the template carried in
        // data.
        drawingBoxGUID = currTmp.GUID;
        S_DrawingBox_Tmp drawingBoxTmp = GameDataDB.DrawingBoxDB.GetData(drawingBoxGUID);
        showNpc = drawingBoxTmp.ShowNPC;
        //------------------//

        CreateAllBGs();
        CheckCurrBGAtlas(data.drawingBoxTmp.LotteryBGAtlas, ConvertColor(data.drawingBoxTmp.LotteryBGColor));
        ChangeBGFromTo();

        SetAllUI(data);

        // Group to fade in: with showNpc 1 the R manager is used; otherwise the furniture manager
        // is used when it is assigned, falling back to the R manager.
        List<GameObject> go = new List<GameObject>(m_NewBGGOs);
        if (m_Manager_R_GO != null)
        {
            if (showNpc == 1)
            {
                go.Add(m_Manager_R_GO);
            }
            else
            {
                if (m_Manager_Furiture_GO != null)
                {
                    go.Add(m_Manager_Furiture_GO);
                }
                else
                {
                    go.Add(m_Manager_R_GO);
                }
            }
        }
        else
        {
            go.Add(m_Manager_R_GO);
        }

        go.Add(m_AwardsGO);
        go.Add(m_TitleGO_R);
        go.Add(m_TitleGO_Furniture);
        go.Add(m_AllBGs[SWDApplication.instance.drawingBoxSystem.currIndex].gameObject);
        // m_Operable starts false and is not set here, so input stays locked until
        // OnUIFadeInFinished.
        UIFade.FadeInFadeOut(go.ToArray(), null, OnUIFadeInFinished, null, true);

        CheckChangeButtonSwitch();

        //Avatar
        SWDApplication.instance.avatarSystem.SetAvatarActive(data.drawingBoxTmp.ShowNPC == 1);
    }

    /// <summary>
    /// Ends every fade-in of the main screen. It unlocks input and records the now-visible
    /// background so the next ChangeBGFromTo knows which one to slide out.
    /// </summary>
    void OnUIFadeInFinished(System.Object obj)
    {
        m_Operable = true;
        m_CurrBGIndex = SWDApplication.instance.drawingBoxSystem.currIndex;
    }

    void OnUIFadeOutFinished(System.Object obj)
    {
        SWDApplication.instance.drawingBoxSystem.UIFadeOutFinished();
    }

    /// <summary>
    /// Clones the background prefab once per box entry (totalDataCount) under the prefab's parent,
    /// each clone 640 units lower than the one before. For example, index 2 sits at the prefab's
    /// local position plus (0, -1280, 0). With no prefab assigned it only warns, and m_AllBGs keeps
    /// its previous value.
    /// </summary>
    void CreateAllBGs()
    {
        if (m_UISprBGPrefab == null)
        {
            SWDApplication.UniWarningDebug("Warning:創建所有背景失敗，未設置背景預製物參照!");
            return;
        }

        m_AllBGs = new List<UISprite>();

        int count = SWDApplication.instance.drawingBoxSystem.totalDataCount;
        for (int i = 0; i < count; ++i)
        {
            UISprite objSwitch = Instantiate(m_UISprBGPrefab) as UISprite;
            objSwitch.transform.parent = m_UISprBGPrefab.transform.parent;
            objSwitch.transform.localScale = Vector3.one;
            objSwitch.transform.localPosition = m_UISprBGPrefab.transform.localPosition + new Vector3(0f, -640 * i, 0f);
            m_AllBGs.Add(objSwitch);
        }
    }

    /// <summary>
    /// Skins the current background only when the atlas changes. It returns early for a missing
    /// list, an out-of-range currIndex or an atlas of the same name already assigned. On a load the
    /// sprite name is set to the atlas name, so each background atlas needs a sprite of that name,
    /// and the color is applied only together with a new atlas.
    /// </summary>
    void CheckCurrBGAtlas(string atlasName, Color bgColor)
    {
        if (m_AllBGs == null)
        {
            return;
        }
        int index = SWDApplication.instance.drawingBoxSystem.currIndex;
        if (index < 0 || index >= m_AllBGs.Count)
        {
            return;
        }

        if (m_AllBGs[index].atlas != null && m_AllBGs[index].atlas.name == atlasName)
        {
            return;
        }

        UIAtlas atlas = ResourceManager.Instance.GetUI(atlasName);
        if (atlas == null)
        {
            SWDApplication.UniWarningDebug("Warning:載入Atlas失敗，找不到此名稱的Atlas:" + atlasName);
            return;
        }

        m_AllBGs[index].atlas = atlas;
        m_AllBGs[index].spriteName = atlasName;
        m_AllBGs[index].color = bgColor;
    }

    /// <summary>
    /// Sets up the slide between backgrounds. Moving forward (currIndex above m_CurrBGIndex), the
    /// incoming one tweens from y -640 to 0 and the outgoing one from 0 to +640; moving backward
    /// reverses both signs. On the first open m_CurrBGIndex is -1, so the move counts as forward
    /// and no outgoing background matches. Each background it touches needs a TweenPosition
    /// component.
    /// </summary>
    void ChangeBGFromTo()
    {
        if (m_AllBGs == null)
        {
            return;
        }

        bool next = SWDApplication.instance.drawingBoxSystem.currIndex > m_CurrBGIndex;

        for (int i = 0; i < m_AllBGs.Count; ++i)
        {
            if (m_AllBGs[i] == null)
            {
                continue;
            }

            if (i == SWDApplication.instance.drawingBoxSystem.currIndex)
            {
                TweenPosition tp = m_AllBGs[i].GetComponent<TweenPosition>();
                if (next)
                {
                    tp.from = new Vector3(0f, -640f, 0f);
                }
                else
                {
                    tp.from = new Vector3(0f, 640f, 0f);
                }

                tp.to = new Vector3(0f, 0f, 0f);

                // ResetToBeginning snaps the tween to its from value, so the slide restarts with
                // the new endpoints.
                tp.ResetToBeginning();
            }

            // This is not an else. When currIndex equals m_CurrBGIndex, next is false and the same
            // tween is set twice, so this second setup, from 0 to -640, is what remains.
            if (i == m_CurrBGIndex)
            {
                TweenPosition tp = m_AllBGs[i].GetComponent<TweenPosition>();
                tp.from = new Vector3(0f, 0f, 0f);
                if (next)
                {
                    tp.to = new Vector3(0f, 640f, 0f);
                }
                else
                {
                    tp.to = new Vector3(0f, -640f, 0f);
                }

                tp.ResetToBeginning();
            }
        }
    }

    /// <summary>
    /// Fills every panel for one box: append awards and the on-sale panel for the layout chosen by
    /// showNpc, then the lottery reset, deadline, title, button bars, award list and must-win
    /// count. showNpc has to be refreshed before this call, which OpenUI and OnChangeing both do.
    /// </summary>
    void SetAllUI(DrawingBoxSystem.EachData data)
    {
        if (showNpc == 1)
        {
            if (m_AppendAwards != null)
            {
                m_AppendAwards.SetAwards(data.drawingBoxTmp.GiftItem, data.drawingBoxTmp.GiftItemCount);
            }
            OnSaleObjSeting(data.drawingBoxTmp, false);
        }
        else
        {
            if (f_AppendAwards != null)
            {
                f_AppendAwards.SetAwards(data.drawingBoxTmp.GiftItem, data.drawingBoxTmp.GiftItemCount);
            }
            OnSaleObjSeting(data.drawingBoxTmp, true);
        }


        SWDApplication.instance.drawingBoxSystem.ResetLottery();
        SetTimeInfor(data.drawingBoxTmp.Begin_Date, data.drawingBoxTmp.End_Date);
        SetTitle(data.drawingBoxTmp.Name);

        ResetBar(false);

        if (m_AwardsManager != null)
        {
            m_AwardsManager.SetAwards(data.drawingBoxTmp.GUID);
        }

        ResetMustTimes();
    }

    /// <summary>
    /// Shows the chosen layout's on-sale banner with the template's title and sentence when
    /// OnSaleType is above 0, and closes it otherwise. An unassigned panel is skipped.
    /// </summary>
    void OnSaleObjSeting(S_DrawingBox_Tmp iTmp, bool iIsFurniture)
    {
        if (iIsFurniture)
        {
            if (m_FurnitureOnSaleUI != null)
            {
                if (iTmp.OnSaleType > 0)
                {
                    m_FurnitureOnSaleUI.Initial(iTmp.OnSaleTitle, iTmp.OnSaleSentence);
                }
                else
                {
                    m_FurnitureOnSaleUI.CloseUI();
                }
            }
        }
        else
        {
            if (m_ROnSaleUI != null)
            {
                if (iTmp.OnSaleType > 0)
                {
                    m_ROnSaleUI.Initial(iTmp.OnSaleTitle, iTmp.OnSaleSentence);
                }
                else
                {
                    m_ROnSaleUI.CloseUI();
                }
            }
        }
    }


    /// <summary>
    /// Writes the same title to both layouts' labels and skips whichever label is unassigned.
    /// </summary>
    void SetTitle(string title)
    {
        if (m_UILabTitle != null)
        {
            m_UILabTitle.text = title;
        }

        if (m_UILabTitle_furniture != null)
        {
            m_UILabTitle_furniture.text = title;
        }
    }

    //内部控制用
    //-------------------------------------------------------------//
    public void ChangeData(DrawingBoxSystem.EachData data, bool isNext)
    {
        // Switching boxes: the new background is skinned and its slide set up first, then input
        // locks and every group fades out. data travels through the fade as its state object and
        // reaches OnChangeing, which fills the panels while they are hidden.
        CheckCurrBGAtlas(data.drawingBoxTmp.LotteryBGAtlas, ConvertColor(data.drawingBoxTmp.LotteryBGColor));
        ChangeBGFromTo();

        m_Operable = false;
        List<GameObject> go = new List<GameObject>(m_NewBGGOs);
        go.Add(m_Manager_R_GO);
        if (m_Manager_Furiture_GO != null)
        {
            go.Add(m_Manager_Furiture_GO);
        }

        go.Add(m_AwardsGO);
        go.Add(m_TitleGO_R);
        go.Add(m_TitleGO_Furniture);
        go.Add(m_AllBGs[SWDApplication.instance.drawingBoxSystem.currIndex].gameObject);
        UIFade.FadeOutFadeIn(go.ToArray(), null, OnChangeing, data, 0f, true);

        CheckChangeButtonSwitch();

        // A box without the NPC hides the avatar at once. A box with it is shown again only in
        // OnChangeing, after the panels have changed.
        if (data.drawingBoxTmp.ShowNPC == 0)
        {
            SWDApplication.instance.avatarSystem.SetAvatarActive(false);
        }
    }

    /// <summary>
    /// Fade-out callback of ChangeData. It refreshes showNpc from drawingBoxGUID and refills the
    /// panels. It then fades back in the layout's groups together with both the new background and
    /// the outgoing one, which is still indexed by m_CurrBGIndex because OnUIFadeInFinished has not
    /// run yet.
    /// </summary>
    void OnChangeing(System.Object obj)
    {
        S_DrawingBox_Tmp drawingBoxTmp = GameDataDB.DrawingBoxDB.GetData(drawingBoxGUID);
        showNpc = drawingBoxTmp.ShowNPC;

        DrawingBoxSystem.EachData data = obj as DrawingBoxSystem.EachData;
        SetAllUI(data);

        List<GameObject> go = new List<GameObject>(m_NewBGGOs);

        // With a furniture manager assigned, showNpc 1 fades the R manager and awards. Any other
        // value fades the furniture manager, plus the awards only when function switch 46 is 0.
        // Without a furniture manager the R layout is used.
        if (m_Manager_Furiture_GO != null)
        {
            if (showNpc == 1)
            {
                go.Add(m_Manager_R_GO);
                go.Add(m_AwardsGO);
            }
            else
            {
                if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_46) == 0)
                {
                    go.Add(m_AwardsGO);
                }                                
                go.Add(m_Manager_Furiture_GO);
            }
        }
        else
        {
            go.Add(m_Manager_R_GO);
            go.Add(m_AwardsGO);
        }

        go.Add(m_TitleGO_R);
        go.Add(m_TitleGO_Furniture);
        go.Add(m_AllBGs[SWDApplication.instance.drawingBoxSystem.currIndex].gameObject);
        go.Add(m_AllBGs[m_CurrBGIndex].gameObject);

        // Re-dresses the avatar for the new box before it is shown again.
        SetActivityClothes();

        if (data.drawingBoxTmp.ShowNPC == 1)
        {
            SWDApplication.instance.avatarSystem.SetAvatarActive(true);
        }


        UIFade.FadeInFadeOut(go.ToArray(), null, OnUIFadeInFinished, null, true);

        if (drawingBoxTrade_R != null)
        {
            drawingBoxTrade_R.ChangeTradeIcon();
        }
    }

    /// <summary>
    /// Toggles the award list. In the furniture layout (showNpc 0) the list is also moved to (0,
    /// 40, 0) on every toggle, whichever way it went.
    /// </summary>
    public void ShowAwardsItem()
    {
        if (m_AwardsGO != null)
        {
            if (m_AwardsGO.activeSelf)
            {
                m_AwardsGO.SetActive(false);
            }
            else
            {
                m_AwardsGO.SetActive(true);
            }

            if (showNpc == 0)
            {
                m_AwardsGO.transform.localPosition = new Vector3(0f, 40f, 0f);
            }
        }
    }

    /// <summary>
    /// Puts the star camera back at the origin with orthographic size 1 before drawingBoxSystem
    /// handles the return. m_StarCamera is the object Start found by the name StarCamera, which
    /// replaces any inspector value.
    /// </summary>
    public void OnClickReturn()
    {
        if (!m_Operable)
        {
            return;
        }

        //從星系進入活動
        Camera starCamera = m_StarCamera.GetComponent<Camera>();

        m_StarCamera.transform.position = new Vector3(0f, 0f, 0f);

        starCamera.orthographicSize = 1f;

        SWDApplication.instance.drawingBoxSystem.OnReturnSystem();
    }

    /// <summary>
    /// Shows the next and previous buttons only when drawingBoxSystem reports a box in that
    /// direction. It runs after each open and each change.
    /// </summary>
    void CheckChangeButtonSwitch()
    {
        ChangeButtonSwitch_Next(SWDApplication.instance.drawingBoxSystem.IsChangeNext());
        ChangeButtonSwitch_Prev(SWDApplication.instance.drawingBoxSystem.IsChangePrev());
    }

    void ChangeButtonSwitch_Next(bool sw)
    {
        if (m_ChangeButtonGO_Next != null)
        {
            m_ChangeButtonGO_Next.SetActive(sw);
        }
    }

    void ChangeButtonSwitch_Prev(bool sw)
    {
        if (m_ChangeButtonGO_Prev != null)
        {
            m_ChangeButtonGO_Prev.SetActive(sw);
        }
    }

    /// <summary>
    /// Gated by m_Operable so that no second change starts while a fade is running.
    /// </summary>
    public void OnClickNext()
    {
        if (!m_Operable)
        {
            return;
        }

        SWDApplication.instance.drawingBoxSystem.OnChangeNext();
    }

    public void OnClickPrev()
    {
        if (!m_Operable)
        {
            return;
        }

        SWDApplication.instance.drawingBoxSystem.OnChangePrev();
    }

    /// <summary>
    /// Turns the template's integer dates, laid out as year * 10000 + month * 100 + day, into
    /// m_CurrDeadline at 23:59:59 of the end day and a start at 00:00:00 of the begin day, then
    /// stores the span in seconds. For a begin and end two days apart the span is 2 days 23:59:59,
    /// so 2 * 86400 + 86399 = 259199. A value that does not parse leaves its out value at
    /// DateTime.MinValue.
    /// </summary>
    void SetTimeInfor(int Begin, int end)
    {
        int year = end / 10000;
        int month = (end % 10000) / 100;
        int day = (end % 10000) % 100;
        string date = year.ToString("0000") + month.ToString("00") + day.ToString("00") + "235959";
        DateTime.TryParseExact(date, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out m_CurrDeadline);

        year = Begin / 10000;
        month = (Begin % 10000) / 100;
        day = (Begin % 10000) % 100;
        date = year.ToString("0000") + month.ToString("00") + day.ToString("00") + "000000";
        DateTime time;
        DateTime.TryParseExact(date, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time);

        TimeSpan userTime = m_CurrDeadline - time;

        // Days, hours, minutes and seconds are summed into whole seconds. Both ends fall on whole
        // seconds, so this equals the span's TotalSeconds, and it fits an int for spans under
        // about 68 years.
        m_CurrTotalSecs = userTime.Days * 3600 * 24 + userTime.Hours * 3600 + userTime.Minutes * 60 + userTime.Seconds;
    }

    /// <summary>
    /// Per-frame countdown. The bar and text are zeroed when drawingBoxSystem or m_CurrDeadline
    /// says the box is over; otherwise the bar is filled with remaining over total seconds and the
    /// remaining time is written. The method then re-reads the current box and, when function
    /// switch 42 is 1 and the box's FreeType is not 0, shows or hides the free-draw cooldown.
    /// </summary>
    void Update()
    {
        if (SWDApplication.instance.drawingBoxSystem.CheckCurrTimeOut())
        {
            SetTimeBar(0f);
            SetTimeText(0, 0, 0, 0);
            return;
        }

        DateTime serverTime = S_Tools.GetServerDateTime();

        if (m_CurrDeadline <= serverTime)
        {               
            SetTimeBar(0f);
            SetTimeText(0, 0, 0, 0);
            return;
        }

        TimeSpan userTime = m_CurrDeadline - serverTime;
        int curSeconds = userTime.Seconds + userTime.Minutes * 60 + userTime.Hours * 3600 + userTime.Days * 3600 * 24;

        // Worked example: with m_CurrTotalSecs 259199 and 129600 seconds left, prob is about 0.5.
        // SetTimeBar clamps anything outside 0 to 1.
        float prob = (float)curSeconds / (float)m_CurrTotalSecs;

        SetTimeBar(prob);
        SetTimeText(userTime.Days, userTime.Hours, userTime.Minutes, userTime.Seconds);

        // drawingBoxGUID and drawingFreetype are refreshed only while the box is still running,
        // because both time-out branches return before this point.
        S_DrawingBox_Tmp currTmp = SWDApplication.instance.drawingBoxSystem.GetCurrTmp();
        drawingBoxGUID = currTmp.GUID;
        S_DrawingBox_Tmp drawingBoxTmp = GameDataDB.DrawingBoxDB.GetData(drawingBoxGUID);
        drawingFreetype = drawingBoxTmp.FreeType;

        if (drawingBoxGUID != 0)
        {
            if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_42) == 1)
            {
                if (currTmp.FreeType != 0)
                {
                    // Remaining cooldown in seconds. Hours are not wrapped at 24, so 3725 shows as
                    // 01, 02 and 05, each separated by ':' and a tab, and 90000 shows 25 hours.
                    int cooldownSeconds = SWDApplication.instance.drawingBoxSystem.GetDrawingBoxFree(drawingBoxGUID);

                    if (cooldownSeconds > 0)
                    {
                        int seconds2 = cooldownSeconds % 60;
                        int minutes2 = (cooldownSeconds / 60) % 60;
                        int hours2 = (cooldownSeconds / 3600);
                        m_UILsbCooldownTime_R.text = hours2.ToString("00") + ":\t" + minutes2.ToString("00") + ":\t" + seconds2.ToString("00");
                        m_UILsbCooldownTime_Furniture.text = hours2.ToString("00") + ":\t" + minutes2.ToString("00") + ":\t" + seconds2.ToString("00");

                        if (m_CooldownObj_R != null)
                        {
                            m_CooldownObj_R.SetActive(true);
                            m_CooldownObj_Furniture.SetActive(true);
                        }
                    }
                    else
                    {
                        // At zero or below the cooldown panels are hidden and ResetLottery runs,
                        // on every frame that reaches this branch.
                        if (m_CooldownObj_R != null)
                        {
                            m_CooldownObj_R.SetActive(false);
                            m_CooldownObj_Furniture.SetActive(false);
                            SWDApplication.instance.drawingBoxSystem.ResetLottery();
                        }
                        else
                        {
                            SWDApplication.instance.drawingBoxSystem.ResetLottery();
                        }
                    }
                }
                else
                {
                    if (m_CooldownObj_R != null)
                    {
                        m_CooldownObj_R.SetActive(false);
                    }

                    if (m_CooldownObj_Furniture != null)
                    {
                        m_CooldownObj_Furniture.SetActive(false);
                    }
                }
            }
            else
            {
                if (m_CooldownObj_R != null)
                {
                    m_CooldownObj_R.SetActive(false);
                }

                if (m_CooldownObj_Furniture != null)
                {
                    m_CooldownObj_Furniture.SetActive(false);
                }
            }
        }
    }

    public void SetTimeBar(float prob)
    {
        prob = Mathf.Clamp(prob, 0f, 1f);

        if (m_UISprTimeBar != null)
        {
            m_UISprTimeBar.fillAmount = prob;
        }
    }

    /// <summary>
    /// Chooses the remaining-time text. With days left it shows the day count, system sentence
    /// 36315 and hh:mm:ss. With hours left, or with more than MinHour (5) minutes, it shows plain
    /// hh:mm:ss. With 5 minutes or less but some time left it shows sentence 7041, and with nothing
    /// left it shows sentence 7042. For example, 0 d 0 h 5 m 30 s gives sentence 7041, while 0 d 0
    /// h 6 m 0 s shows 00:06:00. Both layouts get the same text.
    /// </summary>
    public void SetTimeText(int day, int hour, int min, int sec)
    {
        if (m_UILsbTime_R == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置時間顯示介面實力參照!");
            return;
        }

        int MinHour = 5;

        string message = string.Empty;
        if (day > 0)
        {
            message = day.ToString() + SentenceManager.GetSystemSentence(36315) + " " + hour.ToString("00") + ":" + min.ToString("00") + ":" + sec.ToString("00");     
        }
        else if (hour > 0)
        {
            message = hour.ToString("00") + ":" + min.ToString("00") + ":" + sec.ToString("00");
        }
        else if (min > MinHour)
        {
            message = hour.ToString("00") + ":" + min.ToString("00") + ":" + sec.ToString("00");
        }
        else if (min > 0 || sec > 0)
        {
            message = SentenceManager.GetSystemSentence(7041);
        }
        else
        {
            message = SentenceManager.GetSystemSentence(7042);
        }
        if (m_UILsbTime_R != null)
        {
            m_UILsbTime_R.text = message;
        }
        if (m_UILsbTime_Furniture != null)
        {
            m_UILsbTime_Furniture.text = message;
        }

    }

    /// <summary>
    /// Compares server time with this component's own m_CurrDeadline. Update and the click handlers
    /// ask drawingBoxSystem.CheckCurrTimeOut instead.
    /// </summary>
    public bool CheckCurrTimeOut()
    {
        DateTime serverTime = S_Tools.GetServerDateTime();

        return (m_CurrDeadline <= serverTime);
    }

    /// <summary>
    /// Shows the trade items only when function switch 49 is 1; 0 and any other value hide them. It
    /// then points every lottery button's onClick at OnClickSwitchBox, caches the current box's
    /// layout flag and free type, and looks up StarCamera by name for OnClickReturn.
    /// </summary>
    void Start()
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_49) == 0)
        {
            if (TradeItem_R != null)
            {
                TradeItem_R.SetActive(false);
            }
            if (TradeItem_Furniture != null)
            {
                TradeItem_Furniture.SetActive(false);
            }
        }
        else if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_49) == 1)
        {
            if (TradeItem_R != null)
            {
                TradeItem_R.SetActive(true);
            }
            if (TradeItem_Furniture != null)
            {
                TradeItem_Furniture.SetActive(true);
            }
        }
        else
        {
            if (TradeItem_R != null)
            {
                TradeItem_R.SetActive(false);
            }
            if (TradeItem_Furniture != null)
            {
                TradeItem_Furniture.SetActive(false);
            }
        }

        if (m_LotteryButton != null)
        {
            for (int i = 0; i < m_LotteryButton.Length; ++i)
            {
                if (m_LotteryButton[i] != null)
                {
                    m_LotteryButton[i].onClick = OnClickSwitchBox;
                }
            }
        }


        //Avatar Init
        //--------------------------//
        S_DrawingBox_Tmp currTmp = SWDApplication.instance.drawingBoxSystem.GetCurrTmp();
        drawingBoxGUID = currTmp.GUID;
        int cooldownSeconds = SWDApplication.instance.drawingBoxSystem.GetDrawingBoxFree(drawingBoxGUID);//免費物開啟
        S_DrawingBox_Tmp drawingBoxTmp = GameDataDB.DrawingBoxDB.GetData(drawingBoxGUID);
        showNpc = drawingBoxTmp.ShowNPC;
        drawingFreetype = drawingBoxTmp.FreeType;

        //從星系進入活動
        m_StarCamera = GameObject.Find("StarCamera");

        //--------------------------//

    }

    /// <summary>
    /// Passes isOverflow to every assigned lottery button. A null array only logs an error.
    /// </summary>
    public void ResetBar(bool isOverflow)
    {
        if (m_LotteryButton == null)
        {
            SWDApplication.UniErrorDebug("ERROR:按鈕實例空值");
            return;
        }

        for (int i = 0; i < m_LotteryButton.Length; ++i)
        {
            if (m_LotteryButton[i] != null)
            {
                m_LotteryButton[i].ResetBar(isOverflow);
            }
        }
    }

    /// <summary>
    /// Only buttons in Once mode receive SetFreeTimes; ten-draw buttons are left alone.
    /// </summary>
    public void SetFreeTimes()
    {
        if (m_LotteryButton == null)
        {
            SWDApplication.UniErrorDebug("ERROR:按鈕實例空值");
            return;
        }

        for (int i = 0; i < m_LotteryButton.Length; ++i)
        {
            if (m_LotteryButton[i] == null)
            {
                continue;
            }

            if (m_LotteryButton[i].raffleMode == ENUM_WheelMode.Once)
            {
                m_LotteryButton[i].SetFreeTimes();
            }
        }
    }

    /// <summary>
    /// Entry point for a draw from a lottery button. It is ignored while input is locked, and a
    /// finished box opens the time-over confirm window instead. Otherwise input locks, and
    /// SetCheckBox either opens the cost check box, whose fade-in unlocks input, or goes straight
    /// to OnClickCheckBox_Yes for a free single draw.
    /// </summary>
    void OnClickSwitchBox(DrawingBox_Lottery lottery)
    {
        if (!m_Operable)
        {
            return;
        }

        if (lottery == null)
        {
            return;
        }

        if (SWDApplication.instance.drawingBoxSystem.CheckCurrTimeOut())
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.DrawingBox_TimeOver);
            return;
        }

        m_Operable = false;

        S_DrawingBox_Tmp currTmp = SWDApplication.instance.drawingBoxSystem.GetCurrTmp();
        int drawBoxGUID = currTmp.GUID;
        S_DrawingBox_Tmp drawingBoxTmp = GameDataDB.DrawingBoxDB.GetData(drawBoxGUID);
        ENUM_DrawingBoxFreeType freetype = drawingBoxTmp.FreeType;
        int cooldownSeconds = SWDApplication.instance.drawingBoxSystem.GetDrawingBoxFree(drawBoxGUID);

        SetCheckBox(lottery.raffleMode);
        // Runs after SetCheckBox returns, so on the free path it comes after the Yes handling has
        // started the check box fade-out.
        SWDApplication.instance.drawingBoxSystem.ResetLottery();
    }

    /// <summary>
    /// Sets the avatar camera depth to 2, captures the avatar's pose, dresses it in the box's
    /// activity clothes and starts the enter slide. The capture has to come before
    /// MoveAvatarPosition(true), which lerps from initPosition.
    /// </summary>
    void Awake()
    {
        avatarCamera = SWDApplication.instance.avatarSystem.PartSelector.avaterMainCamera;
        if (avatarCamera != null)
        {
            avatarCamera.depth = 2f;
        }

        initPosition = SWDApplication.instance.avatarSystem.GetAvatarPostion();
        initScale = SWDApplication.instance.avatarSystem.GetAvatarSize();

        SetActivityClothes();
        SWDApplication.instance.StartCoroutine(MoveAvatarPosition(true));
    }

    /// <summary>
    /// Slides the avatar between its captured pose and targetPosition. t grows by deltaTime * 2.88,
    /// so the move takes about 1 / 2.88 ≈ 0.35 s, and because Vector3.Lerp clamps t, the last frame
    /// lands exactly on the end pose. Scale starts from the x-negated end of the move: entering
    /// with initScale (1, 1, 1) it goes from (-1, 1, 1) to targetScale, and leaving it goes from
    /// (1.08, 1.08, 1) to initScale.
    /// </summary>
    IEnumerator MoveAvatarPosition(bool enter)
    {
        Vector3 realInitScale = Vector3.zero;

        if (!enter)
        {
            realInitScale = new Vector3(-targetScale.x, targetScale.y, targetScale.z);
        }
        else if (enter == true)
        {
            realInitScale = new Vector3(-initScale.x, initScale.y, initScale.z);
        }

        float t = 0f;

        while (t < 1f)
        {
            t += Time.deltaTime * 2.88f;

            if (!enter)
            {
                SWDApplication.instance.avatarSystem.SetAvatarPosition(Vector3.Lerp(targetPosition, initPosition, t));
                SWDApplication.instance.avatarSystem.SetAvatarScale(Vector3.Lerp(realInitScale, initScale, t));
            }
            else if (enter == true)
            {
                SWDApplication.instance.avatarSystem.SetAvatarPosition(Vector3.Lerp(initPosition, targetPosition, t));
                SWDApplication.instance.avatarSystem.SetAvatarScale(Vector3.Lerp(realInitScale, targetScale, t));
            }

            yield return null;
        }

        // Only after leaving is the camera raised to depth 4 and the avatar activated.
        if (!enter)
        {
            if (avatarCamera != null)
            {
                avatarCamera.depth = 4f;
            }
        }
        if (!enter)
            SWDApplication.instance.avatarSystem.SetAvatarActive(true);

    }

    /// <summary>
    /// Dresses the avatar in the current box's ten ClothesID fields. Wear positions 8, 9 and 14 are
    /// first reset to 0. Each id whose clothes entry exists and uses one of those positions is then
    /// written as that slot's temporary part, and a later id with the same position overwrites an
    /// earlier one. Textures are applied for all ten ids, whatever their position.
    /// </summary>
    private void SetActivityClothes()
    {
        S_DrawingBox_Tmp box = SWDApplication.instance.drawingBoxSystem.GetCurrTmp();
        if (box == null)
        {
            return;
        }

        SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();
        SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_8, 0);
        SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_9, 0);
        SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_14, 0);

        S_Clothes_Tmp clothTmp = GameDataDB.ClothesDB.GetData(box.ClothesID_1);
        if (clothTmp != null)
        {
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
        }

        clothTmp = GameDataDB.ClothesDB.GetData(box.ClothesID_2);
        if (clothTmp != null)
        {
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
        }

        clothTmp = GameDataDB.ClothesDB.GetData(box.ClothesID_3);
        if (clothTmp != null)
        {
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
        }

        clothTmp = GameDataDB.ClothesDB.GetData(box.ClothesID_4);
        if (clothTmp != null)
        {
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
        }

        clothTmp = GameDataDB.ClothesDB.GetData(box.ClothesID_5);
        if (clothTmp != null)
        {
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
        }

        clothTmp = GameDataDB.ClothesDB.GetData(box.ClothesID_6);
        if (clothTmp != null)
        {
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
        }

        clothTmp = GameDataDB.ClothesDB.GetData(box.ClothesID_7);
        if (clothTmp != null)
        {
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
        }

        clothTmp = GameDataDB.ClothesDB.GetData(box.ClothesID_8);
        if (clothTmp != null)
        {
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
        }

        clothTmp = GameDataDB.ClothesDB.GetData(box.ClothesID_9);
        if (clothTmp != null)
        {
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
        }

        clothTmp = GameDataDB.ClothesDB.GetData(box.ClothesID_10);
        if (clothTmp != null)
        {
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
            if (clothTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(clothTmp.WearPosition, clothTmp.GUID);
            }
        }

        // This texture pass runs after all temporary parts are set, so slots 8, 9 and 14 already
        // hold their final GUIDs.
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(box.ClothesID_1, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(box.ClothesID_2, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(box.ClothesID_3, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(box.ClothesID_4, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(box.ClothesID_5, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(box.ClothesID_6, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(box.ClothesID_7, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(box.ClothesID_8, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(box.ClothesID_9, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(box.ClothesID_10, false);
    }

    /// <summary>
    /// Counts the draws left until the guaranteed prize: the gap between the prize point and
    /// cumScore divided by the per-draw diamond cost, rounded up, floored at 0, plus one. For
    /// example, prizePoint 100, cumScore 30 and cost 20 give a gap of 70, and 70 / 20 = 3 with
    /// remainder 10, so 4, then 5. A gap of -10 gives 0 and then 1. A prize point of 0 or less
    /// clears the label.
    /// </summary>
    public void ResetMustTimes()
    {
        int prizePoint = SWDApplication.instance.drawingBoxSystem.GetCurrPrizePoint();

        if (prizePoint <= 0)
        {
            SetMustTimes(0);
            return;
        }

        int cost = SWDApplication.instance.drawingBoxSystem.GetCurrCostDiamond();
        int difference = prizePoint - SWDApplication.instance.drawingBoxSystem.cumScore;
        // Integer division truncates, so the remainder test adds one for a partial step. For a
        // negative gap the remainder is not above 0, so nothing is added.
        int remainTimes = (prizePoint - SWDApplication.instance.drawingBoxSystem.cumScore) / cost + ((difference % cost) > 0 ? 1 : 0);
        remainTimes = Mathf.Max(0, remainTimes);
        remainTimes++;

        SetMustTimes(remainTimes);
    }

    /// <summary>
    /// Exactly 1 shows sentence 26010 without a number, above 1 formats sentence 26005 with the
    /// count, and 0 or less empties the label.
    /// </summary>
    void SetMustTimes(int times)
    {
        if (m_UILabMustTimes == null)
        {
            return;
        }


        if (times == 1)
        {
            m_UILabMustTimes.text = string.Format(SentenceManager.GetSystemSentence(26010));
        }
        else if (times > 0)
        {
            m_UILabMustTimes.text = string.Format(SentenceManager.GetSystemSentence(26005), times);
        }
        else
        {
            m_UILabMustTimes.text = string.Empty;
        }

    }

    /// <summary>
    /// Prepares the cost check box for the chosen mode. A free single draw (CanDrawingBoxFree,
    /// cooldown at or below 0 and switch 42 equal to 1) skips the box, and input is unlocked so
    /// that OnClickCheckBox_Yes passes its gate. Otherwise item 19 (single) or item 20 (ten) is
    /// shown when a coupon cost is set and enough are held. Failing that, diamonds are shown at
    /// GetCurrCostDiamond for a single draw, or that times define 2101 for ten.
    /// </summary>
    void SetCheckBox(ENUM_WheelMode mode)
    {
        m_ChooseMode = mode;

        string icon = null;
        int have = 0;
        int coupon = SWDApplication.instance.drawingBoxSystem.GetCurrCostCoupon();
        int count = 0;
        string tip = null;

        bool free = false;

        S_DrawingBox_Tmp temp = SWDApplication.instance.drawingBoxSystem.GetCurrTmp();
        int drawBoxGUID = temp.GUID;
        S_DrawingBox_Tmp drawingBoxTmp = GameDataDB.DrawingBoxDB.GetData(drawBoxGUID);
        ENUM_DrawingBoxFreeType freetype = drawingBoxTmp.FreeType;

        switch (mode)
        {
            case ENUM_WheelMode.Once:
                have = SWDApplication.instance.roleSystem.GetItemCount(19);
                free = SWDApplication.instance.drawingBoxSystem.CanDrawingBoxFree(freetype);
                int cooldownSeconds = SWDApplication.instance.drawingBoxSystem.GetDrawingBoxFree(drawBoxGUID);
                if (free && cooldownSeconds <= 0 && GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_42) == 1)
                {
                    ENUM_ActivityDrawingBoxCostType cost = ENUM_ActivityDrawingBoxCostType.ENUM_ActivityDrawingBoxCostType_Free;
                    m_Operable = true;
                    OnClickCheckBox_Yes();
                    return;
                }
                else if (coupon > 0 && have >= coupon)
                {
                    icon = "Item_19";
                    count = coupon;
                    S_Item_Tmp data = GameDataDB.ItemDB.GetData(19);
                    if (data != null)
                    {
                        tip = string.Format(SentenceManager.GetSystemSentence(26008), data.Name, have);
                    }
                    else
                    {
                        tip = string.Empty;
                    }
                }
                else
                {
                    icon = "Title_Gem";
                    count = SWDApplication.instance.drawingBoxSystem.GetCurrCostDiamond();
                    tip = string.Format(SentenceManager.GetSystemSentence(26008), SentenceManager.GetSystemSentence(5), SWDApplication.instance.roleSystem.GetRole_Diamond());
                }
                break;
            case ENUM_WheelMode.TenTimes:
                have = SWDApplication.instance.roleSystem.GetItemCount(20);
                if (coupon > 0 && have >= coupon)
                {
                    icon = "Item_20";
                    count = coupon;
                    S_Item_Tmp data = GameDataDB.ItemDB.GetData(20);
                    if (data != null)
                    {
                        tip = string.Format(SentenceManager.GetSystemSentence(26008), data.Name, have);
                    }
                    else
                    {
                        tip = string.Empty;
                    }
                }
                else
                {
                    icon = "Title_Gem";
                    count = SWDApplication.instance.drawingBoxSystem.GetCurrCostDiamond() * SentenceManager.GetDefineValueInt(2101);
                    tip = string.Format(SentenceManager.GetSystemSentence(26008), SentenceManager.GetSystemSentence(5), SWDApplication.instance.roleSystem.GetRole_Diamond());
                }
                break;
            // Any other mode leaves icon and tip null and count 0 but still opens the box.
            default:
                break;
        }

        SetCheckSpendICON(icon);
        SetCheckSpendCount(count);
        SetCheckTipCount(tip);

        // OnCheckFadeIn unlocks input once the box is visible.
        UIFade.FadeInFadeOut(m_CheckBoxGO, null, OnCheckFadeIn, null, true);
    }

    void SetCheckSpendICON(string sprName)
    {
        if (m_UISprCheckSpendICON != null)
        {
            m_UISprCheckSpendICON.spriteName = sprName;
        }
    }

    void SetCheckSpendCount(int cost)
    {
        if (m_UILabCheckSpendCount != null)
        {
            m_UILabCheckSpendCount.text = "x " + cost;
        }
    }

    void SetCheckTipCount(string text)
    {
        if (m_UILabCheckTipCount != null)
        {
            m_UILabCheckTipCount.text = text;
        }
    }

    void OnCheckFadeIn(System.Object obj)
    {
        m_Operable = true;
    }

    /// <summary>
    /// Confirms the draw after rechecking the deadline and the price. Diamonds are checked only
    /// when the draw will not be paid with items, meaning the coupon cost is 0 or fewer items are
    /// held than it; for a single draw the draw must also be not free or still in cooldown. Too few
    /// diamonds opens the diamond store shortage window and returns with input still unlocked.
    /// Otherwise input locks and the box fades out with true as its state.
    /// </summary>
    public void OnClickCheckBox_Yes()
    {
        if (!m_Operable)
        {
            return;
        }

        if (SWDApplication.instance.drawingBoxSystem.CheckCurrTimeOut())
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.DrawingBox_TimeOver);
            return;
        }

        int have = 0;
        int coupon = SWDApplication.instance.drawingBoxSystem.GetCurrCostCoupon();

        S_DrawingBox_Tmp temp = SWDApplication.instance.drawingBoxSystem.GetCurrTmp();
        int drawBoxGUID = temp.GUID;
        bool free = false;
        S_DrawingBox_Tmp drawingBoxTmp = GameDataDB.DrawingBoxDB.GetData(drawBoxGUID);
        ENUM_DrawingBoxFreeType freetype = drawingBoxTmp.FreeType;
        free = SWDApplication.instance.drawingBoxSystem.CanDrawingBoxFree(freetype);
        int cooldownSeconds = SWDApplication.instance.drawingBoxSystem.GetDrawingBoxFree(drawBoxGUID);
        switch (m_ChooseMode)
        {
            case ENUM_WheelMode.Once:
                have = SWDApplication.instance.roleSystem.GetItemCount(19);
                if (!free || cooldownSeconds > 0)
                {
                    if (coupon == 0 || (coupon >= 0 && have < coupon))
                    {
                        if (SWDApplication.instance.roleSystem.GetRole_Diamond() <
                            SWDApplication.instance.drawingBoxSystem.GetCurrCostDiamond())
                        {
                            SWDApplication.instance.ShowShortageWindow(ShortageWindowType.DiamondStore, 0);
                            return;
                        }
                    }
                }
                break;
            case ENUM_WheelMode.TenTimes:
                have = SWDApplication.instance.roleSystem.GetItemCount(20);
                if (coupon == 0 || (coupon >= 0 && have < coupon))
                {
                    if (SWDApplication.instance.roleSystem.GetRole_Diamond() <
                        SWDApplication.instance.drawingBoxSystem.GetCurrCostDiamond() * SentenceManager.GetDefineValueInt(2101))
                    {
                        SWDApplication.instance.ShowShortageWindow(ShortageWindowType.DiamondStore, 0);
                        return;
                    }
                }
                break;
            default:
                break;
        }

        m_Operable = false;

        UIFade.FadeOutFadeIn(
        m_CheckBoxGO, null, OnCheckFadeOut, true, 0f, true);
    }

    /// <summary>
    /// Fades the box out with false as its state, which makes OnCheckFadeOut only unlock input.
    /// </summary>
    public void OnClickCheckBox_No()
    {
        if (!m_Operable)
        {
            return;
        }

        m_Operable = false;

        UIFade.FadeOutFadeIn(
        m_CheckBoxGO, null, OnCheckFadeOut, false, 0f, true);
    }

    /// <summary>
    /// Runs once the check box has faded out, with the bool passed by Yes or No. A single draw
    /// posts nothing here; it switches to the obtain panel through CraeteObtainAndPlay, and its
    /// request is built in OnUserChoosed. A ten draw pays with item 20 when a coupon cost is set
    /// and enough are held, otherwise with diamonds times define 2101, and posts with bRunning
    /// true. Any other mode posts the diamond type with cost 0.
    /// </summary>
    void OnCheckFadeOut(System.Object obj)
    {
        if (!((bool)obj))
        {
            m_Operable = true;
            return;
        }

        ENUM_ActivityDrawingBoxCostType emType = ENUM_ActivityDrawingBoxCostType.ENUM_ActivityDrawingBoxCostType_Diamond;
        int have = 0;
        int coupon = SWDApplication.instance.drawingBoxSystem.GetCurrCostCoupon();
        int cost = 0;

        switch (m_ChooseMode)
        {
            case ENUM_WheelMode.Once:
                CraeteObtainAndPlay();
                return;
            case ENUM_WheelMode.TenTimes:
                have = SWDApplication.instance.roleSystem.GetItemCount(20);
                if (coupon > 0 && have >= coupon)
                {
                    emType = ENUM_ActivityDrawingBoxCostType.ENUM_ActivityDrawingBoxCostType_Item;
                    cost = coupon;
                }
                else
                {
                    emType = ENUM_ActivityDrawingBoxCostType.ENUM_ActivityDrawingBoxCostType_Diamond;
                    cost = SWDApplication.instance.drawingBoxSystem.GetCurrCostDiamond() * SentenceManager.GetDefineValueInt(2101);
                }
                break;
            default:
                break;
        }

        PostDraw(emType, cost, m_ChooseMode == ENUM_WheelMode.TenTimes);
    }

    /// <summary>
    /// Records currSpend from the diamond price, times define 2101 when bRunning is true, whatever
    /// cost type is being sent. It then sends the box GUID, cost type, cost value and bRunning
    /// through JsonSlot_Activity.DrawingBoxGame. Nothing is sent when there is no current template.
    /// </summary>
    private void PostDraw(ENUM_ActivityDrawingBoxCostType emType, int iCostValue, bool bRunning)
    {
        if (bRunning == false)
        {
            currSpend = SWDApplication.instance.drawingBoxSystem.GetCurrCostDiamond();
        }
        else if (bRunning == true)
        {
            currSpend = SWDApplication.instance.drawingBoxSystem.GetCurrCostDiamond() * SentenceManager.GetDefineValueInt(2101);
        }
        S_DrawingBox_Tmp temp = SWDApplication.instance.drawingBoxSystem.GetCurrTmp();
        if (temp == null)
        {
            return;
        }

        JsonSlot_Activity.DrawingBoxGame(temp.GUID, emType, iCostValue, bRunning);

    }

    /// <summary>
    /// Posts a draw priced by the single-draw rules. Item 19's count is read whatever m_ChooseMode
    /// is, a free draw keeps the cost at 0, and bRunning is true only when m_ChooseMode is
    /// TenTimes.
    /// </summary>
    public void OnUserChoosed()
    {
        ENUM_ActivityDrawingBoxCostType emType = ENUM_ActivityDrawingBoxCostType.ENUM_ActivityDrawingBoxCostType_Diamond;
        int have = 0;
        int coupon = SWDApplication.instance.drawingBoxSystem.GetCurrCostCoupon();
        int cost = 0;

        have = SWDApplication.instance.roleSystem.GetItemCount(19);
        S_DrawingBox_Tmp temp = SWDApplication.instance.drawingBoxSystem.GetCurrTmp();
        int drawBoxGUID = temp.GUID;
        S_DrawingBox_Tmp drawingBoxTmp = GameDataDB.DrawingBoxDB.GetData(drawBoxGUID);
        ENUM_DrawingBoxFreeType freetype = drawingBoxTmp.FreeType;
        int cooldownSeconds = SWDApplication.instance.drawingBoxSystem.GetDrawingBoxFree(drawBoxGUID);
        // A single draw picks free first when the cooldown is zero, then coupons, then diamonds.
        // The free check here looks at FreeType and switch 42, the same as SetCheckBox.
        if (SWDApplication.instance.drawingBoxSystem.CanDrawingBoxFree(freetype) && cooldownSeconds <= 0 && GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_42) == 1)
        {
            emType = ENUM_ActivityDrawingBoxCostType.ENUM_ActivityDrawingBoxCostType_Free;
        }
        else if (coupon > 0 && have >= coupon)
        {
            emType = ENUM_ActivityDrawingBoxCostType.ENUM_ActivityDrawingBoxCostType_Item;
            cost = coupon;
        }
        else
        {
            emType = ENUM_ActivityDrawingBoxCostType.ENUM_ActivityDrawingBoxCostType_Diamond;
            cost = SWDApplication.instance.drawingBoxSystem.GetCurrCostDiamond();
        }

        PostDraw(emType, cost, m_ChooseMode == ENUM_WheelMode.TenTimes);
    }

    /// <summary>
    /// Destroys any previous obtain panel and makes a fresh clone under the prefab's parent. It
    /// then fades out the main groups while the backgrounds stay, and OnChangeToObtainUI brings the
    /// clone in. If no prefab is assigned, it stops after destroying the old panel.
    /// </summary>
    void CraeteObtainAndPlay()
    {
        if (m_ObtainUI != null)
        {
            Destroy(m_ObtainUI.gameObject);
        }

        if (m_ObtainUIPrefab == null)
        {
            return;
        }

        m_ObtainUI = Instantiate(m_ObtainUIPrefab) as DrawingBox_ObtainUI;
        m_ObtainUI.transform.parent = m_ObtainUIPrefab.transform.parent;
        m_ObtainUI.transform.localScale = Vector3.one;

        List<GameObject> go = new List<GameObject>(m_NewBGGOs);
        go.Add(m_Manager_R_GO);
        if (m_Manager_Furiture_GO != null)
        {
            go.Add(m_Manager_Furiture_GO);
        }
        go.Add(m_AwardsGO);
        go.Add(m_TitleGO_R);
        go.Add(m_TitleGO_Furniture);

        UIFade.FadeOutFadeIn(go.ToArray(), null, OnChangeToObtainUI, null, 0f, true);
    }

    /// <summary>
    /// Raises the avatar camera to depth 4 while the obtain panel shows, then fades the panel in;
    /// playback starts in OnObtainUIFadeInFinished.
    /// </summary>
    void OnChangeToObtainUI(System.Object obj)
    {
        if (avatarCamera != null)
        {
            avatarCamera.depth = 4f;
        }

        UIFade.FadeInFadeOut(m_ObtainUI.gameObject, null, OnObtainUIFadeInFinished, null, true);
    }

    /// <summary>
    /// Starts the reveal. A single draw calls play with only the append reward and append count,
    /// and its drawn result is handed over by PlayObtain's playContinue call. A ten draw plays the
    /// stored results.
    /// </summary>
    void OnObtainUIFadeInFinished(System.Object obj)
    {
        switch (m_ChooseMode)
        {
            case ENUM_WheelMode.Once:
                if (m_ObtainUI != null)
                {
                    m_ObtainUI.play(SWDApplication.instance.drawingBoxSystem.GetAppendGUID(), SWDApplication.instance.drawingBoxSystem.GetAppendCount());
                }
                break;
            case ENUM_WheelMode.TenTimes:
                if (m_ObtainUI != null)
                {
                    // m_TenDrawGUIDs and m_Alternates are filled by PlayObtain before this reveal UI is
                    // built, so the ten-draw reveal plays results already received. The append
                    // count is scaled by a fixed 10 rather than define 2101.
                    m_ObtainUI.play(m_TenDrawGUIDs, m_Alternates, SWDApplication.instance.drawingBoxSystem.GetAppendGUID(), SWDApplication.instance.drawingBoxSystem.GetAppendCount() * 10);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Receives draw results as parallel arrays. For Once it hands the first GUID, and whether its
    /// alternate value is 1, to the obtain panel already on screen, so each array needs at least
    /// one element and nothing happens without a panel. For TenTimes it copies the results, turning
    /// alternates of 1 into true, and only then builds the obtain panel, whose fade-in plays them.
    /// </summary>
    public void PlayObtain(int[] sDrawingBoxDataGUID, int[] sAlternates)
    {
        switch (m_ChooseMode)
        {
            case ENUM_WheelMode.Once:
                if (m_ObtainUI != null)
                {
                    m_ObtainUI.playContinue(sDrawingBoxDataGUID[0], sAlternates[0] == 1);
                }
                break;
            case ENUM_WheelMode.TenTimes:
                m_TenDrawGUIDs = sDrawingBoxDataGUID;
                m_Alternates = new bool[sAlternates.Length];
                for (int i = 0; i < m_Alternates.Length; i++)
                {
                    m_Alternates[i] = sAlternates[i] == 1;
                }
                CraeteObtainAndPlay();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Locks input and fades the obtain panel out; OnObtainUIFadeOutFinished rebuilds the main
    /// screen.
    /// </summary>
    public void CloseObtainUI()
    {
        m_Operable = false;

        UIFade.FadeOutFadeIn(m_ObtainUI.gameObject, null, OnObtainUIFadeOutFinished, null, 0f, true);
    }

    /// <summary>
    /// Picks the same layout group as OpenUI and drops the avatar camera back to depth 2. The
    /// avatar then slides from obtainPosition to targetPosition while the main groups fade in.
    /// OnChangeToMain unlocks input and destroys the panel.
    /// </summary>
    void OnObtainUIFadeOutFinished(System.Object obj)
    {
        List<GameObject> go = new List<GameObject>(m_NewBGGOs);

        if (m_Manager_R_GO != null)
        {
            if (showNpc == 1)
            {
                go.Add(m_Manager_R_GO);
            }
            else
            {
                if (m_Manager_Furiture_GO != null)
                {
                    go.Add(m_Manager_Furiture_GO);
                }
                else
                {
                    go.Add(m_Manager_R_GO);
                }
            }
        }
        else
        {
            go.Add(m_Manager_R_GO);
        }

        go.Add(m_AwardsGO);
        go.Add(m_TitleGO_R);
        go.Add(m_TitleGO_Furniture);

        if (avatarCamera != null)
        {
            avatarCamera.depth = 2f;
        }

        MoveAvatarPositionToObtainUI(false, 0);

        UIFade.FadeInFadeOut(go.ToArray(), null, OnChangeToMain, null, true);
    }

    void OnChangeToMain(System.Object obj)
    {
        m_Operable = true;

        if (m_ObtainUI != null)
        {
            Destroy(m_ObtainUI.gameObject);
        }
    }

    /// <summary>
    /// The int parameter is not read; it only gives this starter a signature distinct from the
    /// coroutine of the same name. The coroutine runs on the application instance.
    /// </summary>
    public void MoveAvatarPositionToObtainUI(bool enter, int a)
    {
        SWDApplication.instance.StartCoroutine(MoveAvatarPositionToObtainUI(enter));

    }

    /// <summary>
    /// After a 0.01 s wait, lerps only the position between targetPosition and obtainPosition and
    /// leaves the scale unchanged. The speed is 2.88 back to the main pose (about 0.35 s) and 1.5
    /// toward the obtain pose (about 0.67 s).
    /// </summary>
    IEnumerator MoveAvatarPositionToObtainUI(bool enter)
    {
        yield return new WaitForSeconds(0.01f);

        float time = 1f;

        if (!enter)
        {
            time = 2.88f;
        }
        else if (enter == true)
        {
            time = 1.5f;
        }


        float t = 0f;

        while (t < 1f)
        {
            t += Time.deltaTime * time;

            if (!enter)
            {
                SWDApplication.instance.avatarSystem.SetAvatarPosition(Vector3.Lerp(obtainPosition, targetPosition, t));
            }
            else if (enter == true)
            {
                SWDApplication.instance.avatarSystem.SetAvatarPosition(Vector3.Lerp(targetPosition, obtainPosition, t));
            }

            yield return null;
        }
    }

    /// <summary>
    /// Unlocks input and forwards the time-over to the obtain panel when one exists.
    /// </summary>
    public void OnTimeOver()
    {
        m_Operable = true;
        if (m_ObtainUI != null)
        {
            m_ObtainUI.OnTimeOver();
        }
    }
}
