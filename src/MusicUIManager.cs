/*
 * Runs the screen for a lane-based ball-tapping minigame. Balls come from a fixed pool, are placed
 * on randomly chosen roads, and go back to the pool when they are clicked or missed. Initialize
 * looks up the level data, registers seven callbacks on MusicSystem, sets the road speeds and
 * builds the pool. From then on the system's callbacks drive spawning, the rainbow and buff
 * countdowns, the combo gauge and life loss. SystemUpdate eases the shown score toward the system
 * score, updates the roads and gauge, and ends the game once no ball is left, first turning any
 * remaining lives into score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicUIManager : IGameUI
{
    #region - Value -
    #region -- 外部變數 --
    /// <summary>
    /// 指定遊戲說明id
    /// </summary>
    [SerializeField]
    private int m_HelpID = 5002;
    /// <summary>
    /// Game logic object that Initialize hands this class's callbacks to. Score, ball batches,
    /// evaluation and the end of the game all come from it.
    /// </summary>
    public MusicSystem m_System;
    /// <summary>
    /// Level data for the current stage. It stays null when the notice lookup fails, and OpenUI
    /// then closes the screen.
    /// </summary>
    private S_NoticeGame2LevelData_Tmp m_Tmp;
    /// <summary>
    /// Road components. SettingRoad and GetBallList index entries 0 to 4, so at least five roads
    /// are expected.
    /// </summary>
    [SerializeField]
    public MusicRoad[] m_Roads;

    /// <summary>
    /// SpurBall球池的數量
    /// </summary>
    [SerializeField]
    private int m_BallPoolCount = 50;
    [SerializeField]
    private GameObject[] m_LifeObjs;
    /// <summary>
    /// Remaining lives. It starts at the number of life objects, and index m_Life - 1 is the next
    /// life object to hide.
    /// </summary>
    private int m_Life;
    /// <summary>
    /// 點到的時候需要變暗的較遠物件
    /// </summary>
    [SerializeField]
    private UISpriteAnimation[] m_EffectStars;   //- 星星動畫 -
    /// <summary>
    /// 點到的時候要亮起的較近物件
    /// </summary>
    [SerializeField]
    private TweenAlpha[] m_RainbowEffectObj;
    /// <summary>
    /// 點到的時候要實際計算
    /// </summary>
    [SerializeField]
    private float m_BreakEffectAlpha = 0.85f;
    /// <summary>
    /// 背景音樂
    /// </summary>
    [SerializeField]
    public AudioClip m_BackgroundAudio;
    /// <summary>
    /// 顯示的Buff Icon
    /// </summary>
    [SerializeField]
    private UISprite m_BuffIcon;
    /// <summary>
    /// 顯示剩餘時間
    /// </summary>
    [SerializeField]
    private UILabel m_BuffTimeLabel;
    [SerializeField]
    private GameScoreBar m_ScoreBar;
    [SerializeField]
    private UILabel m_BallNumber;
    [SerializeField]
    private UILabel m_UILabCombo_Player;
    [SerializeField]
    private UISprite m_ComboWater;
    [SerializeField]
    private GameObject m_AddSocrePrefab_Player;
    [SerializeField]
    private GameObject m_LessSocrePrefab_Player;
    [SerializeField]
    private GameObject m_ClickTypePrefab;
    /// <summary>
    /// 記錄上次底P
    /// </summary>
    private float m_FinalFill;
    /// <summary>
    /// 顯示的特效剩餘時間(整數)
    /// </summary>
    private int m_EffectCurrTime;
    /// <summary>
    /// 顯示的彩虹剩餘時間(還可以印一個icon框起來)
    /// </summary>
    [SerializeField]
    private UILabel m_RainbowTimeLabel;
    /// <summary>
    /// Holds whole seconds after CeilToInt, so the countdown label changes only when the integer
    /// changes.
    /// </summary>
    private float m_RainbowCurrTime;
    [SerializeField]
    private GameObject m_RainbowTimeTitle;
    /// <summary>
    /// 顯示的Score
    /// </summary>
    [SerializeField]
    private UILabel m_ScoreLabel;

    /// <summary>
    /// 顯示的score位移幅度
    /// </summary>
    [SerializeField]
    private Vector3 m_ScorePos = new Vector3(0, 200, 0);
    /// <summary>
    /// 顯示的CheckType位移幅度
    /// </summary>
    [SerializeField]
    private Vector3 m_ClickTypePos = new Vector3(30, 0, 0);

    #endregion

    #region -- 內部變數 --
    /// <summary>
    /// Once set, SystemUpdate skips road updates, the gauge and the end check, but the score easing
    /// above them keeps running.
    /// </summary>
    private bool m_IsGameOver;

    #region -- SpurBall球池 --
    /// <summary>
    /// Template ball that CreatePool clones. It is hidden after cloning and is never used in play.
    /// </summary>
    [SerializeField]
    private MusicBall m_BallSource;
    /// <summary>
    /// 魔法球池
    /// </summary>
    private List<MusicBall> m_BallPool;
    /// <summary>
    /// 使用中球池
    /// </summary>
    private List<MusicBall> m_UseBallList;
    /// <summary>
    /// Depth for the next spawned ball. It counts down, so each new ball gets a lower depth than
    /// the one before it.
    /// </summary>
    private int m_BallDepth;

    #endregion
    /// <summary>
    /// While true, SetFillAmount shows the combo gauge as full.
    /// </summary>
    private bool m_IsRainbowTime;
    #region - Score -
    /// <summary>
    /// Score currently shown, which steps toward m_System.playerScore in SystemUpdate.
    /// </summary>
    private int m_CurrShowScore_Player;

    #endregion


    #endregion
    #endregion

    #region - Function -
    #region -- 外部函數 --
    #region - Initialize -

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="noticeGUID">Notice Guid</param>
    public override void Initialize(int noticeGUID)
    {
        // The help id is set before the notice lookup, so it holds even when the lookup fails.
        this.ruleGUID = m_HelpID;
        // 轉換現在的Notice GUID
        S_Notice_Tmp currNotice = GameDataDB.NoticeDB.GetData(noticeGUID);

        // On a missing notice nothing else is built: no pool, no roads, no callbacks.
        if (currNotice == null)
        {
            return;
        }

        this.m_Tmp = GameDataDB.NoticeGame2LevelDataDB.GetData(currNotice.StageID);
        this.m_System.SetDelegate(StartRainBowEffect,EffectStart,EffectCountTime,RainbowCountTime,ComboCountShow,ReduceLife, GetBallList);
        SettingRoad();
        CreatePool();

        // Lives are reset to one per life object, and all of them are shown again below.
        this.m_Life = m_LifeObjs.Length;

        this.m_BallNumber.text = this.m_System.GetBallNumber().ToString();

        this.m_IsGameOver = false;

        for (int i = 0; i < m_LifeObjs.Length; i++)
        {
            this.m_LifeObjs[i].SetActive(true);
        }

        this.m_FinalFill = 0;
        this.m_CurrShowScore_Player = 0;
        // With m_FinalFill at 0 this empties the combo gauge, unless rainbow time is still active.
        SetFillAmount();

        // The score bar gets the same array that GetLevelData returns.
        this.m_ScoreBar.SetScore(m_System.ScoreSetting());


        if (this.m_BackgroundAudio != null)
        {
            SWDApplication.instance.soundSetting.SetSoundAndPlay(this.m_BackgroundAudio, true);
        }
    }

    #endregion

    #region - OpenUI -
    /// <summary>
    /// 開啟
    /// </summary>
    public override void OpenUI(int noticeGUID)
    {
        base.OpenUI(noticeGUID);

        // m_Tmp is null when Initialize found no notice or no level data, so the screen closes
        // right after opening.
        if (this.m_Tmp == null)
        {
            // 關閉UI
            this.CloseUI();
            return;
        }
    }
    #endregion

    public override ENUM_GameEvaluation GetEvaluation()
    {
        return this.m_System.Evaluation();
    }
#endregion

    #region -- 內部函數 --

    #region -- 道路 --

    #region - BallPool -
    private void CreatePool()
    {
        // Example: with a pool of 50 and a template depth of 5, the first ball gets depth 65.
        this.m_BallDepth = this.m_BallPoolCount + this.m_BallSource.depth + 10;
        this.m_BallPool = new List<MusicBall>();
        this.m_UseBallList = new List<MusicBall>();

        //建立List
        for (int i = 0; i < this.m_BallPoolCount; i++)
        {
            // Each clone sits beside the template under the same parent, at its local position,
            // and starts hidden.
            GameObject go = Instantiate(this.m_BallSource.gameObject) as GameObject;

            if (go != null)
            {
                go.transform.parent = this.m_BallSource.transform.parent;
                go.transform.localPosition = this.m_BallSource.transform.localPosition;
                go.transform.localScale = Vector3.one;
                go.SetActive(false);
                MusicBall ball = go.GetComponent<MusicBall>();

                if (ball != null)
                {
                    // Clears the clone's road data before first use.
                    ball.SetBornPosScale(null, 0, 0, null, null);

                    this.m_BallPool.Add(ball);
                }
            }
        }

        // Hides the template so that only pooled clones appear.
        this.m_BallSource.gameObject.SetActive(false);

        if (this.m_BallPool != null)
        {
            for (int i = 0; i < this.m_BallPool.Count; i++)
            {
                if (this.m_BallPool[i] != null)
                {
                    // Wires every pooled ball's click, miss and collider events to this class.
                    this.m_BallPool[i].SetCallBack(OnBallClick, OnInvalid, OnColliderEvent);
                }
            }
        }
    }
    private void CreateBall(MusicSystem.BallData iBallData,int iRoadIndex)
    {
        // An empty pool makes the spawn a silent no-op, so that ball never appears.
        if (this.m_BallPool == null || this.m_BallPool.Count == 0)
        {
            return;
        }

        if (this.m_BallPool.Count == 0)
        {
            SWDApplication.UniErrorDebug("物件池不夠用");
            return;
        }
        // Takes from the front while BoxRemove appends to the back, so the pool is used in
        // first-in, first-out order.
        MusicBall ball = this.m_BallPool[0];
        this.m_BallPool.RemoveAt(0);

        if (ball == null)
        {
            return;
        }

        ball.depth = this.m_BallDepth;
        this.m_BallDepth--;

        // Wraps the depth once it drops below the template's. With 50 and 5, depth runs 65 down to
        // 5, then resets to 55.
        if (this.m_BallDepth < this.m_BallSource.depth)
        {
            this.m_BallDepth = this.m_BallPoolCount + this.m_BallSource.depth;
        }
        ball.BallStting(iBallData.e_BallType,iBallData.m_SpriteName);
        // The ball takes its path data, index, speed and collider name from the chosen road.
        ball.SetBornPosScale(this.m_Roads[iRoadIndex].RoadBallData, iRoadIndex, this.m_Roads[iRoadIndex].Speed, this.m_Roads[iRoadIndex].GetColliderName(), null);
        ball.gameObject.SetActive(true);
        ball.Play();
        // Only balls in this list are paused, resumed, turned into rainbow balls, or counted by
        // the end check.
        this.m_UseBallList.Add(ball);
    }
    /// <summary>
    /// 取得球的List(使用委派,要在道路後)
    /// </summary>
    /// <param name="iBallNumber"></param>
    public void GetBallList(int iBallNumber)
    {
        // Shows the remaining ball count that the system passes in.
        this.m_BallNumber.text = iBallNumber.ToString();
        List<int> RoadIndex = new List<int>();

        List<MusicSystem.BallData> iBallList = m_System.GetBall();
        if (iBallList == null)
        {
            return;
        }

        // Draws distinct road indices from 0 to 4, one per ball, so no two balls in a batch share
        // a road. For example, three balls might get roads 4, 0 and 2.
        while (RoadIndex.Count < iBallList.Count)
        {
            int i = UnityEngine.Random.Range(0, 5);

            if (!RoadIndex.Contains(i))
            {
                RoadIndex.Add(i);
            }
        }

        for (int i = 0; i < RoadIndex.Count; i++)
        {
            CreateBall(iBallList[i], RoadIndex[i]);
        }
    }
    public void SettingRoad()
    {
        // Does nothing without level data, leaving the roads at whatever speed they had.
        if (m_Tmp != null)
        {
            m_Roads[0].SettingSpeed(m_Tmp.MusicRoad01_Speed);
            m_Roads[1].SettingSpeed(m_Tmp.MusicRoad02_Speed);
            m_Roads[2].SettingSpeed(m_Tmp.MusicRoad03_Speed);
            m_Roads[3].SettingSpeed(m_Tmp.MusicRoad04_Speed);
            m_Roads[4].SettingSpeed(m_Tmp.MusicRoad05_Speed);

        }
    }
    #endregion

    #region - On-EventMethod -
    /// <summary>
    /// 有被點到的時候發動
    /// </summary>
    /// <param name="iBall"></param>
    /// <param name="iRoad"></param>
    /// <param name="iCallback"></param>
    private void OnBallClick(MusicBall iBall,MusicRoad iRoad, Callback iCallback)
    {
        // The callback is invoked only on this early exit; a normal click never calls it.
        if (m_Roads == null || m_Roads.Length == 0 || iRoad == null || iBall == null)
        {
            if (iCallback != null)
            {
                iCallback();
            }
            return;
        }


        int iScore = 0;
        MusicSystem.Click_Type clickType = MusicSystem.Click_Type.Max;
        // A click is Perfect when the road reports the ball's position as perfect, and OK
        // otherwise. Misses come through OnInvalid instead.
        if (iRoad.IsClickPerfect(iBall.transform.localPosition))
        {
            clickType = MusicSystem.Click_Type.Perfect;
            iScore = m_System.ScoreCount(MusicSystem.Click_Type.Perfect, iBall.BallType);

            // The break effect plays only for a Perfect click that scores above zero.
            if (iScore > 0)
            {
                iRoad.CreateBreakEffect(m_BreakEffectAlpha);
            }
        }
        else
        {
            clickType = MusicSystem.Click_Type.OK;
            iScore = m_System.ScoreCount(MusicSystem.Click_Type.OK, iBall.BallType);
        }
        CreateGetScoreEffect(iBall.transform.position, iScore, clickType);

        // The ball plays its disappear and goes straight back to the pool.
        iBall.BoxDisapear();
        BoxRemove(iBall);

        // The bar reads the player score from m_GameSystem, not from m_System.
        this.m_ScoreBar.SetValue(m_GameSystem.playerScore);
    }
    public void BoxRemove(MusicBall iBall)
    {
        if (iBall == null)
        {
            return;
        }
        if (this.m_BallPool == null)
        {
            return;
        }
        // If the in-use list is empty, the ball is not returned to the pool.
        if (this.m_UseBallList == null || this.m_UseBallList.Count == 0)
        {
            return;
        }
        // Moves the ball from in-use to the back of the pool and hides it.
        this.m_UseBallList.Remove(iBall);
        iBall.gameObject.SetActive(false);
        this.m_BallPool.Add(iBall);
    }
    /// <summary>
    /// 沒有被點到的時候發動
    /// </summary>
    /// <param name="iBall"></param>
    /// <param name="iRoadIndex"></param>
    private void OnInvalid(MusicBall iBall, int iRoadIndex)
    {
        // Only escaping double and rainbow balls notify the system; other ball types just leave
        // their road.
        if (iBall.BallType == MusicSystem.Ball_Type.DoubleBall || iBall.BallType == MusicSystem.Ball_Type.RainbowBall)
        {
            m_System.OnInvalid();
        }
        // The road drops its record of the ball before the ball is pooled.
        this.m_Roads[iRoadIndex].LessBall(iBall);
        BoxRemove(iBall);
    }

    /// <summary>
    /// Ball碰到Collider的會發動委派事件
    /// </summary>
    /// <param name="iColliderObjName"></param>
    /// <param name="iBall"></param>
    /// <param name="iIsExit"></param>
    private void OnColliderEvent(string iColliderObjName ,MusicBall iBall, bool iIsExit)
    {
        if (m_Roads == null)
        {
            return;
        }
        for (int i = 0; i < m_Roads.Length; i++)
        {
            // Uses the first road whose collider name contains the reported name. Because this is
            // a substring match, road order matters when one name contains another.
            if (m_Roads[i].GetColliderName().Contains(iColliderObjName))
            {
                // An exit removes the ball from the road's set, and an enter adds it.
                if (iIsExit)
                {
                    this.m_Roads[i].LessBall(iBall);
                }
                else
                {
                    this.m_Roads[i].AddBall(iBall);
                }
                break;
            }
        }
    }

    #endregion
    #endregion
    #region -- 顯示計分 --
    /// <summary>
    /// 顯示分數
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="score"></param>
    /// <param name="iClickType"></param>
    private void CreateGetScoreEffect(Vector3 pos, int score, MusicSystem.Click_Type iClickType)
    {
        GameObject prefab = null;
        GameObject clickPrefab = null;
        // A positive score shows a gain popup plus a Perfect or OK label. A negative score shows
        // only a loss popup. Zero shows nothing.
        if (score > 0)
        {
            prefab = this.m_AddSocrePrefab_Player;
            clickPrefab = this.m_ClickTypePrefab;
            CreateClickTypeEffect(pos, clickPrefab, iClickType);
        }
        else if (score < 0)
        {
            prefab = this.m_LessSocrePrefab_Player;
        }
        else
        {
            return;
        }

        CreateGetScoreEffect(pos, score, prefab);
    }
    /// <summary>
    /// 顯示Type
    /// </summary>
    /// <param name="iPos"></param>
    /// <param name="iClickPrefab"></param>
    /// <param name="iType"></param>
    protected void CreateClickTypeEffect(Vector3 iPos, GameObject iClickPrefab, MusicSystem.Click_Type iType)
    {
        if (iClickPrefab == null)
        {
            SWDApplication.UniWarningDebug("Warning:找不到分數效果預製物!");
            return;
        }

        // The clone sits beside the prefab and is placed at the ball's world position. It is not
        // destroyed here.
        GameObject go = Instantiate(iClickPrefab) as GameObject;
        go.transform.parent = iClickPrefab.transform.parent;
        go.transform.localScale = Vector3.one;
        go.transform.position = iPos;

        UILabel label = go.GetComponent<UILabel>();
        // Perfect uses sentence 36005, and every other type uses 36006.
        string iText = iType == MusicSystem.Click_Type.Perfect ? SentenceManager.GetSystemSentence(36005) : SentenceManager.GetSystemSentence(36006);
        if (label != null)
        {
            label.text = iText.ToString();
        }

        TweenPosition tp = go.GetComponent<TweenPosition>();
        if (tp != null)
        {
            // Tweens from the spawn point by m_ClickTypePos, which is 30 units to the right by
            // default.
            tp.from = go.transform.localPosition;
            tp.to = go.transform.localPosition + this.m_ClickTypePos;
        }
        go.SetActive(true);
    }
    protected void CreateGetScoreEffect(Vector3 iPos, int iScore, GameObject iScorePrefab)
    {
        if (iScorePrefab == null)
        {
            SWDApplication.UniWarningDebug("Warning:找不到分數效果預製物!");
            return;
        }

        // Clone of the gain or loss prefab at the click position. Nothing here destroys it.
        GameObject go = Instantiate(iScorePrefab) as GameObject;
        go.transform.parent = iScorePrefab.transform.parent;
        go.transform.localScale = Vector3.one;
        go.transform.position = iPos;

        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
        {
            label.text = iScore.ToString();
        }

        TweenPosition tp = go.GetComponent<TweenPosition>();
        if (tp != null)
        {
            // Floats the popup by m_ScorePos, which is 200 units up by default.
            tp.from = go.transform.localPosition;
            tp.to = go.transform.localPosition + this.m_ScorePos;
        }
        go.SetActive(true);
    }
    #region - 彩虹球效果 -
    private void StartRainBowEffect(float iTime)
    {
        this.m_RainbowTimeTitle.SetActive(true);
        this.m_RainbowCurrTime = iTime;
        m_IsRainbowTime = true;
        // Rounds up and floors at zero. For example, 4.2 s shows 5 and -1 shows 0.
        int time = Mathf.CeilToInt(iTime);
        time = Mathf.Max(time, 0);

        this.m_RainbowCurrTime = time;
        this.m_RainbowTimeLabel.text = this.m_RainbowCurrTime.ToString();

        //變更目前版面上的球為彩虹球
        for (int i = 0; i < m_UseBallList.Count; i++)
        {
            // Every ball already in play becomes a rainbow ball, with the sprite name chosen by
            // the system.
            this.m_UseBallList[i].BallStting(MusicSystem.Ball_Type.RainbowBall, m_System.SetBallColorProbability(MusicSystem.Ball_Type.RainbowBall));
        }

        // Starts the rainbow tweens and star animations that RainbowCountTime stops at zero.
        for (int i = 0; i < this.m_RainbowEffectObj.Length; i++)
        {
            this.m_RainbowEffectObj[i].enabled = true;
        }
        for (int i = 0; i < this.m_EffectStars.Length; i++)
        {
            this.m_EffectStars[i].enabled = true;
        }
    }
    private void RainbowCountTime(float iTime)
    {
        int time = Mathf.CeilToInt(iTime);
        time = Mathf.Max(time, 0);

        // Called repeatedly with the remaining time, but it acts only when the rounded second
        // changes.
        if (this.m_RainbowCurrTime == time)
        {
            return;
        }
        this.m_RainbowCurrTime = time;
        this.m_RainbowTimeLabel.text = this.m_RainbowCurrTime.ToString();
        // At zero, rainbow time ends, the gauge resets to empty, the title hides, the rainbow
        // sprites go fully transparent and the stars reset.
        if (this.m_RainbowCurrTime == 0)
        {
            this.m_FinalFill = 0;
            this.m_IsRainbowTime = false;
            this.m_RainbowTimeTitle.SetActive(false);
            for (int i = 0; i < this.m_RainbowEffectObj.Length; i++)
            {
                this.m_RainbowEffectObj[i].enabled = false;
                this.m_RainbowEffectObj[i].GetComponent<UISprite>().alpha = 0;
            }
            for (int i = 0; i < this.m_EffectStars.Length; i++)
            {
                this.m_EffectStars[i].Reset();
                this.m_EffectStars[i].enabled = false;
            }
            return;
        }

    }
    #endregion

    #region - 水位計 -
    private void ComboCountShow(int iCombo)
    {
        if (this.m_UILabCombo_Player == null)
        {
            return;
        }

        if(m_Tmp == null)
        {
            return;
        }

        // Shows the combo label at 0.85 alpha, which SetFillAmount then fades each frame.
        if (iCombo >= 1)
        {
            this.m_UILabCombo_Player.alpha = 0.85f;
        }

        // Example: a combo of 6 with RainbowComboValue 10 gives 0.6, and a combo of 15 clamps to
        // 1.
        float fill = (float)iCombo / m_Tmp.RainbowComboValue;
        fill = Mathf.Clamp01(fill);
        // Only stores the value; the gauge picks it up on the next SetFillAmount.
        SetBar(fill);
    }
    public void SetFillAmount()
    {
        if (this.m_UILabCombo_Player != null)
        {
            // Fades by frame time, so the label goes from 0.85 to clear in about 0.85 s.
            this.m_UILabCombo_Player.alpha -= Time.deltaTime;
        }

        if (this.m_ComboWater == null)
        {
            return;
        }
        if (m_IsRainbowTime)
        {
            this.m_ComboWater.fillAmount = 1;
            return;
        }

        this.m_ComboWater.fillAmount = m_FinalFill;
    }
    private void SetBar(float iFill)
    {
        m_FinalFill = iFill;
    }
    #endregion

    private void EffectStart(string iBuffIconName, float iTime)
    {
        // Shows the buff icon and its time label, with the time rounded up to whole seconds.
        this.m_BuffTimeLabel.gameObject.SetActive(true);
        this.m_BuffIcon.gameObject.SetActive(true);

        this.m_BuffIcon.spriteName = iBuffIconName;

        int time = Mathf.CeilToInt(iTime);
        time = Mathf.Max(time, 0);

        this.m_EffectCurrTime = time;
        this.m_BuffTimeLabel.text = this.m_EffectCurrTime.ToString();
    }
    /// <summary>
    /// 特效時間倒數
    /// </summary>
    /// <param name="iTime"></param>
    private void EffectCountTime(float iTime)
    {
        int time = Mathf.CeilToInt(iTime);
        time = Mathf.Max(time, 0);

        // Skips calls where the rounded second has not changed.
        if (this.m_EffectCurrTime == time)
        {
            return;
        }
        this.m_EffectCurrTime = time;
        this.m_BuffTimeLabel.text = this.m_EffectCurrTime.ToString();
        // At zero the icon hides while the label stays visible, showing 0.
        if (this.m_EffectCurrTime == 0)
        {
            this.m_BuffIcon.gameObject.SetActive(false);
            return;
        }
    }
    #endregion

    #region - System -

    /// <summary>
    /// 扣除生命值
    /// </summary>
    private void ReduceLife()
    {
        if (this.m_LifeObjs == null)
        {
            return;
        }
        // An out-of-range life count ends the game without hiding any life object.
        if (m_Life - 1 > this.m_LifeObjs.Length - 1 || m_Life < 0)//二重安全
        {
            GameOver();
            return;
        }
        // Hides the highest remaining life. For example, with 3 lives it hides index 2.
        this.m_LifeObjs[m_Life - 1].SetActive(false);
        m_Life--;

        if (m_Life <= 0)
        {
            this.GameOver();
        }
    }
    #endregion

    #region - Game Control -
    #region -- 暫停 --
    /// <summary>
    /// 遊戲暫停
    /// </summary>
    public override void Pause()
    {
        base.Pause();
        // Stops every ball in play; Resume plays the same balls again.
        for (int i = 0; i < this.m_UseBallList.Count; i++)
        {
            this.m_UseBallList[i].Stop();
        }
    }
    /// <summary>
    /// 繼續 
    /// </summary>
    public override void Resume()
    {
        base.Resume();
        for (int i = 0; i < this.m_UseBallList.Count; i++)
        {
            this.m_UseBallList[i].Play();
        }
    }
    public override void Play()
    {
    }
    #endregion

    private void GameOver()
    {
        // Setting the flag first halts SystemUpdate's gameplay part before the system is told how
        // many lives remain.
        m_IsGameOver = true;
        for (int i = 0; i < this.m_UseBallList.Count; i++)
        {
            this.m_UseBallList[i].Stop();
        }
        m_System.GameFinish(m_Life);
    }
    #region -- SystemUpdate --
    /// <summary>
    /// 系統刷新
    /// </summary>
    public override void SystemUpdate()
    {
        #region - Score -
        // Runs even after game over, so the shown score keeps moving toward the real one.
        if (this.m_ScoreLabel != null && this.m_System != null && m_CurrShowScore_Player != m_System.playerScore)
        {
            int addscore = 0;
            int scorebetween = Mathf.Abs(m_CurrShowScore_Player - m_System.playerScore);
            // Larger gaps take larger steps. A gap of 1500 steps by 333, a gap of 50 by 12, and a
            // gap of 3 by 1, so the shown score reaches the target exactly.
            if (scorebetween > 1000)
            {
                addscore = m_CurrShowScore_Player < m_System.playerScore ? 333 : -333;
            }
            else if (scorebetween > 333)
            {
                addscore = m_CurrShowScore_Player < m_System.playerScore ? 111 : -111;
            }
            else if (scorebetween > 111)
            {
                addscore = m_CurrShowScore_Player < m_System.playerScore ? 37 : -37;
            }
            else if (scorebetween > 37)
            {
                addscore = m_CurrShowScore_Player < m_System.playerScore ? 12 : -12;
            }
            else if (scorebetween > 12)
            {
                addscore = m_CurrShowScore_Player < m_System.playerScore ? 4 : -4;
            }
            else if (scorebetween > 4)
            {
                addscore = m_CurrShowScore_Player < m_System.playerScore ? 2 : -2;
            }
            else
            {
                addscore = m_CurrShowScore_Player < m_System.playerScore ? 1 : -1;
            }
            m_CurrShowScore_Player += addscore;
            SetCurrScore_Player(m_CurrShowScore_Player);
        }
        #endregion

        if (m_IsGameOver)
        {
            return;
        }

        if(m_Roads!= null)
        {
            for (int i = 0; i < m_Roads.Length; i++)
            {
                m_Roads[i].SystemUpdate();
            }
        }
        SetFillAmount();

        if (this.m_ScoreLabel != null && this.m_System != null)
        {
            this.m_ScoreLabel.text = m_System.playerScore.ToString();
        }

        // The game ends when no ball is in play and the system reports no balls left.
        if (this.m_UseBallList.Count == 0 && m_System.IsNotBall)
        {
            if (m_Life > 0)
            {
                // The flag is set before the coroutine starts, so this branch fires only once.
                m_IsGameOver = true;
                // Started on the application object, not on this component.
                SWDApplication.instance.StartCoroutine(GetLifeScore());
            }
            else
            {
                GameOver();
            }
        }
    }
    #region - Life Event -
    IEnumerator GetLifeScore()
    {
        // Waits 2 s, then fades the lives from last to first, 0.65 s apart. AddLifeScore is the
        // fade callback.
        yield return new WaitForSeconds(2f);
        for (int i = m_Life - 1; i >= 0; i--)
        {

            UIFade.FadeOutFadeIn(m_LifeObjs[i], null, AddLifeScore, null, 0, true);
            yield return new WaitForSeconds(0.3f);
            yield return new WaitForSeconds(0.35f);
        }
        // m_Life is unchanged here, so GameFinish receives every life that remained.
        Invoke("GameOver", 1.1f);
    }

    void AddLifeScore(object iObj)
    {
        // Runs once for each life fade callback, adding that life's score.
        m_System.LifeAddScore();
    }

    #endregion

    #region - 設定分數 -
    private void SetCurrScore_Player(int iScore)
    {
        this.m_ScoreLabel.text = iScore.ToString();
    }

    #endregion
    #endregion
    public override int[] GetLevelData()
    {
        if (this.m_System != null)
        {
            // The same score settings that Initialize gave the score bar, or null when there is no
            // system.
            return this.m_System.ScoreSetting();
        }
        return null;
    }
    #endregion
    #endregion
    #endregion
}
