/*
 * Drives the level-up popup. It fills before-and-after labels for level, max AP and max friend
 * count, and starts the avatar move through UpgradeEffectManager. Clicks are acted on only after
 * UpgradeEffectManager.OnExit reports that playback has finished, and m_IsBtnLock blocks further
 * clicks while the pages fade. When a notice is shown, the first click fades from the value page
 * to the SysOpen page and the next click reaches OnFinished. OnFinished destroys the popup,
 * restores the scene and hands off to notices, incidents or a quest check.
 */
using UnityEngine;

public class UpgradeEffectHandler : MonoBehaviour {

    [SerializeField]
    GameObject[] fadeOutGOs;
    [SerializeField]
    GameObject rootGO;
    [SerializeField]
    UILabel m_UILabPrev_LV;
    [SerializeField]
    UILabel m_UILabPrev_AP;
    [SerializeField]
    UILabel m_UILabPrev_Friend;
    [SerializeField]
    UILabel m_UILabCurr_LV;
    [SerializeField]
    UILabel m_UILabCurr_AP;
    [SerializeField]
    UILabel m_UILabCurr_Friend;
    [SerializeField]
    GameObject[] m_InforObjs;
    [SerializeField]
    UILabel m_OpenSysLabel;

    /// <summary>
    /// Set when a click is processed, and cleared when the SysOpen page finishes fading in or when
    /// OnFinished completes its incident or quest branch.
    /// </summary>
    private bool m_IsBtnLock;

    public enum UpgradePage_Type
    {
        Value,
        SysOpen,
        Max
    }

    /// <summary>
    /// Records which page m_InforObjs is showing; its int value indexes that array.
    /// </summary>
    private UpgradePage_Type e_PageType;
    
	// Use this for initialization
	void Start () {
        SetInfor();
        UpgradeEffectManager.MoveRole();
        e_PageType = UpgradePage_Type.Value;
	}

    /// <summary>
    /// Previous values are not stored anywhere, so they are derived by subtracting the level
    /// table's per-level increase from the current values.
    /// </summary>
    private void SetInfor()
    {
        int nJustLV = SWDApplication.instance.roleSystem.GetRole_Level();

        // The level labels are set before the table lookups, so they are filled even when a table
        // row is missing.
        SetLV_Prev(nJustLV - 1);
        SetLV_Curr(nJustLV);

        S_RoleLevel_Tmp _LVPrevData = GameDataDB.RoleLevelDB.GetData(nJustLV - 1);
        S_RoleLevel_Tmp _LVCurrData = GameDataDB.RoleLevelDB.GetData(nJustLV);

        // If the row for either level is missing, the AP and friend labels keep their scene
        // values.
        if (_LVPrevData == null)
        {
            return;
        }
        if (_LVCurrData == null)
        {
            return;
        }

        int nDecFriend = _LVCurrData.MaxFriend - _LVPrevData.MaxFriend;
        // Example: MaxAP of 50 at level 9 and 52 at level 10 gives nDecAP of 2, so a current max
        // AP of 52 shows 50 as the previous value.
        int nDecAP = _LVCurrData.MaxAP - _LVPrevData.MaxAP;

        int nCurrAP = SWDApplication.instance.roleSystem.GetRole_MaxAP();
        SetAP_Prev(nCurrAP - nDecAP);
        SetAP_Curr(nCurrAP);
        int nCurrFriend = SWDApplication.instance.roleSystem.GetMaxFriendCount();
        SetFriend_Prev(nCurrFriend - nDecFriend);
        SetFriend_Curr(nCurrFriend);

        
    }

    void SetLV_Prev(int lv)
    {
        if (m_UILabPrev_LV != null)
        {
            m_UILabPrev_LV.text = lv.ToString();
        }
       
    }

    void SetLV_Curr(int lv)
    {
        if (m_UILabCurr_LV != null)
        {
            m_UILabCurr_LV.text = lv.ToString();
        }
    }

    void SetAP_Prev(int ap)
    {
        if (m_UILabPrev_AP != null)
        {
            m_UILabPrev_AP.text = ap.ToString();
        }
    }

    void SetAP_Curr(int ap)
    {
        if (m_UILabCurr_AP != null)
        {
            m_UILabCurr_AP.text = ap.ToString();
        }
    }

    void SetFriend_Prev(int count)
    {
        if (m_UILabPrev_Friend != null)
        {
            m_UILabPrev_Friend.text = count.ToString();
        }
    }

