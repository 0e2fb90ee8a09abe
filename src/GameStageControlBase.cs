/*
 * Provides the shared frame for stage mini-games. A stage prefab's IGameStage component is started
 * through StartExecute, which builds or reuses the game UI and loads the stage row. It then sets
 * the pass score, rule ID, picture info, ability-based baseScore and helper face. Subclasses
 * change currScore during play. Update eases the displayed score toward currScore, and TimeOut
 * hands OnGameFinished to the UI, which grades the score and reports it through the callback. The
 * static GameStageSystem.isActivityStage must be set before StartExecute, because it selects the
 * rule block, the pass-score and baseScore adjustments and the helper display.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameStageLevelBase
{
    #region Public
    // 正面球出現機率表
    [SerializeField]
    protected GameEffectBallSwitch[] m_PositiveSwitch;
    // 負面球出現機率表
    [SerializeField]
    protected GameEffectBallSwitch[] m_NegativeSwitch;
    // 縮短搜集時間
    [SerializeField]
    protected float m_EffectAddLessTime = 2f;
    // 加減
    [SerializeField]
    protected int m_EffectAddLessScore = 2;
    // 倍率
    [SerializeField]
    protected float m_EffectMultiple = 2f;
    // 倍率時間
    [SerializeField]
    protected float m_EffectMultipleTime = 2f;
    #endregion
}

/// <summary>
/// Base component of every stage. Concrete stages must implement the two anchor getters, item use
/// and quitting, and they drive currScore while playing.
/// </summary>
public abstract class IGameStage : MonoBehaviour
{
    /// <summary>
    /// Fallback baseScore when the stage row flags no ability above 0.
    /// </summary>
    protected const int DEFAULT_SCORE = 100;
    [SerializeField]
    protected EGameStageType m_StageType;
    public string actName { get; set; }
    public string idleName { get; set; }
    /// <summary>
    /// The caller's completion callback. OnGameFinished and the missing-UI-prefab exit in
    /// StartExecute invoke it.
    /// </summary>
    protected GameStageSystem.OnStageFinished onFinished;
    /// <summary>
    /// Created once per instance by StartExecute and parented under this stage. It stays null if
    /// the prefab lacks GameStageUIManager, and the guarded UI calls then do nothing.
    /// </summary>
    protected GameStageUIManager uiManager;
    protected int currScore;
    /// <summary>
    /// The score currently shown in the UI. Update steps it toward currScore, so score changes
    /// count up or down instead of jumping.
    /// </summary>
    private int m_CurrShowScore;
    protected bool isPlaying;
    /// <summary>
    /// The score needed for grade 1. The UI thresholds and the grade bands sit at 1x, 2x and 3x
    /// this value.
    /// </summary>
    protected int passScore;
    protected bool isPause;
    protected bool isFirst;
    /// <summary>
    /// Stage time copied from the stage row. It keeps its previous value when no row is found.
    /// </summary>
    protected int tmpTime;

    /// <summary>
    /// Average of the relevant role abilities once StartExecute has run with a stage row; it stays
    /// 10 otherwise.
    /// </summary>
    protected int baseScore = 10;

    /// <summary>
    /// Must run before play. It can run again on the same instance, in which case the UI created
    /// the first time is reused and only the values below are refreshed.
    /// </summary>
    public virtual void StartExecute(GameStageSystem.OnStageFinished onFinished, int stageGuid, int executeTimes)
    {
        this.onFinished = onFinished;

        if (uiManager == null)
        {
            // 載入遊戲UI
            GameObject bubbleUIPrefab = ResourceManager.Instance.GetGameObjectPrefab("BubbleUIManager_New");

            if (bubbleUIPrefab == null)
            {
                SWDApplication.UniErrorDebug("ERROR:沒有小遊戲介面預製物!");
                // Reports a grade 0 failure with score 0 and isPass false, skipping every other
                // step of setup.
                if (onFinished != null) onFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_0, 0, false, null);
                return;
            }

            GameObject tmpObj = Instantiate(bubbleUIPrefab) as GameObject;
            // Parenting under the stage makes the UI share the stage's lifetime. Assigning
            // transform.parent keeps the world scale, so the local scale is reset to 1 afterwards.
            tmpObj.transform.parent = transform;
            tmpObj.transform.localScale = Vector3.one;

            uiManager = tmpObj.GetComponent<GameStageUIManager>();

            // Gives the UI a back-reference to this stage for its own calls into it.
            if (uiManager != null)
                uiManager.SetGameStage(this);
        }

        // 取得主要資料
        S_Stage_Tmp allData = GameDataDB.StageDB.GetData(stageGuid);

        // 創建資料初始化
        if (allData != null)
        {
            // The first-run flag is stored under the role combination key plus the stage name, so
            // each stage keeps its own flag. A loaded 0 marks a first run, after which 1 is saved.
            string createSaveKey = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsInt.GameFirstFlag_.ToString()) + allData.Name;
            int iGameFirstFlag = SWDApplication.instance.gsScript.LoadUserPrefInt(createSaveKey);
            isFirst = iGameFirstFlag == 0 ? true : false;
            // 第一次創建
            if (isFirst)
            {
                SWDApplication.instance.gsScript.SaveUserPrefInt(createSaveKey, 1);
            }
        }
        isFirst = true;

        // 取得遊戲時間
        if (allData != null)
            tmpTime = allData.Time;

        // 取得過關需要的分數
        if (allData != null)
            passScore = allData.Score;
        else
            passScore = 99;

        // With no stage row passScore is 99. For work stages it then shifts by (executeTimes minus
        // define 2001) times define 2002. The shift is zero when executeTimes equals define 2001
        // and changes linearly with each run beyond or below that. GameStageSystem passes the
        // job's finish count as executeTimes.
        if (!GameStageSystem.isActivityStage)
        {
            passScore += (executeTimes - SentenceManager.GetDefineValueInt(2001)) * SentenceManager.GetDefineValueInt(2002);
        }

        // 設定UI數值

        // 設定過關分數
        if (uiManager != null) uiManager.SetPassScore(new int[] { passScore * 3, passScore * 2, passScore });

        // 設定目前分數
        currScore = 0;
        if (uiManager != null)
        {
            uiManager.SetCurrScore(currScore);
            // The bar is measured against 3x passScore, the top grade. For example, passScore 200
            // and a score of 150 show 0.25. A passScore of 0 makes this a float 0 / 0, which
            // yields NaN and does not throw.
            uiManager.SetCurrScorePercent((float)currScore / (float)(passScore * 3));
        }


        //開啟遊戲介面
        if (uiManager != null && allData != null)
        {
            // 設定遊戲規則
            int rule = 0;

            // Activity stages take their rules from the 4000 block and work stages from the 2000
            // block. This block runs only when allData was found.
            bool isAlive = GameStageSystem.isActivityStage;
            if (isAlive == false)
            {
                // Known names map straight to 2001–2030. Any other name, Game008 included, falls
                // to the default, which adds whatever S_Tools.StringToInt returns for the whole
                // name to 2000.
                switch (allData.Name)
                {
                    case "Game001":
                        rule = 2001;
                        break;
                    case "Game002":
                        rule = 2002;
                        break;
                    case "Game003":
                        rule = 2003;
                        break;
                    case "Game004":
                        rule = 2004;
                        break;
                    case "Game005":
                        rule = 2005;
                        break;
                    case "Game006":
                        rule = 2006;
                        break;
                    case "Game007":
                        rule = 2007;
                        break;
                    case "Game009":
                        rule = 2009;
                        break;
                    case "Game010":
                        rule = 2010;
                        break;
                    case "Game011":
                        rule = 2011;
                        break;
                    case "Game012":
                        rule = 2012;
                        break;
                    case "Game013":
                        rule = 2013;
                        break;
                    case "Game014":
                        rule = 2014;
                        break;
                    case "Game015":
                        rule = 2015;
                        break;
                    case "Game016":
                        rule = 2016;
                        break;
                    case "Game017":
                        rule = 2017;
                        break;
                    case "Game018":
                        rule = 2018;
                        break;
                    case "Game019":
                        rule = 2019;
                        break;
                    case "Game020":
                        rule = 2020;
                        break;
                    case "Game021":
                        rule = 2021;
                        break;
                    case "Game022":
                        rule = 2022;
                        break;
                    case "Game023":
                        rule = 2023;
                        break;
                    case "Game024":
                        rule = 2024;
                        break;
                    case "Game025":
                        rule = 2025;
                        break;
                    case "Game026":
                        rule = 2026;
                        break;
                    case "Game027":
                        rule = 2027;
                        break;
                    case "Game028":
                        rule = 2028;
                        break;
                    case "Game029":
                        rule = 2029;
                        break;
                    case "Game030":
                        rule = 2030;
                        break;
                    default:
                        rule = 2000;
                        rule += S_Tools.StringToInt(allData.Name);
                        break;
                }
            }
            else if (isAlive == true)
            {
                // Same mapping in the 4000 block, with Game008 listed and Game101–Game130 mapped
                // to 4101–4130. Unmatched names add S_Tools.StringToInt of the name to 4000.
                switch (allData.Name)
                {
                    case "Game001":
                        rule = 4001;
                        break;
                    case "Game002":
                        rule = 4002;
                        break;
                    case "Game003":
                        rule = 4003;
                        break;
                    case "Game004":
                        rule = 4004;
                        break;
                    case "Game005":
                        rule = 4005;
                        break;
                    case "Game006":
                        rule = 4006;
                        break;
                    case "Game007":
                        rule = 4007;
                        break;
                    case "Game008":
                        rule = 4008;
                        break;
                    case "Game009":
                        rule = 4009;
                        break;
                    case "Game010":
                        rule = 4010;
                        break;
                    case "Game011":
                        rule = 4011;
                        break;
                    case "Game012":
                        rule = 4012;
                        break;
                    case "Game013":
                        rule = 4013;
                        break;
                    case "Game014":
                        rule = 4014;
                        break;
                    case "Game015":
                        rule = 4015;
                        break;
                    case "Game016":
                        rule = 4016;
                        break;
                    case "Game017":
                        rule = 4017;
                        break;
                    case "Game018":
                        rule = 4018;
                        break;
                    case "Game019":
                        rule = 4019;
                        break;
                    case "Game020":
                        rule = 4020;
                        break;
                    case "Game021":
                        rule = 4021;
                        break;
                    case "Game022":
                        rule = 4022;
                        break;
                    case "Game023":
                        rule = 4023;
                        break;
                    case "Game024":
                        rule = 4024;
                        break;
                    case "Game025":
                        rule = 4025;
                        break;
                    case "Game026":
                        rule = 4026;
                        break;
                    case "Game027":
                        rule = 4027;
                        break;
                    case "Game028":
                        rule = 4028;
                        break;
                    case "Game029":
                        rule = 4029;
                        break;
                    case "Game030":
                        rule = 4030;
                        break;
                    case "Game101":
                        rule = 4101;
                        break;
                    case "Game102":
                        rule = 4102;
                        break;
                    case "Game103":
                        rule = 4103;
                        break;
                    case "Game104":
                        rule = 4104;
                        break;
                    case "Game105":
                        rule = 4105;
                        break;
                    case "Game106":
                        rule = 4106;
                        break;
                    case "Game107":
                        rule = 4107;
                        break;
                    case "Game108":
                        rule = 4108;
                        break;
                    case "Game109":
                        rule = 4109;
                        break;
                    case "Game110":
                        rule = 4110;
                        break;
                    case "Game111":
                        rule = 4111;
                        break;
                    case "Game112":
                        rule = 4112;
                        break;
                    case "Game113":
                        rule = 4113;
                        break;
                    case "Game114":
                        rule = 4114;
                        break;
                    case "Game115":
                        rule = 4115;
                        break;
                    case "Game116":
                        rule = 4116;
                        break;
                    case "Game117":
                        rule = 4117;
                        break;
                    case "Game118":
                        rule = 4118;
                        break;
                    case "Game119":
                        rule = 4119;
                        break;
                    case "Game120":
                        rule = 4120;
                        break;
                    case "Game121":
                        rule = 4121;
                        break;
                    case "Game122":
                        rule = 4122;
                        break;
                    case "Game123":
                        rule = 4123;
                        break;
                    case "Game124":
                        rule = 4124;
                        break;
                    case "Game125":
                        rule = 4125;
                        break;
                    case "Game126":
                        rule = 4126;
                        break;
                    case "Game127":
                        rule = 4127;
                        break;
                    case "Game128":
                        rule = 4128;
                        break;
                    case "Game129":
                        rule = 4129;
                        break;
                    case "Game130":
                        rule = 4130;
                        break;
                    default:
                        rule = 4000;
                        rule += S_Tools.StringToInt(allData.Name);
                        break;
                }
            }

            // Only the numeric ID is passed on. Without a stage row or a UI manager, SetRule is
            // not called at all.
            uiManager.SetRule(rule);


            // 設定圖片資訊
            int gameIndex = int.Parse(allData.Name.Replace("Game", string.Empty));
            string picInfoName = "PicInfo_Game" + gameIndex.ToString("000");
            UIAtlas uiAt = ResourceManager.Instance.GetUI(picInfoName);
            uiManager.SetPictureInfor(picInfoName, uiAt);
        }

        // 設定技能
        if (allData != null)
        {
            // Starts from 0 so the sum covers only the abilities that the stage row flags with a
            // value above 0. Each flagged ability also adds its label and value to the lists, in
            // the fixed order Acting, Song, Manners, Eloquence, Dynamic, Wit, Confidence,
            // Physical.
            baseScore = 0;
            int validSubject = 0;
            List<string> subjectList = new List<string>();
            List<int> subjectValue = new List<int>();

            if (allData.Acting > 0)
            {
                int value = SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Acting);
                baseScore += value;

                validSubject += 1;
                subjectList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Acting));
                subjectValue.Add(value);
            }
            if (allData.Song > 0)
            {
                int value = SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Song);
                baseScore += value;

                validSubject += 1;
                subjectList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Song));
                subjectValue.Add(value);
            }
            if (allData.Manners > 0)
            {
                int value = SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Manners);
                baseScore += value;

                validSubject += 1;
                subjectList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Manners));
                subjectValue.Add(value);
            }
            if (allData.Eloquence > 0)
            {
                int value = SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Eloquence);
                baseScore += value;

                validSubject += 1;
                subjectList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Eloquence));
                subjectValue.Add(value);
            }
            if (allData.Dynamic > 0)
            {
                int value = SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Dynamic);
                baseScore += value;

                validSubject += 1;
                subjectList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Dynamic));
                subjectValue.Add(value);
            }
            if (allData.Wit > 0)
            {
                int value = SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Wit);
                baseScore += value;

                validSubject += 1;
                subjectList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Wit));
                subjectValue.Add(value);
            }
            if (allData.Confidence > 0)
            {
                int value = SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Confidence);
                baseScore += value;

                validSubject += 1;
                subjectList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Confidence));
                subjectValue.Add(value);
            }
            if (allData.Physical > 0)
            {
                int value = SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Physical);
                baseScore += value;

                validSubject += 1;
                subjectList.Add(S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Physical));
                subjectValue.Add(value);
            }

            // Integer average over the flagged abilities, truncated. For example, Acting 150 and
            // Song 95 give 245 / 2 = 122. With no ability flagged, DEFAULT_SCORE of 100 is used.
            if (validSubject > 0)
            {
                baseScore /= validSubject;
            }
            else
            {
                baseScore = DEFAULT_SCORE;
            }

            if (GameStageSystem.isActivityStage == false)
            {
                // For work stages the average is pulled three quarters of the way toward 120. The
                // division is integer and truncates toward zero before CeilToInt sees it. For
                // example, 200 gives 120 + 80 / 4 = 140, 130 gives 120 + 2 = 122, and 100 gives
                // 120 - 5 = 115.
                baseScore = 120 + Mathf.CeilToInt((baseScore - 120) / 4);
            }

            // The two arrays stay index-aligned, so label i belongs to value i.
            if (uiManager != null) uiManager.SetAbilityUI(subjectList.ToArray(), subjectValue.ToArray());
        }

        // 設定求助能力(★有打開求助介面，設定第1關的支援，沒有打開的話顯示單獨作戰)
        if (GameStageSystem.isActivityStage == false)
        {
            // Work stages take the helper from the friend-help UI. With no such UI, or in the solo
            // state, no helper is shown. A friend is looked up by iHelpRoleID in the player's
            // friend data and shown if the entry is not null. A careers result passes the helper
            // data as it is. Any other state hits no case and leaves the face unset. Activity
            // stages always show no helper.
            if (SWDApplication.instance.noticeSystem.friendHelpUI != null)
            {
                ENUM_HelpFriendCheck helpState = SWDApplication.instance.noticeSystem.friendHelpUI.HaveHelpers();
                switch (helpState)
                {
                    case ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo:
                        uiManager.SetFriendFace(false, null);
                        break;
                    case ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Friend:
                        S_SocialData temp = SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData[SWDApplication.instance.noticeSystem.friendHelpUI.iHelpRoleID];
                        if (temp == null)
                        {
                            uiManager.SetFriendFace(false, null);
                        }
                        else
                        {
                            // Only the salon ID, hair colour and role name are copied into the
                            // data passed to the UI.
                            HelpFriendData data = new HelpFriendData();
                            data.sSalonID = temp.sSalonID;
                            data.iHairColor = temp.iHairColor;
                            data.strRoleName = temp.strRoleName;

                            uiManager.SetFriendFace(true, data);
                        }
                        break;
                    case ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Careers:
                        uiManager.SetFriendFace(true, SWDApplication.instance.noticeSystem.friendHelpUI.helpers);
                        break;
                }
            }
            else
            {
                uiManager.SetFriendFace(false, null);
            }
        }
        else
        {
            uiManager.SetFriendFace(false, null);
        }

    }

    /// <summary>
    /// Looks up rule text by stage number: work stages use sentence 9000 plus the number, and
    /// activity stages use 9200 plus it. For example, "Game012" gives 9012 or 9212. Parsing throws
    /// on a name that is not "Game" followed by digits.
    /// </summary>
    private string GetRule(string stageName)
    {
        int stageNumber = int.Parse(stageName.Replace("Game", string.Empty));

        bool isAlive = GameStageSystem.isActivityStage;
        if (isAlive == false)
        {
            return SentenceManager.GetSystemSentence(9000 + stageNumber);
        }
        else if (isAlive == true)
        {
            return SentenceManager.GetSystemSentence(9200 + stageNumber);
        }
        return string.Empty;
    }


    /// <summary>
    /// Only sets isPause and forwards to the UI. An override that skips base leaves both unchanged.
    /// </summary>
    public virtual void Pause()
    {
        isPause = true;
        if (uiManager != null) uiManager.Pause();
    }

    public virtual void Resume()
    {
        isPause = false;
        if (uiManager != null) uiManager.Resume();
    }

    /// <summary>
    /// Keeps actName and idleName on the stage because TimeOut later switches the avatar to
    /// idleName. GameStageSystem calls this right after StartExecute, so the UI manager already
    /// exists by then.
    /// </summary>
    public virtual void SetAvatarInfor(string workName, string actName, string idleName, string sprName, UIAtlas uiAt = null)
    {
        this.actName = actName;
        this.idleName = idleName;
        if (uiManager != null)
            uiManager.SetAvatarInfor(workName, actName, idleName, sprName, uiAt);
    }

    /// <summary>
    /// Grades currScore in bands of passScore: below 1x is grade 0, below 2x grade 1, below 3x
    /// grade 2, and otherwise grade 3. For example, with passScore 200 a score of 450 gives grade 2
    /// and 600 gives grade 3. With passScore 0, any non-negative score gets grade 3.
    /// </summary>
    protected ENUM_GameEvaluation GetEvaluation()
    {
        if (currScore < passScore) return ENUM_GameEvaluation.ENUM_GameEvaluation_0;
        if (currScore < (passScore * 2)) return ENUM_GameEvaluation.ENUM_GameEvaluation_1;
        if (currScore < (passScore * 3)) return ENUM_GameEvaluation.ENUM_GameEvaluation_2;
        return ENUM_GameEvaluation.ENUM_GameEvaluation_3;
    }

    /// <summary>
    /// Reports the grade and currScore with isPass true, whatever the grade.
    /// </summary>
    protected void OnGameFinished()
    {
        ENUM_GameEvaluation tmpType = GetEvaluation();

        if (onFinished != null)
            onFinished(tmpType, currScore, true, null);
    }

    /// <summary>
    /// Ends play. The grade is reported only when the UI invokes the OnGameFinished callback it
    /// receives through GameFinished. With uiManager null, only isPlaying is cleared.
    /// </summary>
    protected virtual void TimeOut()
    {
        isPlaying = false;

        if (uiManager != null)
        {
            uiManager.isTimeOut = true;
            uiManager.TimeOutMaskSwitch(true);
            uiManager.SetAvatarActive(idleName);
            uiManager.GameFinished(OnGameFinished);
        }
    }

    public delegate void OnGameStart();
    /// <summary>
    /// Counts down by 30 per second. Each time it reaches 0, one score step is taken and it resets
    /// to 1, giving about 30 steps a second but never more than one per frame. At 60 fps each frame
    /// subtracts about 0.5, so a step comes every second frame.
    /// </summary>
    private float m_StepScoreTimer = 1f;
    protected virtual void Update()
    {

        if (m_CurrShowScore != currScore)
        {
            m_StepScoreTimer -= Time.deltaTime * 30f;
            if (m_StepScoreTimer <= 0f)
            {
                m_StepScoreTimer = 1f;
                int value = 0;
                // The step size follows the remaining gap and never exceeds it, so the shown score
                // never overshoots. For example, shown 0 against 500 steps +111, and the gap of
                // 389 gives another +111. The steps then shrink down to ±1 once the gap is 4 or
                // less. Decreases count down the same way with negative steps.
                int diff = Mathf.Abs(m_CurrShowScore - currScore);
                if (diff > 1000)
                {
                    value = m_CurrShowScore < currScore ? 333 : -333;
                }
                else if (diff > 333)
                {
                    value = m_CurrShowScore < currScore ? 111 : -111;
                }
                else if (diff > 111)
                {
                    value = m_CurrShowScore < currScore ? 37 : -37;
                }
                else if (diff > 37)
                {
                    value = m_CurrShowScore < currScore ? 12 : -12;
                }
                else if (diff > 12)
                {
                    value = m_CurrShowScore < currScore ? 4 : -4;
                }
                else if (diff > 4)
                {
                    value = m_CurrShowScore < currScore ? 2 : -2;
                }
                else
                {
                    value = m_CurrShowScore < currScore ? 1 : -1;
                }
                m_CurrShowScore += value;
                if (uiManager != null)
                {
                    uiManager.SetCurrScore(m_CurrShowScore);
                    // The bar follows the shown score, not currScore, on the same 3x passScore
                    // scale.
                    uiManager.SetCurrScorePercent((float)m_CurrShowScore / (float)(passScore * 3));
                }
            }
        }
    }

    public abstract Transform GetFixedTranParent();
    public abstract Transform GetCamPathParent();

    /// <summary>
    /// Item use and quitting are left entirely to the concrete stage; the base keeps no state for
    /// them.
    /// </summary>
    public abstract void OnUseItem(int itemIndex);
    public abstract void OnQuit();

}
