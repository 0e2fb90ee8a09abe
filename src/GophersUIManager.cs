/*
 * Runs one round of the box-tapping game: OpenUI loads stage time, music and pass score and fades
 * the frame in, Start wires every box's callbacks and computes spawn cycles and add-time slots,
 * and Update counts the clock down, spawns positive boxes on one timer and negative boxes on
 * another, and steps the shown score toward the real one. Difficulty rises as remaining seconds
 * fall, shortening both cycles and box lifetimes. Spawn positions come from a bag of boxes that
 * skips the most recently used half. Taps change score, combo or remaining time, and running out
 * of time hands off to CloseUI two seconds later.
 */
#region Head

using UnityEngine;
using System.Collections.Generic;

#endregion

#region Info

/// <summary>
/// Info: 糖果國-地鼠遊戲
/// </summary>

#endregion

public class GophersUIManager : GameSpecialUIManager
{
    /// <summary>
    /// 顯示秒數的閾值
    /// </summary>
    private const int SEC_COLOR = 5;
    #region 欄位

    /// <summary>
    /// 所有禮盒
    /// </summary>
    [SerializeField]
    private GophersUI_Box[] m_AllBoxs;
	
    /// <summary>
    /// 時間
    /// </summary>
    private float m_CurrSec;

    /// <summary>
    /// 最大秒數
    /// </summary>
    private float m_MaxSec;

    /// <summary>
    /// 當下顯示秒數
    /// </summary>
    private int m_CurrShowSec;

    /// <summary>
    /// 固定(不可換位置)的盒子們
    /// </summary>
    private List<GophersUI_Box> m_FTs;

    /// <summary>
    /// 安全匣(要讓盒子這個期間得暫存區)
    /// </summary>
    private Queue<GophersUI_Box> m_Foolproofs;

    /// <summary>
    /// 安全匣數量
    /// </summary>
    private int m_FoolproofCount;

    #endregion

	#region 變數

	/// <summary>
	/// 玩家連線數
	/// </summary>
	private int m_Combo_Player;

    #endregion

    #region 遊戲設定

    /// <summary>
    /// 遊戲設定
    /// </summary>
    [SerializeField]
    private GophersSetting m_Setting;

    #endregion

    #region UI(成績)

    /// <summary>
    /// 玩家連線
    /// </summary>
    [SerializeField]
    private UILabel m_UILabCombo_Player;

    #endregion

    #region 正負向盒子參數

    /// <summary>
    /// 正向盒子週期
    /// </summary>
    private float m_PBoxCycle;

    /// <summary>
    /// 正向盒子計時器
    /// </summary>
    private float m_PBoxTimer;

    /// <summary>
    /// 反向盒子週期
    /// </summary>
    private float m_NBoxCycle;

    /// <summary>
    /// 反向盒子計時器
    /// </summary>
    private float m_NBoxTimer;

    /// <summary>
    /// 加時段數
    /// </summary>
    private List<int> m_AddTimes;

    /// <summary>
    /// 反向盒子生成次數
    /// </summary>
    private int m_EffeftBoxTimes;
    #endregion

    #region 設定

    /// <summary>
    /// 數字 - 正常顯示的顏色
    /// </summary>
    [SerializeField]
    private Color m_SecNormalColor = Color.white;

    /// <summary>
    /// 數字 - 時間緊急的顏色
    /// </summary>
    [SerializeField]
    private Color m_SecUrgentColor = Color.red;