    void SetFriend_Curr(int count)
    {
        if (m_UILabCurr_Friend != null)
        {
            m_UILabCurr_Friend.text = count.ToString();
        }
    }

    void OnClick()
    {
        // With function switch 12 at zero, the notice page is skipped and a click only closes the
        // popup once playback is finished.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_12) == 0)
        {
            if (UpgradeEffectManager.OnExit())
            {
                OnFinished(null);
            }

            return;
        }

        if (UpgradeEffectManager.OnExit())
        {
            // Ignores clicks while a fade is running.
            if (m_IsBtnLock)
            {
                return;
            }
            m_IsBtnLock = true;

            int nCurrLV = SWDApplication.instance.roleSystem.GetRole_Level();
            S_RoleLevel_Tmp _LVPrevData = GameDataDB.RoleLevelDB.GetData(nCurrLV);
            // Refreshes the level labels held in m_LVCurr and m_LVPrev, which are declared below.
            if (m_LVCurr != null)
            {
                m_LVCurr.text = nCurrLV.ToString();
            }
            if (m_LVPrev != null)
            {
                m_LVPrev.text = (nCurrLV - 1).ToString();
            }
            string strSYSString = SentenceManager.GetSystemSentence(_LVPrevData.UpgradeNotice);
            // With no notice text, no page objects, or more page objects than Max (2), the popup
            // closes directly instead of paging.
            if (string.IsNullOrEmpty(strSYSString) || m_InforObjs == null || m_InforObjs.Length > (int)UpgradePage_Type.Max || m_InforObjs.Length == 0)
            {
                //Finished,don't want to show system open icon
                OnFinished(null);
            }
            else
            {
                m_OpenSysLabel.text = strSYSString;
                OnFadeUI();
            }
            
        }
    }

    [SerializeField]
    UILabel m_LVPrev;
    [SerializeField]
    UILabel m_LVCurr;

    void OnFinished(object obj)
    {
        if (rootGO != null)
        {
            Destroy(rootGO);
        }
        // Restores the avatar, the camera and the hidden objects that UpgradeEffectManager.Execute
        // saved.
        UpgradeEffectManager.Exit();

        if (JsonSlot_Notice.MustActNoticeEvent > 0 ) // 若為強制顯示的報馬仔
        {
            SWDApplication.instance.noticeSystem.ExecuteNoticeEventImmediate(); // 立即執行
            return;
        }
        else
        {
            // Otherwise a pending incident takes priority over the quest accomplish check, and the
            // object named "3_Work" is hidden before the incident starts.
            if (SWDApplication.instance.incidentSystem.isNewIncident)
            {
                GameObject work = GameObject.Find("3_Work");
                if (work != null)
                {
                    work.SetActive(false);
                }
                SWDApplication.instance.incidentSystem.TriggerIncident();
            }
            else
            {
                SWDApplication.instance.questSystem.CheckAccomplish();
            }
        }
        m_IsBtnLock = false;
    }

    /// <summary>
    /// Marks playback as finished so that OnExit lets clicks through.
    /// </summary>
    public void OnLastFinished()
    {
        UpgradeEffectManager.OnPlayFinished();
    }

    void OnFadeUI()
    {
        // Hands the value page (index 0) to UIFade; OnFadeFinish continues the paging.
        UIFade.FadeInFadeOut(null, m_InforObjs[0], OnFadeFinish, null, true);
    }
    void OnFadeFinish(object iObj)
    {
        if (m_InforObjs == null || m_InforObjs.Length > (int)UpgradePage_Type.Max || m_InforObjs.Length == 0)
        {
            if (UpgradeEffectManager.OnExit())
            {
                OnFinished(null);
            }
        }

        // On the first pass, swaps the value page for the SysOpen page and fades it in, with
        // OnFadeInFinish unlocking clicks; a later pass closes the popup.
        if (e_PageType == UpgradePage_Type.Value)
        {
            m_InforObjs[(int)e_PageType].SetActive(false);
            e_PageType = UpgradePage_Type.SysOpen;
            m_InforObjs[(int)e_PageType].SetActive(true);
            UIFade.FadeInFadeOut(m_InforObjs[(int)UpgradePage_Type.SysOpen], null, OnFadeInFinish, null, true);
        }
        else
        {
            if (UpgradeEffectManager.OnExit())
            {
                OnFinished(null);
            }
        }
    }

    void OnFadeInFinish(object iObj)
    {
        m_IsBtnLock = false;
    }
}
