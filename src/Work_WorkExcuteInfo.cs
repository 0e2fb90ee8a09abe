/*
 * Drives the work and notice result panel. SetWorkExcuteInfo or SetNoticeExcuteInfo fills the
 * title and icon from the game tables, resets the slide-in positions, shows the panel and marks it
 * as executing. On the active path, Update then waits for the avatar's work animation and shows
 * the outcome text, sprite, motion and rewards; on the other path, OnExecuteSuccess starts
 * EnableAbilityUpView. That coroutine plays two star passes, original then final evaluation,
 * around an optional helper score step, and then shows the detail board, rewards and OK button.
 * EndExcute slides everything out and clears the executing state that OnExecuteFailure checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Work_WorkExcuteInfo : MonoBehaviour 
{
	public UISprite excuteSprite;
	public UILabel excuteLabel;
    public UILabel outcomeLevel;
    
    [SerializeField] private UISprite m_outcomeLevel = null;

    public GameObject okButton;
    public GameObject playagainButton;
    public GameObject enforcePlayagainButton;
    public GameObject miniGameInfo;
    public GameObject[] rateStars;
    public GameObject otherInfo;
    public GameObject updetailBoard;
	
	/// <summary>
	/// Slide positions read from UI_TranslateGameObject in Start. SetWorkExcuteInfo and
	/// SetNoticeExcuteInfo restore them because EndExcute overwrites the component's positions with
	/// exit positions.
	/// </summary>
	private Vector2 defaultStart;
	private Vector2 defaulEnd;

    /// <summary>
    /// Set by ShowWorkModel. Update waits on it together with the avatar animation flag before
    /// showing the outcome, then clears it.
    /// </summary>
    private bool activeUpdate = false;

    /// <summary>
    /// Star animation state: while activeStarShow is on, Update calls StarOpen whenever
    /// startShowCount reaches 0.6 s, and starCount indexes the next star in rateStars up to
    /// starMax.
    /// </summary>
    private bool activeStarShow = false;
    private float startShowCount = 0.0f;
    private int starCount = 0;
    private int starMax = 0;

    [SerializeField] UILabel uiLabConnectionError = null;

    [SerializeField]
    private Work_RewardManager m_RewardManager = null;
    [SerializeField]
    private Work_RewardManager m_RewardManager_New = null;

    /// <summary>
    /// Shared across instances and handed unchanged to the chosen reward manager's OpenUI.
    /// </summary>
    public static int[] itemGUIDs;
    public static int[] itemCounts;

    private Work_PressureDetect m_Detect = null;

    void Start()
	{
		UI_TranslateGameObject m_TempTranslate = gameObject.GetComponent<UI_TranslateGameObject>();
		if(m_TempTranslate != null)
		{
			defaultStart = m_TempTranslate.startPosition;
			defaulEnd = m_TempTranslate.endPosition;
		}
	}

	/// <summary>
	/// Steps of the timed result page. Update advances through SetupInfo, OpenReward and
	/// OpenEvaluation, and Max is the resting value that matches none of them.
	/// </summary>
	public enum ResultType
	{
		Init = 0,
		SetupInfo,
		OpenReward,
		OpenEvaluation,

		Max,
	}
	ResultType e_ResultType = ResultType.Max;

	void	Awake()
	{
		// Registers itself as the notice system's score UI, the same slot Work_ShowResult fills.
		SWDApplication.instance.noticeSystem.scoreUI = this;
		m_Detect = GetComponent<Work_PressureDetect>();
	}

    /// <summary>
    /// Each time the panel is shown, this hides the mini-game info, stars, extra info, detail board
    /// and new-record marker. It then reopens the extra info only when the selected work is a Train
    /// type.
    /// </summary>
    void OnEnable()
    {
        miniGameInfo.SetActive(false);
        for (int i = 0; i < rateStars.Length; ++i)
        {
            rateStars[i].SetActive(false);
        }
        otherInfo.SetActive(false);
        updetailBoard.SetActive(false);
        NewRecordGOSwitch(false);

        if (SWDApplication.instance.tempDataSystem.selectedWorkGUID > 0)
        {
            S_WageEarners_Tmp tempWage = GameDataDB.WageEarnersDB.GetData(SWDApplication.instance.tempDataSystem.selectedWorkGUID);
            if ((tempWage != null) && (tempWage.Type == ENUM_WageEarnersType.ENUM_WageEarnersType_Train))
            {
                otherInfo.SetActive(true);
            }
        }
    }

	void Update()
	{
        // Runs once per activation: ShowWorkModel sets activeUpdate 0.6 s after an active start,
        // and the outcome waits until the avatar reports that its work animation has finished.
        if (activeUpdate && Avatar_WorkModelController.WorkAnimationSuccess)
        {
            updetailBoard.GetComponent<Work_SetupWorkInfo>().SetAbilityChangeValue();

            UI_GetValueWithRoleData.isPauseAdd = false;
            updetailBoard.GetComponent<Work_SetupWorkInfo>().JumpLabelEffect();

            updetailBoard.SetActive(true);
            AudioClip finishSE = ResourceManager.Instance.GetSound("10_Quest_Finish");
            if (finishSE != null)
            {
                SWDApplication.instance.soundSetting.PlayEffectSound(finishSE, 1.0f);
            }
            // Started on SWDApplication rather than on this component, so the coroutine is not
            // tied to this GameObject staying active.
            SWDApplication.instance.StartCoroutine(Finished());

            string MotionAnimation = string.Empty;
            switch (SWDApplication.instance.noticeSystem.gameEvaluation)
            {
                case ENUM_GameEvaluation.ENUM_GameEvaluation_0:
					MotionAnimation = "118_sick";
                    m_outcomeLevel.spriteName = "WorkResults_10005";
                    outcomeLevel.text = SentenceManager.GetSystemSentence(10005);
                    // For evaluation 0, the 10005 text and sprite only remain when no work is
                    // selected; any selected work switches both to 10006.
                    if (SWDApplication.instance.tempDataSystem.selectedWorkGUID != 0)
                    {
                        outcomeLevel.text = SentenceManager.GetSystemSentence(10006);
                    }
                    if (SWDApplication.instance.tempDataSystem.selectedWorkGUID != 0)
                    {
                        m_outcomeLevel.spriteName = "WorkResults_10006";
                    }
                    break;
                case ENUM_GameEvaluation.ENUM_GameEvaluation_1:
					MotionAnimation = "108_cheer";
                    outcomeLevel.text = SentenceManager.GetSystemSentence(10007);
                    m_outcomeLevel.spriteName = "WorkResults_10007";
                    break;
                case ENUM_GameEvaluation.ENUM_GameEvaluation_2:
					MotionAnimation = "108_cheer";
                    outcomeLevel.text = SentenceManager.GetSystemSentence(10008);
                    m_outcomeLevel.spriteName = "WorkResults_10008";
                    break;
                case ENUM_GameEvaluation.ENUM_GameEvaluation_3:
					MotionAnimation = "108_cheer";
                    outcomeLevel.text = SentenceManager.GetSystemSentence(10009);
                    m_outcomeLevel.spriteName = "WorkResults_10009";
                    break;
            }

            outcomeLevel.gameObject.SetActive(true);
            m_outcomeLevel.gameObject.SetActive(true);
            SWDApplication.instance.avatarSystem.ChangeWorkModel(SWDApplication.instance.avatarSystem.currentWorkModelType, MotionAnimation);
            activeUpdate = false;
        }

        #region 整合結算顯示方式

        // Timed result page: once InitWorkInfo starts it, each step runs after one second and
        // resets the timer. SetupInfo, OpenReward and OpenEvaluation therefore follow one second
        // apart, until OpenEvaluation clears m_IsStarOpenPage.
        if (m_IsStarOpenPage)
        {
            m_InfoPageTime += Time.deltaTime;
            if (m_InfoPageTime >= 1.0f)
            {
                if (e_ResultType == ResultType.SetupInfo)
                {
                    SetupWorkInfo();
                }
                else if (e_ResultType == ResultType.OpenReward)
                {
                    OpenReward();
                }
                else if (e_ResultType == ResultType.OpenEvaluation)
                {
                    OpenEvaluation();
                }
            }
        }

        #endregion

        if (activeStarShow)
        {
            startShowCount += Time.deltaTime;
            // Stars open every 0.6 s. MiniGameRateOri and MiniGameRate preset the counter to 1.0,
            // so the first star opens on the next frame.
            if (startShowCount >= 0.6f)
            {
                StarOpen();
            }
        }
    }

    /// <summary>
    /// Starts the first star pass from the original evaluation. It only turns on when there is at
    /// least one star to show and at least one star object.
    /// </summary>
    void InitStarEffect()
    {
        startShowCount = 0.0f;
        starMax = MiniGameRateOri();
        int initStar = starMax;

        if ((starMax > 0) && (rateStars.Length > 0))
        {
            activeStarShow = true;
        }
    }

    void StarOpen()
    {
        startShowCount = 0.0f;
        // Guards against a pass whose target is already reached, for example when the final
        // evaluation gives fewer stars than the original pass already opened.
        if (starCount >= starMax)
        {
            activeStarShow = false;
            return;
        }

        AudioSource audio = rateStars[starCount].GetComponent<AudioSource>();
        if (audio != null)
        {
            // Each star's own AudioSource is set to the current effect volume before the star is
            // activated.
            audio.volume = SWDApplication.instance.soundSetting.GetSEVolume();
        }

        rateStars[starCount].SetActive(true);
        starCount += 1;
        if (starCount >= starMax)
        {
            activeStarShow = false;
        }
    }

    IEnumerator Finished()
    {
        yield return new WaitForSeconds(0.8f);
        // Function switch 32 picks the reward UI: value 0 opens m_RewardManager and any other
        // value opens m_RewardManager_New. The same choice appears in OpenReward and
        // EnableAbilityUpView.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_32) == 0)
        {
            if (m_RewardManager != null)
            {
                m_RewardManager.OpenUI(itemGUIDs, itemCounts);
            }
        }
        else
        {
            if (m_RewardManager_New != null)
            {
                m_RewardManager_New.OpenUI(itemGUIDs, itemCounts);
            }
        }
        yield return new WaitForSeconds(0.3f);
        okButton.SetActive(true);
    }

    /// <summary>
    /// Entry point for work results. It sets m_Executing even when the work GUID is not found, and
    /// it asks Work_PressureDetect for its result whenever that component is present. The panel
    /// itself is only filled and shown when the table lookup succeeds.
    /// </summary>
    public void SetWorkExcuteInfo(bool active)
    {
        m_Executing = true;

        int workGUID = SWDApplication.instance.tempDataSystem.selectedWorkGUID;
        S_WageEarners_Tmp tempWage = GameDataDB.WageEarnersDB.GetData(workGUID);
        if (tempWage != null)
        {
            excuteLabel.text = tempWage.JobsName;

            UIAtlas tempAtlas = ResourceManager.Instance.GetUI("Action_BaseMap");
            if (tempAtlas != null)
            {
                excuteSprite.atlas = tempAtlas;
                excuteSprite.spriteName = tempWage.JobsBase;
                Debug.LogWarning("Atlas : " + tempWage.JobsBase);
            }
            else
            {
                Debug.LogWarning("Atlas Null : " + tempWage.JobsBase);
            }

            UI_TranslateGameObject m_TempTranslate = gameObject.GetComponent<UI_TranslateGameObject>();
            if (m_TempTranslate != null)
            {
                // Restores the positions saved at Start and then copies them back, so the panel
                // enters from the same place on each run even after EndExcute changed them.
                m_TempTranslate.startPosition = new Vector2(defaultStart.x, defaultStart.y);
                m_TempTranslate.endPosition = new Vector2(defaulEnd.x, defaulEnd.y);
                m_TempTranslate.ActiveTranslate(false);

                defaultStart = m_TempTranslate.startPosition;
                defaulEnd = m_TempTranslate.endPosition;
            }

            outcomeLevel.gameObject.SetActive(false);
            m_outcomeLevel.gameObject.SetActive(false);

            gameObject.SetActive(true);

            // Remembers which path was taken; OnExecuteSuccess uses it to choose between the short
            // active path and the full star sequence.
            m_Activity = active;
            if (active)
            {
                StartCoroutine(ShowWorkModel());
            }
        }

        if (m_Detect == null)
        {
            m_Detect = GetComponent<Work_PressureDetect>();
        }
        if (m_Detect != null)
        {
            m_Detect.Result();
        }
    }

    /// <summary>
    /// Notice counterpart of SetWorkExcuteInfo: the label comes from the notice table and the icon
    /// from the notice type table. A missing notice type leaves the previous icon in place.
    /// </summary>
    public void SetNoticeExcuteInfo(bool active)
    {
        m_Executing = true;

        int noticeGUID = SWDApplication.instance.tempDataSystem.selectedNoticeGUID;
        S_Notice_Tmp tempWage = GameDataDB.NoticeDB.GetData(noticeGUID);
        if (tempWage != null)
        {
            excuteLabel.text = tempWage.Name;
            S_NoticeType_Tmp tempNoticeType = GameDataDB.NoticeTypeDB.GetData(tempWage.Type);
            if (tempNoticeType != null)
            {
                UIAtlas tempAtlas = ResourceManager.Instance.GetUI("Action_BaseMap");
                if (tempAtlas != null)
                {
                    excuteSprite.atlas = tempAtlas;
                    excuteSprite.spriteName = tempNoticeType.NoticeBase;
                    Debug.LogWarning("Atlas : " + tempNoticeType.NoticeBase);
                }
                else
                {
                    Debug.LogWarning("Atlas Null : " + tempNoticeType.NoticeBase);
                }
            }

            UI_TranslateGameObject m_TempTranslate = gameObject.GetComponent<UI_TranslateGameObject>();
            if (m_TempTranslate != null)
            {
                m_TempTranslate.startPosition = new Vector2(defaultStart.x, defaultStart.y);
                m_TempTranslate.endPosition = new Vector2(defaulEnd.x, defaulEnd.y);
                m_TempTranslate.ActiveTranslate(false);

                defaultStart = m_TempTranslate.startPosition;
                defaulEnd = m_TempTranslate.endPosition;
            }

            outcomeLevel.gameObject.SetActive(false);
            m_outcomeLevel.gameObject.SetActive(false);

            gameObject.SetActive(true);

            m_Activity = active;
            if (active)
            {
                StartCoroutine(ShowWorkModel());
            }
        }

        if (m_Detect == null)
        {
            m_Detect = GetComponent<Work_PressureDetect>();
        }
        if (m_Detect != null) {
            m_Detect.Result();
        }
    }

    /// <summary>
    /// Waits 0.6 s before enabling the work avatar and letting Update watch for its animation to
    /// finish.
    /// </summary>
    IEnumerator ShowWorkModel()
    {
        yield return new WaitForSeconds(0.6f);
        SWDApplication.instance.avatarSystem.SetWorkAvatarEnable(true);
        activeUpdate = true;
    }

    /// <summary>
    /// On the active path, only the pressure result is refreshed and the extra info shown.
    /// Otherwise the full result sequence is started as a coroutine on SWDApplication.
    /// </summary>
    public void OnExecuteSuccess(bool iNewPersonalBest)
    {
        if (m_Activity)
        {
            if (m_Detect != null)
            {
                m_Detect.Result();
            }
            otherInfo.SetActive(true);
        }
        else
        {
            SWDApplication.instance.StartCoroutine(EnableAbilityUpView(iNewPersonalBest));
        }
    }

    public void OnExecuteFailure()
    {
        // Failures that arrive outside a run, before a Set...ExcuteInfo call or after EndExcute,
        // are ignored.
        if (!m_Executing)
        {
            return;
        }

        if (uiLabConnectionError != null)
        {
            uiLabConnectionError.text = SentenceManager.GetSystemSentence(10109);
        }

        // The error text and the OK button are shown together, just as the success paths end by
        // showing okButton.
        okButton.SetActive(true);
    }

    /// <summary>
    /// With a UI_TranslateGameObject, the panel slides from its end position to its start position
    /// mirrored on x, unless onlyDetail is set, and the detail board's translate is started with
    /// true. Without that component the panel is simply hidden. In both cases the error text is
    /// cleared and m_Executing is reset.
    /// </summary>
    public void EndExcute(bool onlyDetail)
	{
		UI_TranslateGameObject m_TempTranslate = gameObject.GetComponent<UI_TranslateGameObject>();
		if(m_TempTranslate != null)
		{
			if(!onlyDetail)
			{
				m_TempTranslate.startPosition = new Vector2(defaulEnd.x, defaulEnd.y);
				m_TempTranslate.endPosition = new Vector2(-defaultStart.x, defaultStart.y);
				m_TempTranslate.ActiveTranslate(false);
			}
            updetailBoard.GetComponent<UI_TranslateGameObject>().ActiveTranslate(true);
            SWDApplication.UniDebug("EndExcute Success");
		}
		else
		{
			gameObject.SetActive(false);
		}

        if (uiLabConnectionError != null)
        {
            uiLabConnectionError.text = string.Empty;
        }

        m_Executing = false;
    }

    /// <summary>
    /// Maps original evaluations 0 to 3 to that many stars and any other value to 0. Resetting
    /// starCount makes the first pass begin at the first star.
    /// </summary>
    int MiniGameRateOri()
    {
        starCount = 0;
        startShowCount = 1.0f;

        int _starMax = 0;

        switch (SWDApplication.instance.noticeSystem.oriGameEvaluation)
        {
            case ENUM_GameEvaluation.ENUM_GameEvaluation_0:
                _starMax = 0;
                break;
            case ENUM_GameEvaluation.ENUM_GameEvaluation_1:
                _starMax = 1;
                break;
            case ENUM_GameEvaluation.ENUM_GameEvaluation_2:
                _starMax = 2;
                break;
            case ENUM_GameEvaluation.ENUM_GameEvaluation_3:
                _starMax = 3;
                break;
        }

        return _starMax;
    }

    /// <summary>
    /// Same mapping for the final evaluation, but starCount is kept, so the second pass only opens
    /// the stars beyond those the first pass already showed.
    /// </summary>
    int MiniGameRate()
    {
        startShowCount = 1.0f;

        int _starMax = 0;

        switch (SWDApplication.instance.noticeSystem.gameEvaluation)
        {
            case ENUM_GameEvaluation.ENUM_GameEvaluation_0:
                _starMax = 0;
                break;
            case ENUM_GameEvaluation.ENUM_GameEvaluation_1:
                _starMax = 1;
                break;
            case ENUM_GameEvaluation.ENUM_GameEvaluation_2:
                _starMax = 2;
                break;
            case ENUM_GameEvaluation.ENUM_GameEvaluation_3:
                _starMax = 3;
                break;
        }

        return _starMax;
    }

    #region 整合結算顯示方式

    /// <summary>
    /// Starts the timed page variant. It resets the timer, shows the mini-game info and, when
    /// helpers exist, runs the score step without waiting for it; Update takes over from SetupInfo.
    /// </summary>
    private void InitWorkInfo(bool iNewPersonalBest)
    {
        m_InfoPageTime = 0.0f;
        m_IsStarOpenPage = true;
        m_IsNewPersonalBest = iNewPersonalBest;

        updetailBoard.GetComponent<Work_SetupWorkInfo>().SetAbilityChangeValue();
        miniGameInfo.SetActive(true);
        if (SWDApplication.instance.noticeSystem.friendHelpUI.HaveHelpers() != 0)
        {
            Work_SetupWorkInfo workInfo = updetailBoard.GetComponent<Work_SetupWorkInfo>();
            if (workInfo != null)
            {
                SWDApplication.instance.StartCoroutine(workInfo.ScoreStep(
                        SWDApplication.instance.noticeSystem.scoreGet,
                        SWDApplication.instance.noticeSystem.bonusScoreGet,
                        0.5f
                ));
            }
        }

        e_ResultType = ResultType.SetupInfo;
    }

    private void SetupWorkInfo()
    {
        m_InfoPageTime = 0.0f;

        AudioClip finishSE = ResourceManager.Instance.GetSound("10_Quest_Finish");

        NewRecordGOSwitch(m_IsNewPersonalBest);

        UI_GetValueWithRoleData.isPauseAdd = false;
        updetailBoard.GetComponent<Work_SetupWorkInfo>().JumpLabelEffect();

        updetailBoard.SetActive(true);
        if (finishSE != null)
        {
            SWDApplication.instance.soundSetting.PlayEffectSound(finishSE, 1.0f);
        }

        e_ResultType = ResultType.OpenReward;
    }

    private void OpenReward()
    {
        m_InfoPageTime = 0.0f;

        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_32) == 0)
        {
            if (m_RewardManager != null)
            {
                m_RewardManager.OpenUI(itemGUIDs, itemCounts);
            }
        }
        else
        {
            if (m_RewardManager_New != null)
            {
                m_RewardManager_New.OpenUI(itemGUIDs, itemCounts);
            }
        }

        e_ResultType = ResultType.OpenEvaluation;
    }

    /// <summary>
    /// Loads the saved notice evaluations, stores the final evaluation under the selected notice
    /// GUID, shows OK and stops the timed page.
    /// </summary>
    private void OpenEvaluation()
    {
        m_InfoPageTime = 0.0f;

        ClientEvaluation evaluationData = new ClientEvaluation();
        evaluationData.GetSavaData(ENUM_RolePrefsString.NoticeEvaluation);

        List<int> workGUIDs = SWDApplication.instance.roleSystem.GetNoticeGUIDs();

        evaluationData.SetEvaluation(SWDApplication.instance.tempDataSystem.selectedNoticeGUID, SWDApplication.instance.noticeSystem.gameEvaluation);
        okButton.SetActive(true);

        m_IsStarOpenPage = false;
    }

    /// <summary>
    /// Full result sequence with fixed waits. Example: original evaluation 1 and final 3 give a 0.5
    /// s wait, star one, a 1.2 s wait, the helper score step if any, and 0.3 s. Stars two and three
    /// then open over a (3 − 1) × 0.6 + 0.6 = 1.8 s wait. Next come the detail board and sound, 0.8
    /// s, the rewards, 0.3 s, and finally the saved evaluation and the OK button.
    /// </summary>
    IEnumerator EnableAbilityUpView(bool iNewPersonalBest)
    {
        AudioClip finishSE = ResourceManager.Instance.GetSound("10_Quest_Finish");

        yield return new WaitForSeconds(0.5f);
        updetailBoard.GetComponent<Work_SetupWorkInfo>().SetAbilityChangeValue();
        miniGameInfo.SetActive(true);
        starMax = MiniGameRateOri();
        int initStar = starMax;
        if ((starMax > 0) && (rateStars.Length > 0))
        {
            activeStarShow = true;
        }
        // Each star takes 0.6 s, plus 0.6 s more after the last one.
        yield return new WaitForSeconds(starMax * 0.6f + 0.6f);
        if (SWDApplication.instance.noticeSystem.friendHelpUI.HaveHelpers() != 0)
        {
            Work_SetupWorkInfo workInfo = updetailBoard.GetComponent<Work_SetupWorkInfo>();
            if (workInfo != null)
            {
                // Unlike InitWorkInfo, this waits for the helper score step to finish before the
                // second star pass.
                yield return SWDApplication.instance.StartCoroutine(workInfo.ScoreStep(
                        SWDApplication.instance.noticeSystem.scoreGet,
                        SWDApplication.instance.noticeSystem.bonusScoreGet,
                        0.5f
                ));
            }
        }
        yield return new WaitForSeconds(0.3f);
        starMax = MiniGameRate();
        if ((starMax > 0) && (rateStars.Length > 0))
        {
            activeStarShow = true;
        }
        yield return new WaitForSeconds((starMax - initStar) * 0.6f + 0.6f);

        NewRecordGOSwitch(iNewPersonalBest);

        UI_GetValueWithRoleData.isPauseAdd = false;
        updetailBoard.GetComponent<Work_SetupWorkInfo>().JumpLabelEffect();

        updetailBoard.SetActive(true);
        if (finishSE != null)
        {
            SWDApplication.instance.soundSetting.PlayEffectSound(finishSE, 1.0f);
        }
        yield return new WaitForSeconds(0.8f);

        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_32) == 0)
        {
            if (m_RewardManager != null)
            {
                m_RewardManager.OpenUI(itemGUIDs, itemCounts);
            }
        }
        else
        {
            if (m_RewardManager_New != null)
            {
                m_RewardManager_New.OpenUI(itemGUIDs, itemCounts);
            }
        }
        yield return new WaitForSeconds(0.3f);

        ClientEvaluation evaluationData = new ClientEvaluation();
        evaluationData.GetSavaData(ENUM_RolePrefsString.NoticeEvaluation);
        List <int> workGUIDs = SWDApplication.instance.roleSystem.GetNoticeGUIDs();
        evaluationData.SetEvaluation(SWDApplication.instance.tempDataSystem.selectedNoticeGUID, SWDApplication.instance.noticeSystem.gameEvaluation);
        okButton.SetActive(true);
    }

    #endregion

    #region NewRecord

    /// <summary>
    /// Optional marker shown when iNewPersonalBest is true; NewRecordGOSwitch skips it when it is
    /// unassigned.
    /// </summary>
    [SerializeField] private GameObject m_NewRecordGO = null;

    private void NewRecordGOSwitch(bool sw)
    {
        if (m_NewRecordGO != null)
        {
            m_NewRecordGO.SetActive(sw);
        }
    }

    #endregion

	/// <summary>
	/// m_InfoPageTime and m_IsStarOpenPage drive the timed page in Update, and m_IsNewPersonalBest
	/// carries InitWorkInfo's flag over to SetupInfo.
	/// </summary>
	private float	m_InfoPageTime = 0.0f;
	
	private bool	m_Activity = false;
	/// <summary>
	/// True from a Set...ExcuteInfo call until EndExcute; gates OnExecuteFailure.
	/// </summary>
	private bool	m_Executing = false;
	private bool	m_IsStarOpenPage = false;
	private bool	m_IsNewPersonalBest = false;
}