    #endregion
    /// <summary>
    /// Reads the stage row for stageGuid; without one the round uses 30 seconds and a pass score of
    /// 100, plays no music and sets no stopwatch parent. OnUIFadeFinished runs when the four frame
    /// objects finish fading in.
    /// </summary>
    public override void OpenUI(GameStageSystem.OnStageFinished onFinished, int stageGuid)
    {
        // 單位中的圖集們
        UIAtlas curAtlas = AtlasHandler(stageGuid);

        // 讀取遊戲設定資料
        S_Stage_Tmp data = GameDataDB.StageDB.GetData(stageGuid);

        m_OnFinished = onFinished;

        //time
        if (data != null)
        {
            m_CurrSec = data.Time;
            SWDApplication.instance.soundSetting.SetSoundAndPlay(data.Music, true);
        }
        else
        {
            // Fallback values apply when there is no stage data; the stopwatch is then not set up.
            m_CurrSec = 30;
        }
        
            
        if (data != null)
        {
            m_PassScore = data.Score;
        }
        else
        {
            m_PassScore = 100;
        }
            
        SetPassScoreUI(m_PassScore);

        // 基底淡入
        UIFade.FadeInFadeOut(
            new GameObject[] { m_UIManagerTop, m_UIManagerBottom, m_UIManagerRight, m_UIManagerLeft },
            null,
            OnUIFadeFinished,
            true,
            true
        );

        // 計時器設定父層
        if (data != null)
        {
            SetStopwatchParent(data.Stopwatch, m_CurrSec, curAtlas);
        }
    }

    /// <summary>
    /// Entering Playing is what lets Update count time and spawn boxes and lets box taps score.
    /// </summary>
    protected override void Play()
    {
        m_CurrStage = EStage.Playing;
        m_Stopwatch.Play();
    }

    protected override ENUM_GameEvaluation GetEvaluation()
    {        
       
		// Integer division turns the score into a count of whole pass scores, clamped to 0..3 and
		// cast to the evaluation enum: 250 against a pass score of 100 gives 2, and 450 gives 4,
		// clamped to 3.
		int evaluation = currScore_Player / m_PassScore;
		evaluation = Mathf.Clamp(evaluation,0,3);
		return (ENUM_GameEvaluation)evaluation;
    }

    /// <summary>
    /// 1. 讀取破損效果
    /// 2. 讀取音效
    /// </summary>
    void Awake()
    {
        
        // 破損效果
        m_BreakEffect = ResourceManager.Instance.GetEffect(BREAK_EFFECT_NAME);

		m_AddClip = ResourceManager.Instance.GetSound("Game_BubbleBreak");
		m_LessClip = ResourceManager.Instance.GetSound("Game_BubbleBreak");
        m_TipClip = ResourceManager.Instance.GetSound("Game_BubbleMove");

		// Prepares one break-effect instance as the template for a pool named BREAK_EFFECT_NAME:
		// its timed-destroy component is removed, its render-queue modifier is pointed at the
		// widget on m_EffectBaseTrans, and a recycle component is added before the pool is
		// created.
		if (m_BreakEffect != null)
        {
            GameObject item = Instantiate(m_BreakEffect) as GameObject;

            item.transform.position = new Vector3(500, 500, 0);

            SM_destroyThisTimed tDestroyScript = item.GetComponent<SM_destroyThisTimed>();

			if (tDestroyScript != null)
			{
				Destroy(tDestroyScript);
			}

		    RenderQueueModifier rqModifier = item.GetComponentInChildren<RenderQueueModifier>();
			UIWidget myWidget = m_EffectBaseTrans.GetComponent<UIWidget>();           
            rqModifier.m_target = myWidget;
            
            item.AddComponent<ObjPoolRecycle_Partical>();

            ObjectPool.NewObjectPool(BREAK_EFFECT_NAME, item, 8, 20);
        }
    }

	void Start()
	{
        // Initialize wires the box callbacks; SetDefault reads m_CurrSec, so the first cycles and
        // the add-time slots depend on the time held when Start runs.
        Initialize();

        SetDefault();
	}

