/*
 * Runs the shared flow of a festival mini-game's UI. The four border panels fade in, a numbered
 * countdown plays, then the START picture shows, and finally the subclass's Play starts the game.
 * While the game runs it plays sounds, spawns score and break effects, fills the progress and
 * pass-score labels, and pairs Pause and Resume around the rule help. When a fade ends with false,
 * the pool is unloaded, the object is destroyed and m_OnFinished gets the evaluation and player
 * score. AtlasHandler and SetStopwatchParent let a subclass re-skin every sprite and build a
 * stopwatch for the stage.
 */
using UnityEngine;

public abstract class GameSpecialUIManager : MonoBehaviour
{
    /// <summary>
    /// Pool key used by CreateBreakEffect to fetch a pooled break effect.
    /// </summary>
    protected const string BREAK_EFFECT_NAME = "BubbleBoom";


    /// <summary>
    /// AtlasHandler calls Endow on this tool after re-skinning the sprites; it may be left unset.
    /// </summary>
    [SerializeField]
    protected UI_CollectTool m_CollectTool;

    [SerializeField]
    protected UISprite m_ComboObj;

    /// <summary>
    /// Shown by the countdown once the numbers run out; StartGameShowFinish hides it again and
    /// starts play.
    /// </summary>
    [SerializeField]
    protected UISprite m_StartObj;

    /// <summary>
    /// 目前遊戲階段
    /// </summary>
    protected EStage m_CurrStage;

    /// <summary>
    /// 暫停遊戲
    /// </summary>
    protected bool m_IsPause;

    /// <summary>
    /// 介面:上
    /// </summary>
    [SerializeField]
    protected GameObject m_UIManagerTop;

    /// <summary>
    /// 介面:下
    /// </summary>
    [SerializeField]
    protected GameObject m_UIManagerBottom;

    /// <summary>
    /// 介面:右
    /// </summary>
    [SerializeField]
    protected GameObject m_UIManagerRight;

    /// <summary>
    /// 介面:左
    /// </summary>
    [SerializeField]
    protected GameObject m_UIManagerLeft;
    
    /// <summary>
    /// 倒數計時
    /// </summary>
    [SerializeField]
    protected GameObject m_CountdownPrefab;

    /// <summary>
    /// 目前畫面上的倒數計時物件
    /// </summary>
    protected GameObject m_CountdownGO;

    /// <summary>
    /// 規定分數
    /// </summary>
    protected int m_PassScore;

    /// <summary>
    /// 成功物件
    /// </summary>
    [SerializeField]
    protected GameObject m_Complete;

    /// <summary>
    /// 玩家分數
    /// </summary>
    [SerializeField]
    protected UILabel m_UILabScore_Player;

    /// <summary>
    /// 玩家分數
    /// </summary>
    protected int currScore_Player;

    /// <summary>
    /// 看到玩家分數
    /// </summary>
    protected int m_CurrShowScore_Player;
    
    /// <summary>
    /// 分數單跳機制緩衝計時
    /// </summary>
    protected float m_StepScoreTimer_Player = 1f;

    /// <summary>
    /// 破碎特效
    /// </summary>
    protected GameObject m_BreakEffect;

    /// <summary>
    /// 加分音效
    /// </summary>
    protected AudioClip m_AddClip;

    /// <summary>
    /// 扣分音效
    /// </summary>
    protected AudioClip m_LessClip;

    /// <summary>
    /// 提示音效
    /// </summary>
    protected AudioClip m_TipClip;
    
    /// <summary>
    /// 特效基礎座標
    /// </summary>
    [SerializeField]
    protected Transform m_EffectBaseTrans;

    /// <summary>
    /// 玩家加分特效
    /// </summary>
    [SerializeField]
    protected GameObject m_AddSocrePrefab_Player;

    /// <summary>
    /// 玩家扣分特效
    /// </summary>
    [SerializeField]
    protected GameObject m_LessSocrePrefab_Player;

    /// <summary>
    /// 玩家目前分數進度
    /// </summary>
    [SerializeField]
    protected UISlider m_UISldPlayer;

    /// <summary>
    /// 顯示過關分數
    /// </summary>
    [SerializeField]
    protected UILabel[] m_UILabPassScores;

    /// <summary>
    /// 目前使用的碼表
    /// </summary>
    protected IStopwatch m_Stopwatch;

    /// <summary>
    /// 碼表父物件
    /// </summary>
    [SerializeField]
    protected Transform m_StopwatchParent;

