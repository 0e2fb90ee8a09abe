/*
 * Runs the role-info screen. The main panel shows the portrait, name, ID, VIP level, server clock
 * and AP refill timers, and Update refreshes it every frame. From the main panel the player can
 * open a rename panel or a portrait grid. Each of these has its own confirm box, which raises the
 * mask sprite's depth while it is open. One flag, m_UIPlaying, is set before each fade and cleared
 * in the fade callbacks. Every click handler returns at once while it is set, so only one
 * transition runs at a time. Closing the main panel destroys this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleInforUIManager : MonoBehaviour 
{
    #region changeNameCheckBox
    [SerializeField]
    UISprite m_UISprMask;
    [SerializeField]
    GameObject m_CheckBoxGONaming;
    [SerializeField]
    GameObject m_CheckBoxGOHead;
    [SerializeField]
    UILabel m_CheckBoxContent;
    #endregion

    /// <summary>
    /// Shared input gate. True from the start of a fade until its callback runs, or until
    /// ResetHeadStats clears it.
    /// </summary>
    bool m_UIPlaying;

    #region MainUI
    [SerializeField]
    GameObject m_MainUIGO;
    [SerializeField]
    UISprite m_UISprHead;
    [SerializeField]
    UILabel m_UILabName;
    [SerializeField]
    UILabel m_UILabRoleID;
    [SerializeField]
    UILabel m_UILabVIPLaval;
    #endregion

    #region NameUI
    [SerializeField]
    GameObject m_NameUIGO;
    [SerializeField]
    UILabel m_UILabNamingTip;
    [SerializeField]
    UIInput m_UIInputNaming;


    [SerializeField]
    UILabel m_UILabCurrTime;
    [SerializeField]
    UILabel m_UILabAPTime;
    [SerializeField]
    UILabel m_UILabAllAPTime;
    #endregion

    #region HeadUI
    [SerializeField]
    GameObject m_HeadUIGO;
    [SerializeField]
    UILabel m_UILabDefineButton;
    [SerializeField]
    Collider m_CldDefineButton;
    [SerializeField]
    RoleInfor_HeadBox m_HeadPrefab;
    #endregion

    #region BasicSettings
    /// <summary>
    /// Portrait grid entries. Built the first time the portrait panel opens, then reused.
    /// </summary>
    List<RoleInfor_HeadBox> m_HeadBoxs;
    /// <summary>
    /// Portrait selected in the grid, which is not always the one in use. The define and confirm
    /// handlers act on this value.
    /// </summary>
    int m_ChooseHeadGUID;

    [SerializeField]
    UISprite m_UISpeCheckBoxHead;
    [SerializeField]
    UISprite m_UISpeCheckBoxSpendIcon;
    [SerializeField]
    UILabel m_UILabCheckBoxSpend;
    #endregion


    /// <summary>
    /// True while the name input shows its grey tip text rather than the player's own entry.
    /// OnClickNameDefine treats this state as an empty name.
    /// </summary>
    bool m_Init = true;


    public void OpenUI()
    {        
        m_UIPlaying = true;
        // The true passed here comes back as obj in OnMainUIFinished; CloseUI passes false
        // instead.
        UIFade.FadeInFadeOut(m_MainUIGO, null, OnMainUIFinished, true, true);
    }

    public void CloseUI()
    {      
        m_UIPlaying = true;
        UIFade.FadeOutFadeIn(m_MainUIGO, null, OnMainUIFinished, false, 0f, true);
    }

    void OnMainUIFinished(object obj)
    {
        m_UIPlaying = false;
        // False means the closing fade finished. The screen is then destroyed, the avatar is shown
        // again, and unused memory is released.
        if ((bool)obj == false)
        {
            Destroy(gameObject);            
            SWDApplication.instance.avatarSystem.SetAvatarActive(true);
            // This runs after Destroy(gameObject) has been called. Unity defers the destruction to
            // the end of the frame, so the rest of the method still runs.
            SWDApplication.ReleaseUnusedMemory();
        }
    }


    public void SetDefault()
    {
        if (m_UILabNamingTip != null)
            m_UILabNamingTip.text = string.Format(SentenceManager.GetSystemSentence(22104), SentenceManager.GetDefineValueInt(1514));
        m_Init = true;
        m_UIInputNaming.activeTextColor = Color.gray;
    }

    public void SetMainHead()
    {
        if (m_UISprHead == null)
        {
            return;
        }
        S_Portrait_Tmp protrait = GameDataDB.PortraitDB.GetData(SWDApplication.instance.roleSystem.GetPortrait());
        if (protrait != null)
        {
            UIAtlas atlas = ResourceManager.Instance.GetUI(protrait.IconAtlas);
            m_UISprHead.atlas = atlas;
            m_UISprHead.spriteName = protrait.IconSprite;
        }
    }

    public void SetRoleName(string name)
    {
        if (m_UILabName != null)
        {
            m_UILabName.text = name;
        }
    }

    public void SetRoleID(string id)
    {
        if (m_UILabRoleID != null)
        {
            m_UILabRoleID.text = id;
        }
    }

    public void SetVIPLevel()
    {
        string extra = SWDApplication.instance.roleSystem.GetVIPLevel().ToString();
        if (m_UILabVIPLaval != null)
            m_UILabVIPLaval.text = extra;
    }

    void OnNameUIFinished(object obj)
    {
        m_UIPlaying = false;    
        if ((bool)obj == false)
        {
            m_UISprMask.gameObject.SetActive(false);
        }
    }

    void OnHeadUIFinished(object obj)
    {
        m_UIPlaying = false;
        if ((bool)obj == false)
        {
            m_UISprMask.gameObject.SetActive(false);
        }
    }


    void OnCheckUIFinished(object obj)
    {
        m_UIPlaying = false;
        if ((bool)obj == false)
        {
            // The confirm box raised the mask's depth by 10 when it opened. Closing it lowers the
            // depth by the same amount, so the mask sits under the name or portrait panel again.
            m_UISprMask.depth -= 10;
        }
    }

    void OnCheckHeadUIFinished(object obj)
    {
        m_UIPlaying = false;
        if ((bool)obj == false)
        {
            m_UISprMask.depth -= 10;
        }
    }

    void SetcheckContent(string text)
    {
        if (m_CheckBoxContent != null)
        {
            m_CheckBoxContent.text = text;
        }
    }


    void Update()
    {
        System.DateTime currTime = S_Tools.GetServerDateTime();
        // The clock uses server time, not device time, and is formatted as two-digit hours,
        // minutes and seconds.
        string strCurrTime = string.Format(SentenceManager.GetSystemSentence(22107), currTime.Hour.ToString("00"), currTime.Minute.ToString("00"), currTime.Second.ToString("00"));
        SetCurrTime(strCurrTime);
        
        int chargeSpace = SWDApplication.instance.roleSystem.GetRole_MaxAP() - SWDApplication.instance.roleSystem.GetRole_AP();
        // When AP is full or above the maximum, both timers show zero.
        if (chargeSpace <= 0)
        {
            SetAPTime(string.Format(SentenceManager.GetSystemSentence(22108), "00", "00", "00"));
            SetAllAPTime(string.Format(SentenceManager.GetSystemSentence(22109), "00", "00", "00"));
        }
        else
        {
            int surplus = SWDApplication.instance.roleSystem.surplusTime;
            // surplus is in seconds. Example: 3725 gives 01:02:05.
            string strSurplus = string.Format(SentenceManager.GetSystemSentence(22108), (surplus / 3600).ToString("00"), (surplus / 60 % 60).ToString("00"), (surplus % 60).ToString("00"));
            SetAPTime(strSurplus);

            // Total refill time is the current countdown plus one full charge interval for each
            // remaining missing point. Example: surplus 125, interval 300 and 3 points missing
            // give 125 + 300 * 2 = 725, shown as 00:12:05.
            int allSpace = surplus + SentenceManager.GetDefineValueInt((int)ENUM_Define.ENUM_Define_ChargeSpace) * (chargeSpace - 1);
            string strAllSpace = string.Format(SentenceManager.GetSystemSentence(22109), (allSpace / 3600).ToString("00"), (allSpace / 60 % 60).ToString("00"), (allSpace % 60).ToString("00"));
            SetAllAPTime(strAllSpace);
        }

        SetVIPLevel();
    }

    public void ResetHeadStats()
    { 
        //update head box with vip
        int vip = SWDApplication.instance.roleSystem.GetVIPLevel();       
        // The boxes exist only after the portrait panel has been opened once. Before that, only
        // the main head and the using markers are refreshed.
        if(m_HeadBoxs != null)
        {
            for(int i = 0; i < m_HeadBoxs.Count; i++)
            {
                m_HeadBoxs[i].ResetState(vip);
            }
        }
        //update head box using
        ResetUsing();
        //update main ui
        SetMainHead();
        //ui stage
        m_UIPlaying = false;        
    }

    #region OnPress
    public void OnClickChangeHead()
    {
        if (m_UIPlaying == true)
            return;
        
        // The grid is built only once. Later openings reuse the boxes, and ResetHeadStats
        // refreshes their state.
        if (m_HeadBoxs == null || m_HeadBoxs.Count == 0)
        {
            CreateHeadBox();
        }
        m_UIPlaying = true;
        // The panel and the mask fade in together. OnHeadUIFinished hides the mask only when a
        // closing fade ends.
        UIFade.FadeInFadeOut(new GameObject[] { m_HeadUIGO, m_UISprMask.gameObject }, null, OnHeadUIFinished, true, true);
    }

    public void OnClickChangeName()
    {
        if (m_UIPlaying == true)
            return;
        m_UIPlaying = true;
        // An empty input is put back into the grey tip state, so OnClickNameDefine will reject it
        // until the player taps the field.
        if (string.IsNullOrEmpty(m_UIInputNaming.value))
        {
            m_Init = true;
            m_UIInputNaming.activeTextColor = Color.gray;
        }
        UIFade.FadeInFadeOut(new GameObject[] { m_NameUIGO, m_UISprMask.gameObject }, null, OnNameUIFinished, true, true);
    }

    public void OnClickVIP()
    {
        if (m_UIPlaying == true)
            return;

        SWDApplication.instance.vipSystem.AddVipInfoUI(null);
    }


    public void OnClickReturn()
    {
        if (m_UIPlaying == true)
            return;
        SWDApplication.instance.roleInforSystem.CloseSystem();
    }

    #region Name
    public void OnClickNameDefine()
    {
        if (m_UIPlaying == true)
            return;
        // Checks run in this order: tip still showing, then name legality, then whether the player
        // can pay the rename cost. Any failure leaves the gate open and the mask depth unchanged.
        if (m_Init == true)
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.InputNameNull);
            return;
        }
        if (!S_Tools.CheckRoleNameLegality(m_UIInputNaming.value))
        {
            return;
        }
        if (!SWDApplication.instance.shoppingMallSystem.CheckCostItem((int)StoreType.NormalStore, SentenceManager.GetDefineValueInt((int)ENUM_Define.ENUM_Define_RolenameDefineCost)))
        {
            return;
        }
        // Raises the mask above the rename panel while the confirm box is shown. OnCheckUIFinished
        // lowers it again on close.
        m_UISprMask.depth += 10;
        m_UIPlaying = true;
        SetcheckContent(string.Format(SentenceManager.GetSystemSentence(22105), SentenceManager.GetDefineValueInt((int)ENUM_Define.ENUM_Define_RolenameDefineCost)));
        UIFade.FadeInFadeOut(m_CheckBoxGONaming, null, OnCheckUIFinished, true, true);
    }

    public void OnClickNameCancel()
    {
        if (m_UIPlaying == true)
            return;
        m_UIPlaying = true;
        UIFade.FadeOutFadeIn(m_NameUIGO, null, OnNameUIFinished, false, 0f, true);
    }

    public void OnClickCheckBoxDefine()
    {
        if (m_UIPlaying == true)
            return;
        // Sends the request and closes the confirm box straight away. The rename panel stays open
        // until OnChangeNameSuccess closes it.
        JsonSlot_Store.ChangeName(m_UIInputNaming.value, SentenceManager.GetDefineValueInt((int)ENUM_Define.ENUM_Define_RolenameDefineCost));
        m_UIPlaying = true;
        UIFade.FadeOutFadeIn(m_CheckBoxGONaming, null, OnCheckUIFinished, false, 0f, true);
    }

    public void OnClickCheckBoxCancel()
    {
        if (m_UIPlaying == true)
            return;
        m_UIPlaying = true;
        UIFade.FadeOutFadeIn(m_CheckBoxGONaming, null, OnCheckUIFinished, false, 0f, true);
    }

    public void OnClickNamingArea()
    {
        // Only the first tap after a reset clears the tip text, so a name the player is typing is
        // not wiped.
        if (m_Init == false)
            return;
        m_Init = false;
        m_UIInputNaming.activeTextColor = new Color(0.32f, 0.32f, 0.8f, 1f);
        m_UIInputNaming.value = string.Empty;
    }

    public void OnChangeNameSuccess()
    {
        // Clears the input and fades the rename panel out. OnNameUIFinished then hides the mask.
        m_UIInputNaming.value = string.Empty;
        m_UIPlaying = true;
        UIFade.FadeOutFadeIn(m_NameUIGO, null, OnNameUIFinished, false, 0f, true);
    }
    #endregion


    void SetCurrTime(string timeStr)
    {
        if (m_UILabCurrTime != null)
            m_UILabCurrTime.text = timeStr;
    }

    void SetAPTime(string timeStr)
    {
        if (m_UILabAPTime != null)
            m_UILabAPTime.text = timeStr;
    }

    void SetAllAPTime(string timeStr)
    { 
        if (m_UILabAllAPTime != null)
            m_UILabAllAPTime.text = timeStr;
    }


    #region Head
    void CreateHeadBox()
    {
        if (m_HeadPrefab == null)
            return;
        ClearHeadBox();
        m_HeadBoxs = new List<RoleInfor_HeadBox>();
        // ResetByOrder rewinds the table's ordered read, so the GetDataByOrder loop below starts
        // from the first entry.
        GameDataDB.PortraitDB.ResetByOrder();
        int heroCount = GameDataDB.PortraitDB.GetDataSize();

        int vip = SWDApplication.instance.roleSystem.GetVIPLevel();

        List<S_Portrait_Tmp> heroList = new List<S_Portrait_Tmp>();

        for (int i = 0; i < heroCount; ++i)
        {
            S_Portrait_Tmp heroInfor = GameDataDB.PortraitDB.GetDataByOrder();

            if (heroInfor == null) { continue; }
            heroList.Add(heroInfor);
        }

      
        // Sorted by VIP level ascending, then by GUID. Example: (vip 0, guid 7), (vip 2, guid 1),
        // (vip 0, guid 3) become guid 3, 7, 1.
        heroList.Sort((S_Portrait_Tmp x, S_Portrait_Tmp y) =>
            {
                return x.VipLevel.CompareTo(y.VipLevel) != 0 ? x.VipLevel.CompareTo(y.VipLevel) : x.GUID.CompareTo(y.GUID);
            }
            );

        for (int i = 0; i < heroList.Count; ++i)
        {
            S_Portrait_Tmp heroInfor = heroList[i];

            if (heroInfor == null) { continue; }

            // When this function switch is 0, portraits that need any VIP level are left out of
            // the grid.
            if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_11) == 0
                && heroInfor.VipLevel > 0)
            {
                continue;
            }

            // Four columns, 90 units apart, with rows 108 units down. Example: i = 5 goes to
            // column 1, row 1, offset (90, -108).
            int offsetX = i % 4;
            int offsetY = i / 4;
            RoleInfor_HeadBox box = Instantiate(m_HeadPrefab) as RoleInfor_HeadBox;
            // Each clone is placed under the prefab's parent and positioned relative to the
            // prefab. The prefab itself is used only as the template.
            box.transform.parent = m_HeadPrefab.transform.parent;
            box.transform.localScale = Vector3.one;
            box.transform.localPosition = m_HeadPrefab.transform.localPosition + new Vector3(90 * offsetX, -108 * offsetY, 0);
            box.gameObject.SetActive(true);
            box.SetUIData(heroInfor, vip);
            box.onClick = OnClickHead;
            m_HeadBoxs.Add(box);
        }

        // On first build, the portrait in use is the focused one. It also sets the define button
        // state for that portrait.
        SetFocus(SWDApplication.instance.roleSystem.GetPortrait());
        ResetUsing();
    }

    public void SetFocus(int guid)
    {
        if (m_HeadBoxs == null)
            return;
        m_ChooseHeadGUID = guid;
        for (int i = 0; i < m_HeadBoxs.Count; i++)
        {
            if (m_HeadBoxs[i].GUID == guid)
            {
                m_HeadBoxs[i].SetFocus(true);
            }
            else
            {
                m_HeadBoxs[i].SetFocus(false);
            }
        }
        // A locked portrait enables the define button only when the player's VIP level meets its
        // requirement. An unlocked portrait always enables it, and the button's label changes to
        // match.
        bool unlocked = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sPortraitFlag.GetFlag(guid);
        S_Portrait_Tmp pt; 
        if (unlocked == false)
        {
            pt = GameDataDB.PortraitDB.GetData(guid);
            if (m_CldDefineButton != null)
                m_CldDefineButton.enabled = SWDApplication.instance.roleSystem.GetVIPLevel() >= pt.VipLevel;

            if (m_UILabDefineButton != null)
                m_UILabDefineButton.text = SentenceManager.GetSystemSentence(25);
        }
        else if(unlocked == true)
        {
            if (m_CldDefineButton != null)
                m_CldDefineButton.enabled = true;

            if (m_UILabDefineButton != null)
                m_UILabDefineButton.text = SentenceManager.GetSystemSentence(22101);
        }

        if (m_CldDefineButton != null)
        {
            // Turning the button's GameObject off and on makes Unity run the OnDisable and
            // OnEnable handlers of its components again, right after the change above.
            m_CldDefineButton.gameObject.SetActive(false);
            m_CldDefineButton.gameObject.SetActive(true);
        }
    }

    public void ResetUsing()
    { 
        if (m_HeadBoxs == null)
            return;
        int guid = SWDApplication.instance.roleSystem.GetPortrait();
        // Marks only the box whose GUID matches the portrait in use, and clears the mark on all
        // the others.
        for (int i = 0; i < m_HeadBoxs.Count; i++)
        {
            if (m_HeadBoxs[i].GUID == guid)
            {
                m_HeadBoxs[i].SetUsing(true);
            }
            else
            {
                m_HeadBoxs[i].SetUsing(false);
            }
        }
    }

    void ClearHeadBox()
    {
        if (m_HeadBoxs == null)
            return;
        for(int i = 0; i < m_HeadBoxs.Count; i++)
        {
            if(m_HeadBoxs[i] != null)
            {
                Destroy(m_HeadBoxs[i].gameObject);
            }
            // Boxes that have already been destroyed show up as null and are skipped. Each slot is
            // cleared before the list itself is dropped.
            m_HeadBoxs[i] = null;
        }
        m_HeadBoxs = null;
    }

    void OnClickHead(RoleInfor_HeadBox box)
    {
        if (box == null)
            return;
        if (m_UIPlaying == true)
            return;
        // Selection is passed to the role-info system, not handled here.
        SWDApplication.instance.roleInforSystem.OnSwitchHead(box.GUID);
    }


    public void OnClickHeadDefine()
    {
        if (m_UIPlaying == true)
            return;

        // An unlocked portrait is applied at no cost. A locked one must meet the VIP requirement,
        // pass both cost checks, and be confirmed in the check box first.
        bool unlocked = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sPortraitFlag.GetFlag(m_ChooseHeadGUID);
        if (unlocked == true)
        {
            m_UIPlaying = true;
            SWDApplication.instance.roleInforSystem.OnChangeHead(m_ChooseHeadGUID, 0, 0);
        }
        else
        {
            S_Portrait_Tmp pt = GameDataDB.PortraitDB.GetData(m_ChooseHeadGUID);
            if (SWDApplication.instance.roleSystem.GetVIPLevel() >= pt.VipLevel)
            {
                bool haveEnoughDiamond = SWDApplication.instance.shoppingMallSystem.CheckCostItem((int)StoreType.NormalStore, pt.CostDiamond);
                bool haveEnoughMoney = false;
                // The money check runs only after the diamond check passes, and both must pass. A
                // failure returns without touching the gate or the mask.
                if (haveEnoughDiamond == true)
                    haveEnoughMoney = SWDApplication.instance.shoppingMallSystem.CheckCostItem((int)StoreType.SpStore, pt.CostMoney);
                if (haveEnoughDiamond == false || haveEnoughMoney == false)
                {
                    return;
                }
                m_UIPlaying = true;
                SetCheckBoxUI(pt);
                m_UISprMask.depth += 10;
                UIFade.FadeInFadeOut(m_CheckBoxGOHead, null, OnCheckHeadUIFinished, true, true);
            }
        }
    }

    void SetCheckBoxUI(S_Portrait_Tmp portraitTmp)
    {
        if (m_UISpeCheckBoxHead != null)
        {
            UIAtlas atlas = ResourceManager.Instance.GetUI(portraitTmp.IconAtlas);
            m_UISpeCheckBoxHead.atlas = atlas;
            m_UISpeCheckBoxHead.spriteName = portraitTmp.IconSprite;
        }
        // When both costs are above zero, the diamond cost is shown. When neither is, the icon and
        // label keep whatever they showed before.
        if (portraitTmp.CostDiamond > 0)
        {
            if (m_UISpeCheckBoxSpendIcon != null)
            {
				m_UISpeCheckBoxSpendIcon.spriteName = m_HeadPrefab.spriteNameDiamond;
            }

            if (m_UILabCheckBoxSpend != null)
            {
                m_UILabCheckBoxSpend.text = portraitTmp.CostDiamond.ToString();
            }
        }
        else if (portraitTmp.CostMoney > 0)
        {
            if (m_UISpeCheckBoxSpendIcon != null)
            {
                m_UISpeCheckBoxSpendIcon.spriteName = m_HeadPrefab.spriteNameMoney;
            }

            if (m_UILabCheckBoxSpend != null)
            {
                m_UILabCheckBoxSpend.text = portraitTmp.CostMoney.ToString();
            }
        }
    }


    public void OnClickHeadClose()
    {
        if (m_UIPlaying == true)
            return;
        m_UIPlaying = true;
        UIFade.FadeOutFadeIn(m_HeadUIGO, null, OnHeadUIFinished, false, 0f, true);
    }


    public void OnClickCheckBoxHeadDefine()
    {
        if (m_UIPlaying == true)
            return;
        S_Portrait_Tmp pt = GameDataDB.PortraitDB.GetData(m_ChooseHeadGUID);
        // Both costs from the table are sent with the change. The confirm box fades out at once,
        // without waiting for the change to finish.
        SWDApplication.instance.roleInforSystem.OnChangeHead(m_ChooseHeadGUID, pt.CostDiamond, pt.CostMoney);
        m_UIPlaying = true;
        UIFade.FadeOutFadeIn(m_CheckBoxGOHead, null, OnCheckHeadUIFinished, false, 0f, true);
    }

    public void OnClickCheckBoxHeadCancel()
    {
        if (m_UIPlaying == true)
            return;
        m_UIPlaying = true;
        UIFade.FadeOutFadeIn(m_CheckBoxGOHead, null, OnCheckHeadUIFinished, false, 0f, true);
    }
    #endregion
    #endregion
}