    /// <summary>
    /// 設定預設值
    /// </summary>
    private void SetDefault()
    {
        // 設定
        if (m_Setting != null)
        {
            // 週期設定
            m_PBoxCycle = GetPBoxCycle();
            // Zero makes Update spawn the first positive box on the first Playing frame, while the
            // negative timer starts at a full cycle.
            m_PBoxTimer = 0;
            m_NBoxCycle = GetNBoxCycle();
            m_NBoxTimer = m_NBoxCycle;
            m_AddTimes = new List<int>();
            if (m_Setting.pledgeAddTime > 0)
            {
                // Counts how many negative spawns fit in the round and draws min(pledgeAddTime,
                // that count) distinct spawn numbers without replacement: 30 s with a 7 s cycle
                // gives slots 1 to 4, and with pledgeAddTime 2 two of them, say 3 and 1, are
                // chosen.
                int effectCount = Mathf.FloorToInt(m_CurrSec / m_NBoxCycle);
                List<int> timeCount = new List<int>();
                for (int i = 1; i <= effectCount; i++)
                {
                    timeCount.Add(i);
                }

                int AddTimeCount = Mathf.Min(m_Setting.pledgeAddTime, effectCount);
                if (AddTimeCount < 0)
                {
                    AddTimeCount = 0;
                }
                for (int i = AddTimeCount - 1; i >= 0; i--)
                {
                    int randIndex = Random.Range(0, timeCount.Count);
                    m_AddTimes.Add(timeCount[randIndex]);
                    timeCount.RemoveAt(randIndex);
                }
            }
            // Sorting puts the earliest scheduled slot at index 0, which the removal in Update
            // relies on.
            m_AddTimes.Sort();
            m_EffeftBoxTimes = 0;
        }

        // 不失敗機制設定
        if (m_AllBoxs != null)
        {
            // The recently-used queue holds half the boxes, rounded down: with 9 boxes the last 4
            // positions used are avoided.
            m_FoolproofCount = m_AllBoxs.Length / 2;
            m_Foolproofs = new Queue<GophersUI_Box>();
        }
    }