	/// <summary>
	/// Invoked only from OnUIFadeFinished on the false path, with GetEvaluation() and
	/// currScore_Player; when it is null nobody is told.
	/// </summary>
	protected GameStageSystem.OnStageFinished m_OnFinished;

    /// <summary>
    /// Entry point that subclasses implement; stageGuid is the kind of id AtlasHandler looks up in
    /// GameDataDB.StageDB.
    /// </summary>
    public abstract void OpenUI(GameStageSystem.OnStageFinished onFinished, int stageGuid);
    
    public enum EHard
    {
        Normal,
        Level_1,
        Level_2,
        Level_3,
    }
    public enum ESoundType
    {
        AddScore,
        LessScore,
        Tip,
    }
    /// <summary>
    /// Of these, only Timeout is tested here, to ignore rule clicks.
    /// </summary>
    protected enum EStage
    {
        Countdown,
        Playing,
        Timeout,
    }
    
    #region Abstract Function

    /// <summary>
    /// Read when the closing fade reports false, to report the result alongside currScore_Player.
    /// </summary>
    protected abstract ENUM_GameEvaluation GetEvaluation();
    /// <summary>
    /// Called once the countdown ends, either straight from OnCountdownFinished or from
    /// StartGameShowFinish after the START picture.
    /// </summary>
    protected abstract void Play();
    /// <summary>
    /// Pause and Resume bracket the help panel: Pause goes to HelperManager.OpenHelper, and
    /// OnRuleClose calls Resume.
    /// </summary>
    public abstract void Pause();
    public abstract void Resume();

    #endregion

    #region Private Property

    /// <summary>
    /// 目前倒數第幾秒
    /// </summary>
    protected int m_CountdownSecond = 3;
    #endregion
    #region Protected Function

    /// <summary>
    /// 播放音效
    /// </summary>
    protected void PlaySound(ESoundType soundType)
    {
        // A soundType not listed below leaves clip null, and that null is still passed on at
        // volume 1.
        AudioClip clip = null;

        switch (soundType)
        {
            case ESoundType.AddScore:
                clip = this.m_AddClip;
                break;
            case ESoundType.LessScore:
                clip = this.m_LessClip;
                break;
            case ESoundType.Tip:
                clip = this.m_TipClip;
                break;
        }
        SWDApplication.instance.soundSetting.PlayEffectSound(clip, 1f);
    }

    /// <summary>
    /// 創建破滅特效
    /// </summary>
    protected void CreateBreakEffect(Vector3 pos)
    {
        // Takes a pooled instance instead of instantiating; when the pool returns null the effect
        // is skipped.
        GameObject go = ObjectPool.GetObject(BREAK_EFFECT_NAME, true);
        if (go != null)
            go.transform.position = pos;
    }

