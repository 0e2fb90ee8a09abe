/*
 * Lays out and drives the main menu buttons. Start hands this component to the user guide system
 * and hides expansion buttons 1 to 6. OnEnable and AdjustMainButtons refresh button states only
 * after Start has run. Update polls every fifth frame and opens the wardrobe by firing the click
 * handlers on the wardrobe button, either once through IsOpenWardrobe or repeatedly while a
 * contact notice or shop request is pending. Other methods pack the active buttons, stretch the
 * base frame and toggle expansion and corner buttons; two of them act only in the Star_Main scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_SetMainButtons : MonoBehaviour
{
    /// <summary>
    /// 左下角各按鈕
    /// </summary>
    public GameObject[] uiButtons;
    /// <summary>
    /// 主選單按鈕
    /// </summary>
    public GameObject[] buttons;
    /// <summary>
    /// 主選單底座
    /// </summary>
    public GameObject baseFrame;
    /// <summary>
    /// 展開選單按鈕
    /// </summary>
    public GameObject[] expansionButtons;
    /// <summary>
    /// 展開選單-關閉按鈕
    /// </summary>
    public GameObject expansionbackBtn;
    /// <summary>
    /// 按鈕起始位置
    /// </summary>
    public int buttonStartPosX;
    /// <summary>
    /// 按鈕左右間距
    /// </summary>
    public Vector2 buttonOffset;
    /// <summary>
    /// 底座拉長的距離
    /// </summary>
    public Vector2 frameOffset;
    /// <summary>
    /// Public static request flag. Update consumes it on the next fifth frame and then resets it.
    /// </summary>
    public static bool IsOpenWardrobe = false;
    public static bool IsOpenSalon;
    /// <summary>
    /// Guards OnEnable and AdjustMainButtons. Unity calls OnEnable before Start on the first
    /// enable, so the first OnEnable skips the refresh.
    /// </summary>
    private bool initialDone = false;

    void Start()
    {
        SWDApplication.instance.userGuideSystem.InitialMainButtons(this);

        //展開按鈕進來訂為以關閉
        for (int i = 1; i < 7; i++)
        {
            // Index 0 is left as it is, and the array must have at least seven entries.
            expansionButtons[i].SetActive(false);
        }
        initialDone = true;
    }

    void OnEnable()
    {
        if (initialDone)
        {
            SWDApplication.instance.userGuideSystem.RefreshGameButtonStatus();
            GetComponent<UI_TranslateGameObject>().ActiveTranslate(false);
        }
    }

    void Update()
    {
        // Checks run only on every fifth frame, such as frames 5, 10 and 15.
        if (Time.frameCount % 5 == 0)
        {
            if (IsOpenWardrobe)
            {
                UI_FunctionButtonEvent onClickMain = buttons[(int)MainButtonType.MB_Wardrobe].GetComponent<UI_FunctionButtonEvent>();
                SwitchGameobjectEnable switchGameObj = buttons[(int)MainButtonType.MB_Wardrobe].GetComponent<SwitchGameobjectEnable>();
                Avatar_WearZoom switchZoom = buttons[(int)MainButtonType.MB_Wardrobe].GetComponent<Avatar_WearZoom>();

                if (onClickMain != null)
                    onClickMain.ActiveOnClick();

                if (switchGameObj != null)
                    switchGameObj.ActiveOnClick();

                if (switchZoom != null)
                    switchZoom.ActiveOnClick();

                // Cleared after one use, unlike the branch below, which keeps clicking every fifth
                // frame while its condition holds.
                IsOpenWardrobe = false;
                UI_ReturnButtonEvent.IsOpenCloseUp = true;
            }

            if (SWDApplication.instance.noticeSystem.ConatctingNotice != 0 || SWDApplication.instance.wardrobeSystem.OpenWardrobeByShop)
            {
                // Skips opening while a star agency contact notice is active, unless that system
                // also asks for the wardrobe.
                if (SWDApplication.instance.starAgencySystem.NoticeContacting && !SWDApplication.instance.starAgencySystem.OpenWardrobe)
                {
                    return;
                }

                UI_FunctionButtonEvent onClickMain = buttons[(int)MainButtonType.MB_Wardrobe].GetComponent<UI_FunctionButtonEvent>();
                SwitchGameobjectEnable switchGameObj = buttons[(int)MainButtonType.MB_Wardrobe].GetComponent<SwitchGameobjectEnable>();
                Avatar_WearZoom switchZoom = buttons[(int)MainButtonType.MB_Wardrobe].GetComponent<Avatar_WearZoom>();

                if (onClickMain != null)
                    onClickMain.ActiveOnClick();

                if (switchGameObj != null)
                    switchGameObj.ActiveOnClick();

                if (switchZoom != null)
                    switchZoom.ActiveOnClick();
            }
        }
    }

    public void InitialMainButtonsConfiguration()
     {
         // Packs the active main buttons left to right. With buttonStartPosX -300, buttonOffset.x
         // 100 and buttons 0, 2 and 4 active, they land at -300, -200 and -100, and the base frame
         // moves to 3 times frameOffset.x. Inactive buttons keep their positions.
         int buttonCount = 0;
         List<int> buttonActiveInclude = new List<int>();

         for (int i = 0; i < buttons.Length; i++)
			if (buttons[i].activeSelf) 
            {
                buttonCount += 1;
                buttonActiveInclude.Add(i);
            }

        for (int i = 0; i < buttonActiveInclude.Count; i++)
        {
            buttons[buttonActiveInclude[i]].transform.localPosition = new Vector3(buttonStartPosX + i * buttonOffset.x, buttons[buttonActiveInclude[i]].transform.localPosition.y, buttons[buttonActiveInclude[i]].transform.localPosition.z);
        }

        baseFrame.transform.localPosition = new Vector3(buttonCount * frameOffset.x, baseFrame.transform.localPosition.y, baseFrame.transform.localPosition.z);

        //關掉展開選單用
        UI_ReturnButtonEvent closeOn = expansionbackBtn.GetComponent<UI_ReturnButtonEvent>();
        if (closeOn != null)
            closeOn.ActiveOnClick();
     }

    /// <summary>
    /// 從角色設定畫面切回主選單時操作
    /// </summary>
    public void OpenSystemSetUI()
    {
        // Opens system settings by firing its expansion button's click handler, with no scene
        // check, unlike CloseSystemSetUI.
        UI_FunctionButtonEvent systemSetUI = expansionButtons[(int)ExpansionButtonType.EB_SysSet].GetComponent<UI_FunctionButtonEvent>();
        if (systemSetUI != null)
            systemSetUI.ActiveOnClick();
	}

	/// <summary>
	/// The values index the buttons array, so the array order must match; MB_Wardrobe is 4.
	/// </summary>
	enum MainButtonType
	{
		MB_Expansion	= 0,
		MB_GoingOut		,
		MB_Company		,
		MB_Fans			,
		MB_Wardrobe		,
		MB_Work			,
		MB_ArtsState	
	}

    public void CloseSystemSetUI()
    {
        // Acts only in the Star_Main scene, where it hides the panel that the system-settings
        // expansion button opens.
        if (!Application.loadedLevelName.Equals("Star_Main"))
            return;
        UI_FunctionButtonEvent expansionButtonEvent = expansionButtons[(int)ExpansionButtonType.EB_SysSet].GetComponent<UI_FunctionButtonEvent>();
        if (expansionButtonEvent != null)
            expansionButtonEvent.targetObject.SetActive(false);
    }

    public void OpenExpansionUI(ExpansionButtonType type)
    {
        if (!Application.loadedLevelName.Equals("Star_Main"))
            return;
        // Only the strengthen type does anything; other types fall through the switch unchanged.
        switch (type)
        {
            case ExpansionButtonType.EB_Strengthen:
                StrengthenUIManager buttonEvent1 = expansionButtons[(int)type].GetComponent<StrengthenUIManager>();
                if (buttonEvent1 != null)
                    buttonEvent1.OnClickStrengthenButton();

                UIFade fade1 = expansionButtons[(int)type].GetComponent<UIFade>();
                if (fade1 != null)
                    fade1.OnClick();
                break;
        }
    }

    public void OpenOrCloseExpansionButton(ExpansionButtonType type, bool openOrClose)
    {
        // Indexes expansionButtons by the enum value, so the array order must follow
        // ExpansionButtonType.
        expansionButtons[(int)type].SetActive(openOrClose);
    }

    public void OpenAllUIButtons()
    {
        for (int i = 0; i < uiButtons.Length; ++i)
        {
            uiButtons[i].SetActive(true);
        }
    }

    public void CloseAllUIButtons()
    {
        for (int i = 0; i < uiButtons.Length; ++i)
        {
            uiButtons[i].SetActive(false);
        }
    }

    public void AdjustMainButtons()
    {
        // Like OnEnable, but it also reloads the Facebook user setting before refreshing. It does
        // nothing before Start has run.
        if (initialDone)
        {
            SWDApplication.instance.userGuideSystem.LoadFacebookUserSetting();
            SWDApplication.instance.userGuideSystem.RefreshGameButtonStatus();

            UI_TranslateGameObject translater = GetComponent<UI_TranslateGameObject>();
            if (translater != null)
                translater.ActiveTranslate(false);
        }
    }
}