    private void Update()
    {
		//處理淡出效果
		if (m_UILabCombo_Player!= null)
		{
			// Both combo displays lose one alpha unit per second, so the 0.85 set by
			// SetCombo_Player is gone in 0.85 s.
			m_UILabCombo_Player.alpha -= Time.deltaTime;
			if (m_UILabCombo_Player.alpha < 0)
			{
				m_UILabCombo_Player.alpha = 0;
			}
		}
		if (m_ComboObj != null)
		{
			m_ComboObj.alpha -= Time.deltaTime;
			if (m_ComboObj.alpha < 0)
			{
				m_ComboObj.alpha = 0;
			}
		}

		// Runs before the stage check, so the shown score keeps catching up after the round ends
		// or while paused.
		if (m_CurrShowScore_Player != currScore_Player)
		{
			// The timer drops by 30 per second and resets to 1, giving roughly one step every
			// thirtieth of a second.
			m_StepScoreTimer_Player -= Time.deltaTime * 30;
			if (m_StepScoreTimer_Player <= 0)
			{
				m_StepScoreTimer_Player = 1f;
				int delta = 0;

				// Step size shrinks with the gap so large changes roll up quickly yet land
				// exactly: from 0 toward 1500 the first step is +333, and within 4 of the target
				// it moves by 1.
				int diff = Mathf.Abs(m_CurrShowScore_Player -currScore_Player);
				if (diff > 1000)
				{
					delta = m_CurrShowScore_Player < currScore_Player ? 333 : -333;
				}
				else if (diff > 333)
				{
					delta = m_CurrShowScore_Player < currScore_Player ? 111 : -111;
				}
				else if (diff > 111)
				{
					delta = m_CurrShowScore_Player < currScore_Player ? 37 : -37;
				}
				else if (diff > 37)
				{
					delta = m_CurrShowScore_Player < currScore_Player ? 12 : -12;
				}
				else if (diff > 12)
				{
					delta = m_CurrShowScore_Player < currScore_Player ? 4 : -4;
				}
				else if (diff > 4)
				{
					delta = m_CurrShowScore_Player < currScore_Player ? 2 : -2;
				}
				else
				{
					delta = m_CurrShowScore_Player < currScore_Player ? 1: -1;
				}

				m_CurrShowScore_Player += delta;
				SetCurrScore_Player(m_CurrShowScore_Player);

				// The bar fills against three times the pass score, the score at which
				// GetEvaluation reaches its top tier.
				SetCurrScorePercent((float)m_CurrShowScore_Player/(m_PassScore*3));
			}
		}


        // 非遊戲中
        if (m_CurrStage != EStage.Playing) { return; }

        // 暫停
        if (m_IsPause) { return; }

        // 時間到
        if (m_CurrSec <= 0) { TimeOut(); }

        // 時間倒數
        if (m_CurrSec > 0) { m_CurrSec -= Time.deltaTime; }

        if (m_Stopwatch != null)
        {
            m_Stopwatch.SetCurrTime(m_CurrSec);
        }

        // 正向盒子
        if (m_PBoxTimer <= 0)
        {
            // 重新設定週期
            m_PBoxCycle = GetPBoxCycle();
            // The cycle is re-read at each spawn, so a higher difficulty shortens the very next
            // interval.
            m_PBoxTimer = m_PBoxCycle;

            GophersSetting.GophersUI_BoxData data = m_Setting.GetPBox();

            if (data != null)
            {
                // 產蛋
                CreateBox(data);
            }
            else
            {
                // 取正向物件實例失敗
                SWDApplication.UniWarningDebug("Warning:取禮物實例失敗!");
            }
        }

        m_PBoxTimer -= Time.deltaTime;


        // 反向盒子
        if (m_NBoxTimer <= 0)
        {
            // 重新設定週期
            m_NBoxCycle = GetNBoxCycle();
            m_NBoxTimer = m_NBoxCycle;

            // Counts negative spawns from 1, matching the slot numbers drawn in SetDefault.
            m_EffeftBoxTimes ++;

            GophersSetting.GophersUI_BoxData data = null;

            // A scheduled slot forces an add-time box. Because the list is sorted and the counter
            // rises by one, the matching value is always the first entry, so RemoveAt(0) removes
            // exactly it.
            if (m_AddTimes.Contains(m_EffeftBoxTimes))
            {
                data = m_Setting.GetNBox(GophersUI_Box.EBoxType.AddTime);
                m_AddTimes.RemoveAt(0);
            }
            else
            {
                data = m_Setting.GetNBox();

                // 隨機出到加時禮物，但還沒耗愿期間還是移除
                if(data != null && data.boxType == GophersUI_Box.EBoxType.AddTime && m_AddTimes.Count > 0)
                {
                    m_AddTimes.RemoveAt(Random.Range(0, m_AddTimes.Count));
                }
            }

            if (data != null)
            {
                // 產蛋
                CreateBox(data);
            }
            else
            {
            
                // 取反向物件實例失敗
				SWDApplication.UniWarningDebug("Warning:取禮物實例失敗!");
            }
        }

        m_NBoxTimer -= Time.deltaTime;
    }
		
	private void CreateBox(GophersSetting.GophersUI_BoxData boxData)
	{
		if(boxData == null)
		{
			SWDApplication.UniWarningDebug("Warning:送一顆蛋進場表演失敗，沒有出場資料!");
			return;
		}

		// 隨機固定位置
		GophersUI_Box box = GetRandomFixedTrans();

		if (box == null)
		{
			SWDApplication.UniWarningDebug("Warning:送一顆蛋進場表演失敗，取不到出場位置!");
			return;
		}

		// Lifetime is a random value in the entry's range minus the difficulty offset, never below
		// 0.1 s: a range of 2 to 3 drawing 2.4 with a 0.5 offset gives 1.9, while a 3.0 offset
		// would give -0.6, raised to 0.1.
		float lifeTime = Random.Range(boxData.lifeFloor, boxData.lifeCeil) - GetBoxLifeLess();
		lifeTime = Mathf.Max(lifeTime, 0.1f);

		box.Play(boxData.boxType, lifeTime, boxData.parameter, boxData.spriteName);
	}