    /// <summary>
    /// 依據活動對應換圖片
    /// </summary>
    protected UIAtlas AtlasHandler(int stageGuid)
    {
        // A missing stage or atlas returns null before any sprite is changed, so the UI keeps its
        // current look.
        S_Stage_Tmp stageTmp = GameDataDB.StageDB.GetData(stageGuid);
        if (stageTmp == null)
            return null;
        
        // 設置節慶infoUI的atlas
        UIAtlas atlas = ResourceManager.Instance.GetUI(stageTmp.BallAtlas);
        if (atlas == null)
            return null;

        // Passing true includes inactive children, so hidden panels are re-skinned too and look
        // right when shown later.
        UISprite[] sprites = GetComponentsInChildren<UISprite>(true);
        if (sprites == null || sprites.Length == 0)
            return atlas;
        
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i] == null)
                continue;

            sprites[i].atlas = atlas;
        }
        
        // Endow runs after the swap, so it sees the new atlas already on the sprites.
        if (m_CollectTool != null)
            m_CollectTool.Endow();
        
        SWDApplication.UniDebug("節慶小遊戲成功替換Atlas! :" + atlas.name);
        return atlas;
    }

    /// <summary>
    /// 設置碼表父級
    /// </summary>
    protected void SetStopwatchParent(string name, float maxSec, UIAtlas atlas)
    {
        // Without a parent nothing is loaded and m_Stopwatch keeps its previous value, so callers
        // must allow it to stay null.
        if (this.m_StopwatchParent == null)
        {
            SWDApplication.UniWarningDebug("Warning:設置碼表失敗，未設置碼表父級物件變量。");
            return;
        }

        GameObject temp = ResourceManager.Instance.GetGameObjectPrefab(name);
        if (temp == null)
        {
            SWDApplication.UniWarningDebug("Warning:設置碼表失敗，找不到碼表，載入防呆用計時器。 " + name);
            // A second lookup is tried as a fallback before giving up.
            temp = ResourceManager.Instance.GetGameObjectPrefab(string.Empty);
        }

        if (temp == null)
        {
            SWDApplication.UniWarningDebug("Warning:設置碼表失敗，找不到碼表，連防呆用的都不見了。");
            return;
        }

        // Local position and scale are reset after parenting, so the clone sits at the parent's
        // origin at unit size whatever the prefab held.
        GameObject go = Instantiate(temp) as GameObject;
        go.transform.parent         = this.m_StopwatchParent;
        go.transform.localPosition  = Vector3.zero;
        go.transform.localScale     = Vector3.one;

        // The component is found through the IStopwatch interface; if it is missing, the created
        // object stays under the parent but Initialize is skipped.
        this.m_Stopwatch = go.GetComponent<IStopwatch>();
        if (this.m_Stopwatch == null)
        {
            SWDApplication.UniWarningDebug("Warning:設置碼表失敗，預製物未設置IStopwatch實例。 " + name);
            return;
        }

        //初始化碼表
        this.m_Stopwatch.Initialize(maxSec, atlas);
    }

    /// <summary>
    /// 設置UI淡入完成
    /// </summary>
    protected void OnUIFadeFinished(object obj)
    {
        bool isShow = true;
        // The fade passes its result as object, so it must be a boxed bool or this cast throws.
        bool b = (bool)obj;
        if (!b)
        {
            // False path: release the pool, destroy this object, then report. Unity's Destroy
            // takes effect at the end of the frame, so GetEvaluation and the score can still be
            // read after it.
            Unload();
            Destroy(this.gameObject);

            if (this.m_OnFinished != null)
                this.m_OnFinished(this.GetEvaluation(), this.currScore_Player, false, null);
        }
        else if (b == isShow)
        {
            // True path: the panels have faded in, so the countdown starts.
            this.ReadyCountdown();
        }
    }

    /// <summary>
    /// 開始之前的準備計時動畫
    /// </summary>
    protected virtual void ReadyCountdown()
    {
        // Subclasses may override this to replace or delay the countdown.
        this.Countdown();
    }

    private void Countdown()
    {
        // Clones the template beside itself at the template's local position; the template stays
        // as the source for later numbers. With the default 3 this shows "3" and leaves 2; "Go!"
        // appears only if the count was already 0 or less.
        this.m_CountdownGO = Instantiate(this.m_CountdownPrefab) as GameObject;
        this.m_CountdownGO.transform.parent = this.m_CountdownPrefab.transform.parent;
        this.m_CountdownGO.transform.localPosition = this.m_CountdownPrefab.transform.localPosition;
        this.m_CountdownGO.transform.localScale = Vector3.one;
        this.m_CountdownGO.SetActive(true);

        UILabel dummyLabel = this.m_CountdownGO.GetComponent<UILabel>();
        if (this.m_CountdownSecond > 0)
        {
            dummyLabel.text = m_CountdownSecond.ToString();
        }
        else
        {
            dummyLabel.text = "Go!";
        }
        // Each label shown uses up one second of the count.
        this.m_CountdownSecond--;
    }

    private void NewCountdown()
    {
        // Trace from 2: shows "2" and leaves 1, then "1" and leaves 0, then at 0 opens the START
        // picture and leaves -1.
        if (this.m_CountdownSecond > 0)
        {
            this.m_CountdownGO = Instantiate(this.m_CountdownPrefab) as GameObject;
            this.m_CountdownGO.transform.parent = this.m_CountdownPrefab.transform.parent;
            this.m_CountdownGO.transform.localPosition = this.m_CountdownPrefab.transform.localPosition;
            this.m_CountdownGO.transform.localScale = Vector3.one;
            this.m_CountdownGO.SetActive(true);

            UILabel dummyLabel = this.m_CountdownGO.GetComponent<UILabel>();
            dummyLabel.text = m_CountdownSecond.ToString();
        }
        else
        {
            // At zero no label is made; the START picture takes over and StartGameShowFinish must
            // later start play.
            this.OpenStartGamePic();
        }
        this.m_CountdownSecond--;
    }

    private void OpenStartGamePic()
    {
        this.m_StartObj.cachedGameObject.SetActive(true);
    }

    /// <summary>
    /// 觀看START字樣顯示結束
    /// </summary>
    public void StartGameShowFinish()
    {
        // Hiding START before Play leaves the play area clear once the game begins.
        this.m_StartObj.cachedGameObject.SetActive(false);
        this.Play();
    }

    /// <summary>
    /// 釋放資源
    /// </summary>
    protected void Unload()
    {
        // Releases the object pool; it runs before this object is destroyed on the closing path.
        ObjectPool.Unload();
    }

    /// <summary>
    /// 當倒數計時器動畫結束
    /// </summary>
    public void OnCountdownFinished()
    {
        // Each finished label is destroyed, then the next one is shown or play starts. Play is
        // reached here only if the count is already negative, as after a "Go!" label; from 0 the
        // START picture path is taken instead.
        GameObject.Destroy(this.m_CountdownGO);

        if (this.m_CountdownSecond < 0)
            this.Play();
        else
            this.NewCountdown();

    }

    /// <summary>
    /// 設置目前進度UI百分比
    /// </summary>
    protected void SetCurrScorePercent(float percent)
    {
        // Clamped to 0..1, so 1.3 shows a full bar and -0.2 an empty one; an unset slider is
        // skipped.
        percent = Mathf.Clamp01(percent);
        if (this.m_UISldPlayer != null)
            this.m_UISldPlayer.value = percent;
    }

    /// <summary>
    /// 設置規定過關的UI
    /// </summary>
    protected void SetPassScoreUI(int passScore)
    {
        if (this.m_UILabPassScores == null)
            return;

        // Label i shows passScore × (i + 1): a pass score of 100 with three labels shows 100, 200
        // and 300. Null entries are skipped.
        for (int i = 0; i < this.m_UILabPassScores.Length; ++i)
            if (this.m_UILabPassScores[i] != null)
                this.m_UILabPassScores[i].text = (passScore * (i + 1)).ToString();
    }

    /// <summary>
    /// 設置玩家目前達到的分數
    /// </summary>
    protected void SetCurrScore_Player(int score)
    {
        // Only the label text changes; currScore_Player is left as it was.
        if (this.m_UILabScore_Player != null)
            this.m_UILabScore_Player.text = score.ToString();
    }

    /// <summary>
    /// 開啟本小遊戲說明
    /// </summary>
    public void OnClickRule()
    {
        // Rule clicks are ignored once the stage is in Timeout.
        if (this.m_CurrStage == EStage.Timeout)
            return;

        // Uses the stage of the current festival activity, not the stageGuid given to OpenUI.
        S_Stage_Tmp stageTmp = GameDataDB.StageDB.GetData(ActivityFestivalSystem.ActivityTmp.StageID);
        if (stageTmp == null)
        {
            SWDApplication.UniWarningDebug("ERROR:找不到小遊戲樣版:" + ActivityFestivalSystem.ActivityTmp.StageID);
            return;
        }

        string tmpName = stageTmp.Name;
        int tipsGuid = 0;
        // Each listed name GameNNN maps to 4000 + NNN, so "Game012" gives 4012 and "Game105" gives
        // 4105.
        switch (tmpName)
        {
            case "Game001":
                tipsGuid = 4001;
                break;
            case "Game002":
                tipsGuid = 4002;
                break;
            case "Game003":
                tipsGuid = 4003;
                break;
            case "Game004":
                tipsGuid = 4004;
                break;
            case "Game005":
                tipsGuid = 4005;
                break;
            case "Game006":
                tipsGuid = 4006;
                break;
            case "Game007":
                tipsGuid = 4007;
                break;
            case "Game008":
                tipsGuid = 4008;
                break;
            case "Game009":
                tipsGuid = 4009;
                break;
            case "Game010":
                tipsGuid = 4010;
                break;
            case "Game011":
                tipsGuid = 4011;
                break;
            case "Game012":
                tipsGuid = 4012;
                break;
            case "Game013":
                tipsGuid = 4013;
                break;
            case "Game014":
                tipsGuid = 4014;
                break;
            case "Game015":
                tipsGuid = 4015;
                break;
            case "Game016":
                tipsGuid = 4016;
                break;
            case "Game017":
                tipsGuid = 4017;
                break;
            case "Game018":
                tipsGuid = 4018;
                break;
            case "Game019":
                tipsGuid = 4019;
                break;
            case "Game020":
                tipsGuid = 4020;
                break;
            case "Game021":
                tipsGuid = 4021;
                break;
            case "Game022":
                tipsGuid = 4022;
                break;
            case "Game023":
                tipsGuid = 4023;
                break;
            case "Game024":
                tipsGuid = 4024;
                break;
            case "Game025":
                tipsGuid = 4025;
                break;
            case "Game026":
                tipsGuid = 4026;
                break;
            case "Game027":
                tipsGuid = 4027;
                break;
            case "Game028":
                tipsGuid = 4028;
                break;
            case "Game029":
                tipsGuid = 4029;
                break;
            case "Game030":
                tipsGuid = 4030;
                break;
            case "Game101":
                tipsGuid = 4101;
                break;
            case "Game102":
                tipsGuid = 4102;
                break;
            case "Game103":
                tipsGuid = 4103;
                break;
            case "Game104":
                tipsGuid = 4104;
                break;
            case "Game105":
                tipsGuid = 4105;
                break;
            case "Game106":
                tipsGuid = 4106;
                break;
            case "Game107":
                tipsGuid = 4107;
                break;
            case "Game108":
                tipsGuid = 4108;
                break;
            case "Game109":
                tipsGuid = 4109;
                break;
            case "Game110":
                tipsGuid = 4110;
                break;
            case "Game111":
                tipsGuid = 4111;
                break;
            case "Game112":
                tipsGuid = 4112;
                break;
            case "Game113":
                tipsGuid = 4113;
                break;
            case "Game114":
                tipsGuid = 4114;
                break;
            case "Game115":
                tipsGuid = 4115;
                break;
            case "Game116":
                tipsGuid = 4116;
                break;
            case "Game117":
                tipsGuid = 4117;
                break;
            case "Game118":
                tipsGuid = 4118;
                break;
            case "Game119":
                tipsGuid = 4119;
                break;
            case "Game120":
                tipsGuid = 4120;
                break;
            case "Game121":
                tipsGuid = 4121;
                break;
            case "Game122":
                tipsGuid = 4122;
                break;
            case "Game123":
                tipsGuid = 4123;
                break;
            case "Game124":
                tipsGuid = 4124;
                break;
            case "Game125":
                tipsGuid = 4125;
                break;
            case "Game126":
                tipsGuid = 4126;
                break;
            case "Game127":
                tipsGuid = 4127;
                break;
            case "Game128":
                tipsGuid = 4128;
                break;
            case "Game129":
                tipsGuid = 4129;
                break;
            case "Game130":
                tipsGuid = 4130;
                break;
            // Other names fall back to 4000 plus whatever S_Tools.StringToInt returns for the
            // whole name.
            default:
                tipsGuid = 4000;
                tipsGuid += S_Tools.StringToInt(tmpName);
                break;
        }
        // Pause is handed to the helper together with OnRuleClose, which resumes the game when the
        // help closes.
        HelperManager.OpenHelper(tipsGuid, OnRuleClose, Pause);
    }

    private void OnRuleClose(bool isExecute, bool isCost)
    {
        // Both flags are ignored; any close of the help resumes the game.
        Resume();
    }

    /// <summary>
    /// 關閉UI
    /// </summary>
    protected void CloseUI()
    {
        // The four border panels fade together; OnUIFadeFinished then tears down or starts the
        // countdown, depending on the bool it receives.
        UIFade.FadeOutFadeIn(new GameObject[] { this.m_UIManagerTop, this.m_UIManagerBottom, this.m_UIManagerRight, this.m_UIManagerLeft }
            , null, this.OnUIFadeFinished, false, 0f, true);
    }

    /// <summary>
    /// 得到分數時建立特效
    /// </summary>
    protected void CreateGetScoreEffect(Vector3 pos, int score, GameObject scorePrefab)
    {
        if (scorePrefab == null)
        {
            SWDApplication.UniWarningDebug("Warning:找不到分數效果預製物!");
            return;
        }

        // The clone is parented like the prefab, then placed at the world position pos.
        GameObject go = Instantiate(scorePrefab) as GameObject;
        go.transform.parent = scorePrefab.transform.parent;
        go.transform.localScale = Vector3.one;
        go.transform.position = pos;

        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
        {
            label.text = score.ToString();
        }

        // The tween rises 200 local units from where the clone now sits, so it is set only after
        // the position.
        TweenPosition tween = go.GetComponent<TweenPosition>();
        if (tween != null)
        {
            tween.from = go.transform.localPosition;
            tween.to = go.transform.localPosition + new Vector3(0, 200, 0);
        }

        // Activated last, so the label text and tween endpoints are in place before it becomes
        // active.
        go.SetActive(true);
    }
    #endregion
}
