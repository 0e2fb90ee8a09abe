/*
 * Keeps the open or closed state of each main-menu button in player prefs, under a role-specific
 * prefix plus the GBType index, and mirrors it onto an attached UI_SetMainButtons when one exists.
 * InitialMainButtons seeds defaults and derives the prefix, then attaches the buttons and
 * reapplies every saved flag. Other methods open flags from quest progress, role level or function
 * switches, or forward requests to the attached buttons and do nothing when none are attached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UserGuideSystem
{
    //放入每個開放按鈕的眼睛。
    public List<int> activeButtons = new List<int>();

    /// <summary>
    /// Each member's number is both the pref-key suffix and the index into m_mainButtons.buttons,
    /// so reordering members changes which saved flag each button reads.
    /// </summary>
    public enum GBType
    {
        GB_Expansion,
        GB_GoingOut,
        GB_Company,
        GB_Fans,
        GB_Wardrobe,
        GB_Work,
        GB_ArtsState,
        GB_Max,
    }

    /// <summary>
    /// Set by InitialDefaultSetting; every pref key here is this prefix followed by the button
    /// index.
    /// </summary>
    string UserGuideHead = string.Empty;
    private bool updateUserSetting;

    //for notice adjust main ui button.
    public UI_SetMainButtons m_mainButtons { get; set; }

    public DressUpMark dressUpMark { get; set; }

    public void Update()
    {
    }

    public void InitialDefaultSetting()
    {
        UserGuideHead = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsInt.UserGuide_.ToString());

        // Only missing keys are written, so flags already saved for this role survive and new ones
        // start closed.
        for (int i = 0; i < (int)GBType.GB_Max; ++i)
        {
            if (!PlayerPrefs.HasKey(UserGuideHead + i.ToString()))
            {
                SWDApplication.instance.gsScript.SaveUserPrefInt(UserGuideHead + i.ToString(), 0);
            }
        }

        //擴充必定開啟。其他設定為初次進來時的狀態。
        SWDApplication.instance.userGuideSystem.SetGameButtonStatus(UserGuideSystem.GBType.GB_Expansion, true);
        // Unlike the seeded defaults, Expansion and Fans are overwritten on every call, whatever
        // was saved.
        SWDApplication.instance.userGuideSystem.SetGameButtonStatus(UserGuideSystem.GBType.GB_Fans, false);

        CheckStarAgencyOpen();
    }

    public void CheckStarAgencyOpen()
    {
        // With function switch 10 at 0 Company stays closed at any level; otherwise it opens once
        // the role level reaches the configured threshold, e.g. a threshold of 10 opens it at
        // level 10 and not at 9.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_10) == 0)
        {
            SWDApplication.instance.userGuideSystem.SetGameButtonStatus(UserGuideSystem.GBType.GB_Company, false);
            return;
        }

        if (SWDApplication.instance.roleSystem.GetRole_Level() >= GameDataDB.DefineValueIntDB.GetData(1702).ValueInt)
        {
            SWDApplication.instance.userGuideSystem.SetGameButtonStatus(UserGuideSystem.GBType.GB_Company, true);
        }
        else
            SWDApplication.instance.userGuideSystem.SetGameButtonStatus(UserGuideSystem.GBType.GB_Company, false);
    }

    public void InitialMainButtons(UI_SetMainButtons mainButtons)
    {
        // Must come first, since it sets the key prefix that RefreshGameButtonStatus reads.
        InitialDefaultSetting();

        m_mainButtons = mainButtons;
        
        RefreshGameButtonStatus();
    }

    public void RefreshGameButtonStatus()
    {
        for (int i = 0; i < (int)GBType.GB_Max; ++i)
        {
            int value = SWDApplication.instance.gsScript.LoadUserPrefInt(UserGuideHead + i.ToString());
            bool isActive = false;

            if (value > 0)
            {
                isActive = true;
            }

            SetGameButtonStatus((GBType)i, isActive);
        }
    }

    public void SetGameButtonStatus(GBType type, bool enable)
    {
        int isActive = 0;
        if (enable)
        {
            isActive = 1;
        }

        // The pref is written even with no buttons attached, so the state still applies when
        // InitialMainButtons later attaches them.
        SWDApplication.instance.gsScript.SaveUserPrefInt(UserGuideHead + ((int)type).ToString(), isActive);

        if (m_mainButtons == null)
            return;

        // Types past the end of the button array only update the saved flag.
        if (m_mainButtons.buttons.Length > (int)type)
        {
            m_mainButtons.buttons[(int)type].SetActive(enable);
        }

        m_mainButtons.InitialMainButtonsConfiguration();
    }

    public bool GetGameButtonStatus(GBType type)
    {
        int value = SWDApplication.instance.gsScript.LoadUserPrefInt(UserGuideHead + ((int)type).ToString());

        // Only exactly 1 counts as open; for the 0 and 1 that this class writes, this matches
        // RefreshGameButtonStatus's positive test.
        if (value == 1)
        {
            return true;
        }
        else 
        {
            return false;
        }
    }

    public void AddUserGuideWindows()
    {
        // GameObject.Find sees only active objects, and the clone is renamed to this name, so a
        // second call while the window is active adds nothing.
        GameObject activityMainWindows = GameObject.Find("UserGuide");
        if (activityMainWindows != null)
            return;

        GameObject newObj = ResourceManager.Instance.GetGameObjectPrefab("UserGuideWindows");
        if (newObj == null)
            return;

        newObj = GameObject.Instantiate(newObj) as GameObject;
        newObj.name = "UserGuide";
       
        SWDApplication.UniWarningDebug("Add UserGuideWindows success");
    }

    //用於更新Facebook玩家設定 更新到目前為止玩家能用的系統
    public void LoadFacebookUserSetting()
    {
        SWDApplication.UniWarningDebug("Load Facebook User Setting");

        // Each main-type quest is tested by its key against fixed thresholds, and flags are only
        // ever opened here; e.g. key 104 opens Arts State, Work, Wardrobe and the suit expansion,
        // while Going Out needs a key above 104.
        foreach (KeyValuePair<int, S_QuestData> pair in SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData)
        {
            S_Quest_Tmp questTmp = GameDataDB.QuestDB.GetData(pair.Value.iDBFID);

            if (questTmp == null)
                continue;

            if (questTmp.Type != ENUM_QuestType.ENUM_QuestType_Main)
                continue;

            if (pair.Key > 100)
            {
                // Checking first skips rewriting an open flag and rerunning the buttons'
                // configuration.
                if (!SWDApplication.instance.userGuideSystem.GetGameButtonStatus(UserGuideSystem.GBType.GB_ArtsState))
                {
                    SWDApplication.instance.userGuideSystem.SetGameButtonStatus(UserGuideSystem.GBType.GB_ArtsState, true);
                }
            }

            if (pair.Key >= 101)
            {
                if (!SWDApplication.instance.userGuideSystem.GetGameButtonStatus(UserGuideSystem.GBType.GB_Work))
                {
                    SWDApplication.instance.userGuideSystem.SetGameButtonStatus(UserGuideSystem.GBType.GB_Work, true);
                }
            }

            if (pair.Key >= 104)
            {
                if (!SWDApplication.instance.userGuideSystem.GetGameButtonStatus(UserGuideSystem.GBType.GB_Wardrobe))
                {
                    SWDApplication.instance.userGuideSystem.SetGameButtonStatus(UserGuideSystem.GBType.GB_Wardrobe, true);
                }

                // Runs for every qualifying quest, not only when the wardrobe flag changes.
                DetectExpansionOpen(ExpansionButtonType.EB_Suit, true);

                //處理去逛的任務做法...有點怪
                if (pair.Key > 104)
                {
                    if (!SWDApplication.instance.userGuideSystem.GetGameButtonStatus(UserGuideSystem.GBType.GB_GoingOut))
                    {
                        SWDApplication.instance.userGuideSystem.SetGameButtonStatus(UserGuideSystem.GBType.GB_GoingOut, true);
                    }
                }
            }

            if (pair.Key >= 130)
            {
                DetectExpansionOpen(ExpansionButtonType.EB_Strengthen, true);
            }

            if (pair.Key >= 117)
            {
                DetectExpansionOpen(ExpansionButtonType.EB_Backpack, true);
            }
        }
    }

    //用來管理擴充是否開啟
    public void DetectExpansionOpen(ExpansionButtonType type,bool isOpen)
    {
        if (m_mainButtons == null)
            return;

        m_mainButtons.OpenOrCloseExpansionButton(type,isOpen);
    }

    public void OpenExpansionUI(ExpansionButtonType type)
    {
        if (m_mainButtons == null)
            return;

        m_mainButtons.OpenExpansionUI(type);
    }

    public void AdjustMainButtons()
    {
        SWDApplication.instance.StartCoroutine(DelayAdjusetMainButtons());
    }
    
    /// <summary>
    /// Reschedules itself every half second until buttons are attached, then adjusts them once.
    /// </summary>
    private IEnumerator DelayAdjusetMainButtons()
    {
        yield return new WaitForSeconds(0.5f);

        if ( m_mainButtons != null )
            m_mainButtons.AdjustMainButtons();
        else
        {
            SWDApplication.instance.StartCoroutine(DelayAdjusetMainButtons());
        }
    }

    public void OpenSystemSetUI()
    {
        if (m_mainButtons == null)
            return;
        
        m_mainButtons.OpenSystemSetUI();

    }

    public void OpenMainUI()
    {
        if (m_mainButtons == null)
            return;

        m_mainButtons.OpenAllUIButtons();
    }

    /// <summary>
    /// Every key is saved as open; the buttons are shown only when they are attached.
    /// </summary>
    public void OpenAll()
    {
        for (int i = 0; i < (int)GBType.GB_Max; ++i)
        {
            SWDApplication.instance.gsScript.SaveUserPrefInt(UserGuideHead + i.ToString(), 1);

            if (m_mainButtons == null)
                continue;

            m_mainButtons.buttons[i].SetActive(true);
        }
        
        // Configuration is rerun once after the loop rather than per button.
        if (m_mainButtons != null)
            m_mainButtons.InitialMainButtonsConfiguration();
    }
}