    /// <summary>
    /// 隨機取固定有效位置
    /// </summary>
    /// <returns></returns>
    private GophersUI_Box GetRandomFixedTrans()
    {
        // 結果待命
        GophersUI_Box result = null;

        // 沒資料
        if (m_AllBoxs == null) { return null; }

		// 沒資料
        if (m_AllBoxs.Length == 0) { return null; }

        // 儲存格子剩一個
        if (m_AllBoxs.Length == 1) { return m_AllBoxs[0]; }

        // 數量不足
        if (m_FTs == null || m_FTs.Count == 0)
        {
            // 還原快取
            m_FTs = new List<GophersUI_Box>(m_AllBoxs);
        }

		// 防無窮迴圈 暫存值 (正常應該得取完)
		int count = 0;
		// m_FTs works as a bag: each chosen box leaves it and it is refilled from all boxes once
		// empty. Random picks that are still in the recent queue are rejected, for up to 500 tries
		// before the fallback below takes any box left in the bag.
		while (count < 500)
		{
			count ++;

            // 隨機取一個快取
            result = m_FTs[Random.Range(0, m_FTs.Count)];

            // 安全匣中有這個目標
            if (m_Foolproofs.Contains(result))
            {
                result = null;
            }

            // 取得成功
            if (result != null)
            {
                // 移出快取
                m_FTs.Remove(result);
                break;
            }
		}

        // 沒成功
        if (result == null)
        {
            // 隨機取一個(一定有，不可能全在安全匣情況)
            result = m_FTs[Random.Range(0, m_FTs.Count)];

            // 移出快取
            m_FTs.Remove(result);
        }

        // 是否有安全匣
        if (!m_Foolproofs.Contains(result))
        {
            // 加入安全匣
            m_Foolproofs.Enqueue(result);

            // 安全匣容量量已滿
            if (m_Foolproofs.Count > m_FoolproofCount)
            {
                // 抽出最先有的那個
                m_Foolproofs.Dequeue();
            }
        }

        // By this point the chosen box has joined the recent queue and, when the queue grew past
        // its capacity, the oldest entry left, so with 9 boxes the 4 latest stay blocked.
        return result;
    }

    /// <summary>
    /// 時間到
    /// </summary>
    private void TimeOut()
    {
        // Leaving Playing stops the countdown and spawning from the next frame on and makes
        // OnClickBox and OnInvalid ignore input.
        m_CurrStage = EStage.Timeout;

        // 秒數到了

        // 開啟講稱視窗
        if (m_Complete != null)
        {
            m_Complete.SetActive(true);
        }

        // 呼叫關閉視窗方法
        Invoke("CloseUI", 2);

        // 倒數停止
        m_Stopwatch.Stop();
    }

    /// <summary>
    /// 暫停
    /// </summary>
    public override void Pause()
    {
        // Setting m_IsPause stops Update's countdown and spawning; boxes are paused only when the
        // round is in Playing.
        m_IsPause = true;

        if (m_CountdownGO != null)
        {
            // Freezes the countdown animation's tweens so it holds its current look while paused.
            m_CountdownGO.GetComponentInChildren<TweenAlpha>().enabled = false;
            m_CountdownGO.GetComponentInChildren<TweenScale>().enabled = false;
        }

        if (m_CurrStage == EStage.Playing)
        {
            if (m_AllBoxs != null)
            {
                for (int i = m_AllBoxs.Length - 1; i >= 0; i--)
                {
                    m_AllBoxs[i].Pause();
                }
            }
        }

        m_Stopwatch.Pause();
    }

    /// <summary>
    /// 繼續
    /// </summary>
    public override void Resume()
    {
        m_IsPause = false;

        if (m_CountdownGO != null)
        {
            m_CountdownGO.GetComponentInChildren<TweenAlpha>().enabled = true;
            m_CountdownGO.GetComponentInChildren<TweenScale>().enabled = true;
        }

        if (m_CurrStage == EStage.Playing)
        {
            if (m_AllBoxs != null)
            {
                for (int i = m_AllBoxs.Length - 1; i >= 0; i--)
                {
                    m_AllBoxs[i].Resume();
                }
            }
        }

        // Resumes the stopwatch, mirroring the call at the end of Pause.
        m_Stopwatch.Resum();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Initialize()
    {
        if (m_AllBoxs != null)
        {
            for (int i = 0; i < m_AllBoxs.Length; i++)
            {
                if (m_AllBoxs[i] != null)
                {
                    // Registers tap and invalid-hit callbacks on each box; null slots in m_AllBoxs
                    // are skipped here.
                    m_AllBoxs[i].Listener(OnClickBox, OnInvalid);
                }
            }
        }
    }


    /// <summary>
    /// 點擊盒子
    /// </summary>
    private void OnClickBox(GophersUI_Box box)
    {
        // Taps count only while Playing; each handled tap ends with score and break effects and
        // box.OnBreak.
        if (m_CurrStage != EStage.Playing) { return; }

        if (box == null) { return; }

        int floatScore = 0;

        switch (box.boxType)
        {
            // 禮物
            case GophersUI_Box.EBoxType.Gift:

                // 播放聲音
				PlaySound(ESoundType.AddScore);

                floatScore = box.parameter;

				m_Combo_Player ++;

				if (m_Combo_Player >1)
					SetCombo_Player(m_Combo_Player);

                // 算能加多少分數
                if (m_Setting != null)
                {
                    // The bonus percent is comboAdd for each combo step beyond the first, capped
                    // at comboLimit, and its share is rounded up: parameter 10, comboAdd 5 and
                    // combo 4 give 15%, so 10 + ceil(1.5) = 12.
                    int add = m_Setting.comboAdd * (m_Combo_Player -1);
                    add = Mathf.Min(add, m_Setting.comboLimit);

                    floatScore += Mathf.CeilToInt(floatScore * add * 0.01f);
                }

				currScore_Player += floatScore;
				// 沒分數原因，不能扣
				currScore_Player = Mathf.Max(0, currScore_Player);
                break;

            // 壞蛋
            case GophersUI_Box.EBoxType.Less:

                // 播放聲音
				PlaySound(ESoundType.LessScore);

                // The penalty is made negative whatever sign the parameter has, and any combo is
                // reset.
                floatScore = box.parameter > 0 ? -box.parameter : box.parameter;

				m_Combo_Player = 0;

				currScore_Player += floatScore;
				// 沒分數原因，不能扣
				currScore_Player = Mathf.Max(0, currScore_Player);
                break;
            case GophersUI_Box.EBoxType.AddTime:
                PlaySound(ESoundType.AddScore);
                
                // Add-time boxes extend both the countdown and the stopwatch by parameter seconds;
                // floatScore stays 0, so no score popup appears.
                m_CurrSec += box.parameter;
                
                m_Stopwatch.ExtensionOfTime(box.parameter);
                break;
            default:
                break;
        }

			// Runs for every box type, including types that fall to default.
			CreateGetScoreEffect (box.transform.position, floatScore);
			CreateBreakEffect (box.transform.position);


		box.OnBreak();
    }
    /// <summary>
    /// 點到到無效區域
    /// </summary>
    private void OnInvalid(GophersUI_Box box)
    {
        if (m_CurrStage != EStage.Playing) { return; }

        if (box == null) { return; }

		// box 特殊處理
		switch(box.boxType)
		{
			case GophersUI_Box.EBoxType.Gift:
				// Only a gift reported as invalid breaks the combo; other types leave it as is.
				m_Combo_Player =0;
				break;
			case GophersUI_Box.EBoxType.Less:
				break;

		}

    }

	/// <summary>
    /// 設定combo數
    /// </summary>
    private void SetCombo_Player(int combo)
    {
        if (m_ComboObj != null)
        {
            m_ComboObj.alpha = 0.85f;
        }
        if(m_UILabCombo_Player != null)
		{
			m_UILabCombo_Player.text = combo.ToString();
			m_UILabCombo_Player.alpha = 0.85f;
		}
	}

    /// <summary>
    /// 生成訊息用方法
    /// 
    /// IMPORTANT: 需要各個專用遊戲進行tuning
    /// </summary>
	private void CreateGetScoreEffect(Vector3 pos, int score)
    {
        // 要生成的scoreObj
        GameObject scoreGO = null;

        // 根據分數，決定要顯示哪個prefab
        if (score > 0)
        {
            // A score of zero, as from add-time boxes, returns without spawning; the overload
            // taking a prefab does the spawning.
            scoreGO = m_AddSocrePrefab_Player;
        }
        else if (score < 0)
        {
            scoreGO = m_LessSocrePrefab_Player;
        }
        else
        {
            return;
        }

        // 生成物件
        CreateGetScoreEffect(pos, score, scoreGO);
    }

    /// <summary>
    /// The positive cycle is the base minus the offset for the current difficulty: a base of 0.5
    /// with a level-1 offset of 0.1 gives 0.4 once 25 s or fewer remain.
    /// </summary>
    private float GetPBoxCycle()
    {
        if (m_Setting == null) { return 0.0f; }

        GameSpecialUIManager.EHard hard = GetHard();

        switch (hard)
        {
            case GameSpecialUIManager.EHard.Normal:
                return m_Setting.pBoxCycle;

            case GameSpecialUIManager.EHard.Level_1:
                return m_Setting.pBoxCycle - m_Setting.hard_1_Cycle;

            case GameSpecialUIManager.EHard.Level_2:
                return m_Setting.pBoxCycle - m_Setting.hard_2_Cycle;

            case GameSpecialUIManager.EHard.Level_3:
                return m_Setting.pBoxCycle - m_Setting.hard_3_Cycle;

            default:
                return m_Setting.pBoxCycle;
        }
    }

    /// <summary>
    /// The negative cycle applies the same per-level cycle offsets, subtracted from its own base.
    /// </summary>
    private float GetNBoxCycle()
    {
        if (m_Setting == null) { return 0.0f; }

        GameSpecialUIManager.EHard hard = GetHard();

        switch (hard)
        {
            case GameSpecialUIManager.EHard.Normal:
                return m_Setting.nBoxCycle;

            case GameSpecialUIManager.EHard.Level_1:
                return m_Setting.nBoxCycle - m_Setting.hard_1_Cycle;

            case GameSpecialUIManager.EHard.Level_2:
                return m_Setting.nBoxCycle - m_Setting.hard_2_Cycle;

            case GameSpecialUIManager.EHard.Level_3:
                return m_Setting.nBoxCycle - m_Setting.hard_3_Cycle;

            default:
                return m_Setting.pBoxCycle;
        }
    }

    /// <summary>
    /// The lifetime reduction for the current difficulty; CreateBox subtracts it and clamps the
    /// result.
    /// </summary>
    private float GetBoxLifeLess()
    {
        if (m_Setting == null) { return 0.0f; }

        GameSpecialUIManager.EHard hard = GetHard();

        switch (hard)
        {
            // 一般
            case GameSpecialUIManager.EHard.Normal:
                return 0.0f;

            // 難度1
            case GameSpecialUIManager.EHard.Level_1:
                return m_Setting.hard_1_Life;

            // 難度2
            case GameSpecialUIManager.EHard.Level_2:
                return m_Setting.hard_2_Life;

            // 難度3
            case GameSpecialUIManager.EHard.Level_3:
                return m_Setting.hard_3_Life;

            default:
                return 0.0f;
        }
    }

    /// <summary>
    /// Difficulty depends only on remaining seconds, checked from the tightest band: 8 s left gives
    /// Level_2, 25 s gives Level_1 and 25.1 s gives Normal.
    /// </summary>
    private GameSpecialUIManager.EHard GetHard()
    {
        // 遊戲時間低於 5 秒難度為 3
        if (m_CurrSec <= 5) { return GameSpecialUIManager.EHard.Level_3; }

        // 遊戲時間低於 10 秒難度為 2
        if (m_CurrSec <= 10) { return GameSpecialUIManager.EHard.Level_2; }

        // 遊戲時間低於 25 秒難度為 1
        if (m_CurrSec <= 25) { return GameSpecialUIManager.EHard.Level_1; }

        // 遊戲時間高於 25 秒難度為 0
        return GameSpecialUIManager.EHard.Normal;
    }
}
