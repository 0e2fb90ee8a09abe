/*
 * Runs one round of a pipe-sorting game, in which boxes travel along a fixed path of points and
 * the player presses pipe buttons to score them. Start builds the path, a pool of boxes and the
 * buttons once, and OpenUI reads the stage's time and pass score; after that, Play starts the
 * round. From then on FixedUpdate counts time down, takes boxes from the pool at an interval that
 * depends on time left, and moves every box in use. Each box reports back through OnSetMove for
 * its next target and through OnBoxClick when pressed. Scored or finished boxes go back to the
 * pool through BoxRemove.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pipe玩法
/// </summary>
public class PipeUIManager : GameSpecialUIManager {
    #region CONST
    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    private const int SEC_COLOR = 5;
    #endregion

    #region Private Property
    /// <summary> 玩法剩餘時間 </summary>
    private float m_CurrSec;
    /// <summary> 玩法最大時間 </summary>
    private float m_MaxSec;
    /// <summary> 上一個顯示秒數 </summary>
    private int m_CurrShowSec;
    #endregion

    /// <summary>
    /// Supplies path and node positions, box and button data, combo bonuses and the per-difficulty
    /// spawn delays.
    /// </summary>
    [SerializeField]
    private PipeSetting m_Setting;
    [SerializeField]
    private Color m_SecNormalColor = Color.white;
    [SerializeField]
    private Color m_SecUrgentColor = Color.red;

    #region Pipe Button
    /// <summary> 管子按鈕模板 </summary>
    [SerializeField]
    private Pipe_Btn m_ButtonSource;
    /// <summary> 管子按鈕集合 </summary>
    [SerializeField]
    private List<Pipe_Btn> m_Buttons;
    /// <summary> 使用管子按鈕的集合 </summary>
    private List<Pipe_Btn> m_UseBtn;
    /// <summary> 可使用管子按鈕集合 </summary>
    private List<Pipe_Btn> m_CanUseBtn;
    /// <summary> 強制使用的隊列 </summary>
    private Queue<Pipe_Btn> m_Foolproofs;
    #endregion

    #region Pipe Box
    /// <summary> 箱子池子數量 </summary>
    [SerializeField]
    private int m_BoxPoolCount = 50;
    /// <summary> 箱子模板 </summary>
    [SerializeField]
    private Pipe_Box m_BoxSource;
    /// <summary> 箱子串 </summary>
    private List<Pipe_Box> m_BoxPool;
    /// <summary> 使用中的箱子列表 </summary>
    private List<Pipe_Box> m_UseBoxList;
    #endregion

    #region Player Parameter
    /// <summary> 玩家的連擊數 </summary>
    private int m_Combo_Player;
    #endregion

    #region Path Button Parameter
    [SerializeField]
    private Transform m_PathBasePos;
    [SerializeField]
    private Transform m_ButtonBasePos;
    [SerializeField]
    private UILabel m_UILabCombo_Player;
    /// <summary>
    /// World points the boxes visit in order; index 0 is where every new box first heads.
    /// </summary>
    private List<Vector3> m_Path;
    /// <summary>
    /// One position per button slot; its count caps m_ButtonCount.
    /// </summary>
    private List<Vector3> m_Node;
    /// <summary>
    /// Entry 0 is the box birth point and entry 1 is the final point a box heads to after the last
    /// path point.
    /// </summary>
    private List<Vector3> m_BornAndEndPos;
    [SerializeField]
    private int m_ButtonCount = 0;
    /// <summary>
    /// Base spawn interval in seconds, before the difficulty addition from GetCreateBoxTime.
    /// </summary>
    [SerializeField]
    private float m_CreateBoxTime;
    #endregion

    #region 顯示用的Private Property
    /// <summary> 創建箱子時間 </summary>
    private float m_CurrCreateBoxTime;

    [SerializeField]
    private List<UISpriteAnimation> m_SpriteAnimations;
    [SerializeField]
    private List<UITweener> m_AnimTweens;

    #endregion

    #region Private Method
    private bool m_IsClick = false;
    #endregion

    [SerializeField]
    private bool m_ButtonRePositionSwitch = false;

    #region Ensure
    /// <summary>
    /// Counter passed to PipeSetting.GetPipBtnData and incremented on each pick with more than one
    /// button, so the setting can tell how many buttons have been handed out.
    /// </summary>
    private int m_Ensure = 0;
    #endregion

    #region Init

    /// <summary>
    /// Prepares a reusable pool of break effects before any box can be scored.
    /// </summary>
    private void Awake() {
        m_BreakEffect = ResourceManager.Instance.GetEffect(BREAK_EFFECT_NAME);
        m_AddClip = ResourceManager.Instance.GetSound("Game_BubbleBreak");
        m_LessClip = ResourceManager.Instance.GetSound("Game_BubbleBreak");
        m_TipClip = ResourceManager.Instance.GetSound("Game_BubbleMove");

        if (m_BreakEffect != null) {
            GameObject breakEffect = Instantiate(m_BreakEffect) as GameObject;
            // Parks the template away from the play area, since it only serves as the pool's
            // source object.
            breakEffect.transform.position = new Vector3(500,500,0);
            
            SM_destroyThisTimed m_Destroy = breakEffect.GetComponent<SM_destroyThisTimed>();

            if (m_Destroy != null) {
                // Removes the timed self-destroy so pooled copies stay alive and can be reused.
                Destroy(m_Destroy);
            }

            //继续把特效节点需要的队列修改等做了
            RenderQueueModifier renderQueueModify = breakEffect.GetComponentInChildren<RenderQueueModifier>();
            UIWidget widget = m_EffectBaseTrans.GetComponent<UIWidget>();
            // Ties the effect's render queue to the effect base widget, so particles sort with
            // that UI layer.
            renderQueueModify.m_target = widget;
            ObjPoolRecycle_Partical objPoolRe = breakEffect.AddComponent<ObjPoolRecycle_Partical>();

            ObjectPool.NewObjectPool(BREAK_EFFECT_NAME, breakEffect, 8, 20);
        }
    }

    private void Start() {
        Initial();
    }

    /// <summary>
    /// Reads stage data; without it the round lasts 30 seconds and passes at 100 points. The
    /// stopwatch is only set up when the data exists.
    /// </summary>
    public override void OpenUI(GameStageSystem.OnStageFinished onFinished, int stageGuid) {
        UIAtlas m_Atlas = AtlasHandler(stageGuid);
        S_Stage_Tmp m_Data = GameDataDB.StageDB.GetData(stageGuid);
        m_OnFinished = onFinished;

        if (m_Data != null) {
            // 取得秒數
            m_CurrSec = m_Data.Time;
            SWDApplication.instance.soundSetting.SetSoundAndPlay(m_Data.Music, true);
        } else {
            m_CurrSec = 30;
        }

        if (m_Data != null) {
            m_PassScore = m_Data.Score;
        } else {
            m_PassScore = 100;
        }
        SetPassScoreUI(m_PassScore);

        UIFade.FadeInFadeOut(new GameObject[] {
            m_UIManagerTop, m_UIManagerBottom, m_UIManagerRight, m_UIManagerLeft
        }, null, OnUIFadeFinished, true, true);

        if (m_Data != null) {
            SetStopwatchParent(m_Data.Stopwatch, m_CurrSec, m_Atlas);
        }
    }

    /// <summary>
    /// The spawn interval is taken from the current difficulty at start, so the first box appears
    /// after one interval.
    /// </summary>
    protected override void Play() {
        m_CurrStage = EStage.Playing;

        m_Stopwatch.Play();
        AnimationSwitch(true);
        m_CreateBoxTime = GetCreateBoxTime();
    }

    /// <summary>
    /// Stars are whole multiples of the pass score, capped at three. For example, a pass score of
    /// 100 with 250 points gives 250 / 100 = 2 stars.
    /// </summary>
    protected override ENUM_GameEvaluation GetEvaluation() {
        int maxScore = m_PassScore;

        int starNum = currScore_Player / maxScore;

        starNum = Mathf.Clamp(starNum, 0, 3);

        return (ENUM_GameEvaluation)starNum;
    }

    public override void Pause() {
        m_IsPause = true;

        if (m_CountdownGO != null) {
            TweenAlpha ta = m_CountdownGO.GetComponentInChildren<TweenAlpha>();
            TweenScale ts = m_CountdownGO.GetComponentInChildren<TweenScale>();
            ta.enabled = false;
            ts.enabled = false;
        }

        // Walks backwards so removing destroyed entries does not skip the next box; each live box
        // loses its collider and stops moving.
        if (m_CurrStage == EStage.Playing && (m_UseBoxList != null)) {
            for (int i = m_UseBoxList.Count - 1; i >= 0; --i) {
                if (m_UseBoxList[i] == null) {
                    m_UseBoxList.RemoveAt(i);
                    continue;
                }
                m_UseBoxList[i].Stop();
            }
        }
        m_Stopwatch.Pause();
    }

    public override void Resume() {
        m_IsPause = false;

        if (m_CountdownGO != null) {
            TweenAlpha ta = m_CountdownGO.GetComponentInChildren<TweenAlpha>();
            TweenScale ts = m_CountdownGO.GetComponentInChildren<TweenScale>();
            ta.enabled = true;
            ts.enabled = true;
        }

        // Mirrors Pause: destroyed boxes are dropped and the live ones are set playing again.
        if (m_CurrStage == EStage.Playing && m_UseBoxList != null) {
            for (int i = m_UseBoxList.Count - 1; i >= 0; --i) {
                if (m_UseBoxList[i] == null) {
                    m_UseBoxList.RemoveAt(i);
                    continue;
                }
                m_UseBoxList[i].Play();
            }
        }
        m_Stopwatch.Resum();
    }
    /// <summary>
    /// A score of zero shows no effect at all; otherwise the sign picks the gain or loss prefab.
    /// </summary>
    void CreateGetScoreEffect(Vector3 pos, int score) {
        GameObject effectObj = null;
        if (score > 0) {
            effectObj = m_AddSocrePrefab_Player;
        } else if (score < 0) {
            effectObj = m_LessSocrePrefab_Player;
        } else {
            return;
        }

        CreateGetScoreEffect(pos, score, effectObj);
    }

    /// <summary>
    /// 秒數到達時，結束玩法
    /// </summary>
    private void TimeOut() {
        // Leaving the Playing stage makes FixedUpdate stop the timer, spawning and movement from
        // the next tick on, while the shown score keeps counting up.
        m_CurrStage = EStage.Timeout;
        AnimationSwitch(false);

        if (m_Complete != null) {
            m_Complete.SetActive(true);
        }

        Invoke("CloseUI", 2f);

        if (m_Stopwatch != null) {
            m_Stopwatch.Stop();
        }
    }

    /// <summary>
    /// Turning animations off also resets each sprite animation, so they restart from the first
    /// frame next time.
    /// </summary>
    private void AnimationSwitch(bool sw) {
        if (m_SpriteAnimations != null && m_SpriteAnimations.Count > 0) {
            for (int i = 0; i < m_SpriteAnimations.Count; i++) {
                m_SpriteAnimations[i].enabled = sw;

                if (!sw) {
                    m_SpriteAnimations[i].Reset();
                }
            }
        }

        if (m_AnimTweens != null && m_AnimTweens.Count > 0) {
            for (int i = 0; i < m_AnimTweens.Count; i++) {
                if (m_AnimTweens[i] != null) {
                    m_AnimTweens[i].enabled = sw;
                }
            }
        }
    }
    #endregion

    #region Public Method
    /// <summary>
    /// 初始化
    /// </summary>
    private void Initial() {
        //安全處理，在跳關狀態下Node不會有資料
        if (m_Setting != null) {
            // Path data is only fetched when it is missing, so calling Initial again keeps the
            // current points.
            if (m_Path == null || m_Node == null) {
                m_Setting.Initial();
                m_Path = m_Setting.GetPath(m_PathBasePos);
                m_Node = m_Setting.GetNode(m_ButtonBasePos);
                m_BornAndEndPos = m_Setting.GetBornAndEndPos(m_PathBasePos);
            }
        }
        
        if (m_Node == null || m_Node.Count == 0) {
            return;
        }

        if (m_Path == null || m_Path.Count == 0) {
            return;
        }

        // Without configured birth and end points, the first and last path points stand in for
        // them.
        if (m_BornAndEndPos == null || m_BornAndEndPos.Count == 0) {
            m_BornAndEndPos = new List<Vector3>();
            m_BornAndEndPos.Add(m_Path[0]);
            m_BornAndEndPos.Add(m_Path[m_Path.Count - 1]);
        }

        m_BoxPool = new List<Pipe_Box>();
        m_UseBoxList = new List<Pipe_Box>();

        m_Buttons = new List<Pipe_Btn>();
        m_CanUseBtn = new List<Pipe_Btn>();
        m_UseBtn = new List<Pipe_Btn>();

        // Each pooled box gets a depth one lower than the one before. For example, 50 boxes over a
        // template depth of 5 run from 65 down to 16.
        int deep = m_BoxPoolCount + m_BoxSource.depth + 10;
        for (int i = 0; i < m_BoxPoolCount; i++) {

            GameObject b = Instantiate(m_BoxSource.gameObject) as GameObject;
            if (b != null) {
                b.transform.parent = m_BoxSource.transform.parent;
                b.transform.localScale = Vector3.one;
                b.SetActive(false);
                Pipe_Box box = b.GetComponent<Pipe_Box>();
                if (box != null) {
                    box.SetBornPos(m_BornAndEndPos[0]);
                    box.depth = deep;
                    deep--;
                    m_BoxPool.Add(box);
                }
            }
        }

        if (m_BoxPool != null) {
            for (int i = 0; i < m_BoxPool.Count; i++) {
                if (m_BoxPool[i] != null) {
                    // All pooled boxes share the same three callbacks, so every box reports to
                    // this manager.
                    m_BoxPool[i].SetCallBack(OnBoxClick, OnInvalid, OnSetMove);
                }
            }
        }
        //初始按鈕
        for (int i = 0; i < m_Node.Count; i++) {
            GameObject b = Instantiate(m_ButtonSource.gameObject) as GameObject;
            if (b != null) {
                b.transform.parent = m_ButtonSource.transform.parent;
                b.transform.localScale = Vector3.one;
                b.SetActive(false);
                Pipe_Btn btn = b.GetComponent<Pipe_Btn>();
                if (btn != null) {
                    btn.SetPos(m_Node[i]);
                    btn.SetIndex(i);
                    // positionIndex keeps the node slot, while SetIndex is overwritten later by
                    // SetButton with the order of use.
                    btn.positionIndex = i;
                    m_Buttons.Add(btn);
                }
            }
        }

        if (m_ButtonCount > m_Node.Count) {
            m_ButtonCount = m_Node.Count;
        }

        //管子按鈕初始化
        m_Foolproofs = new Queue<Pipe_Btn>();
        // Each call picks a distinct button, marks it in use and gives it its pipe data.
        for (int i = 0; i < m_ButtonCount; i++) {
            SetButton();
        }

        //修正顏色順序
        m_UseBtn.Sort((Pipe_Btn x, Pipe_Btn y) => {
            return y.type.CompareTo(x.type);
        });

        //找到可以不用調換位置的按鈕判斷
        int checkIndex = -1;
        // Stops at the first type that appears twice. For example, types [2, 1, 1] leave
        // checkIndex at 1. With no repeated type, checkIndex ends on the lowest type.
        for (int i = 0; i < m_UseBtn.Count; i++) {

            if (checkIndex != m_UseBtn[i].type) {
                checkIndex = m_UseBtn[i].type;
            } else {
                break;
            }
        }

        //先將陣列按照Position排序後再做交換
        m_UseBtn.Sort((Pipe_Btn x, Pipe_Btn y) => {                //先由大到小排
            return y.positionIndex.CompareTo(x.positionIndex);
        });

        // Buttons of the repeated type trade places: the first one found swaps with the
        // highest-position button and the rest swap with the lowest. A button that is itself
        // m_UseBtn[0] swaps with itself and does not move.
        int changeIndex = 0;
        for (int i = 0; i < m_UseBtn.Count; i++) {
            if (m_UseBtn[i].type == checkIndex) {
                //修正陣列
                if (changeIndex == 0) {
                    changeIndex++;
                    ChangePosition(m_UseBtn[i], m_UseBtn[0]);
                } else {
                    ChangePosition(m_UseBtn[i], m_UseBtn[m_UseBtn.Count - 1]);
                }
            }
        }
    }

    /// <summary>
    /// Swaps only the on-screen positions; list order and positionIndex stay the same.
    /// </summary>
    private void ChangePosition(Pipe_Btn x, Pipe_Btn y) {
        Vector3 pos = x.m_ButtonPos;
        x.SetPos(y.m_ButtonPos);
        y.SetPos(pos);
    }

    /// <summary>
    /// 點擊箱子的Callback
    /// </summary>
    /// <param name="iBox"></param>
    private void OnBoxClick(Pipe_Box iBox, Pipe_Btn iBtn, Callback iCallback) {
        // Presses outside the Playing stage are ignored without calling back, so the box stays
        // locked for clicks.
        if (m_CurrStage != EStage.Playing) {
            return;
        }

        // The callback still runs here so that the box clears its pending-click flag.
        if (m_UseBtn == null || m_UseBtn.Count == 0 || iBtn == null) {
            if (iCallback != null) {
                iCallback();
            }
            return;
        }

        int addScore = 0;
        //加分箱子不會有點擊回條
        if (!iBox.IsAddTimeType) {
            // A matching button earns the box's score and a mismatch loses the same amount.
            addScore = iBtn.CheckType(iBox.Type) ? iBox.Score : -iBox.Score;
            CreateGetScoreEffect(iBtn.transform.position, addScore);
        } else {
            PlaySound(ESoundType.AddScore);
            if (m_Stopwatch != null) {
                m_Stopwatch.ExtensionOfTime(addScore);
            }
        }

        CreateBreakEffect(iBtn.transform.position);
        iBox.BoxDisapear();
        BoxRemove(iBox);
        // An add-time box reaches here with 0, which SetScore treats like a miss: the combo resets
        // and the loss sound plays.
        SetScore(addScore);

        // When enabled, the pressed button is retired and a fresh random one takes its place.
        if (m_ButtonRePositionSwitch) {
            ButtonRemove(iBtn);
            SetButton();
        }

        // Runs last so the box accepts another press only after the whole result is applied.
        if (iCallback != null) {
            iCallback();
        }
    }

    /// <summary>
    /// 處理Combo邏輯
    /// </summary>
    /// <param name="iScore"></param>

    private void SetScore(int iScore) {
        if (iScore > 0) {
            m_Combo_Player++;

            if (m_Combo_Player > 1) {
                SetCombo_Player(m_Combo_Player);
            }

            if (m_Setting != null) {
                // The bonus percentage grows by comboAdd for each hit after the first and is
                // capped at comboLimit. For example, comboAdd 10 at combo 4 gives 30, capped to 25
                // by a limit of 25; a 10-point box then gives 10 + ceil(2.5) = 13.
                int comboAddPercent = m_Setting.comboAdd * (m_Combo_Player - 1);
                comboAddPercent = Mathf.Min(comboAddPercent, m_Setting.comboLimit);
                iScore = iScore + Mathf.CeilToInt(iScore * comboAddPercent * 0.01f);
            }
            currScore_Player += iScore;
            // The total never drops below zero.
            currScore_Player = Mathf.Max(0, currScore_Player);

            PlaySound(ESoundType.AddScore);
        } else {
            OnInvalid();
            currScore_Player += iScore;
            currScore_Player = Mathf.Max(0, currScore_Player);
            PlaySound(ESoundType.LessScore);
        }
    }
    private void SetCombo_Player(int combo) {
        if (m_ComboObj != null) {
            m_ComboObj.alpha = 0.85f;
        }

        if (m_UILabCombo_Player != null) {
            m_UILabCombo_Player.text = combo.ToString();
            m_UILabCombo_Player.alpha = 0.85f;
        }
    }

    /// <summary>
    /// 移除箱子，將箱子回收
    /// </summary>
    /// <param name="iBox"></param>
    public void BoxRemove(Pipe_Box iBox) {
        if (iBox == null) {
            return;
        }

        if (m_BoxPool == null) {
            return;
        }

        // When no box is in use, the box is not returned to the pool.
        if (m_UseBoxList == null || m_UseBoxList.Count == 0) {
            return;
        }

        m_UseBoxList.Remove(iBox);
        m_BoxPool.Add(iBox);
    }

    /// <summary>
    /// 失誤處理
    /// </summary>
    public void OnInvalid() {
        // Also wired as each box's miss callback, so a box passing the end breaks the combo.
        m_Combo_Player = 0;
    }

    /// <summary>
    /// 移除按鈕，將按鈕放在狀態初始化的位置
    /// </summary>
    /// <param name="iBtn"></param>
    public void ButtonRemove(Pipe_Btn iBtn) {
        if (iBtn == null) {
            return;
        }

        if (m_UseBtn == null || m_UseBtn.Count == 0) {
            return;
        }
        // The retired button goes back into the pick list so it can be drawn again later.
        iBtn.SetEnable(false);
        // Removal is by reference, so the button is found wherever it now sits in m_UseBtn.
        m_UseBtn.Remove(iBtn);
        m_CanUseBtn.Add(iBtn);
    }

    /// <summary>
    /// 設置一個按鈕
    /// </summary>
    private void SetButton() {
        if (m_UseBtn == null) {
            return;
        }

        // On a null result nothing is added and only a warning is logged.
        Pipe_Btn btn = GetRandomFixedTrans();

        if (btn != null) {
            btn.SetEnable(true);
            // The index is the slot the button takes in m_UseBtn when it is added.
            btn.SetIndex(m_UseBtn.Count);
            m_UseBtn.Add(btn);
        } else {
            SWDApplication.UniWarningDebug("沒有按鈕");
        }
    }

    /// <summary>
    /// 隨機取得一個固定的按鈕位置
    /// </summary>
    /// <returns></returns>
    private Pipe_Btn GetRandomFixedTrans() {
        // With exactly one button, that button is returned every time without new pipe data and
        // without advancing m_Ensure.
        if (m_Buttons == null) {
            return null;
        }

        if (m_Buttons.Count == 0) {
            return null;
        }

        if (m_Buttons.Count == 1) {
            return m_Buttons[0];
        }

        if (m_CanUseBtn == null || m_CanUseBtn.Count == 0) {
            // When the pick list runs out, it is refilled with every button.
            m_CanUseBtn = new List<Pipe_Btn>(m_Buttons);
        }

        Pipe_Btn btn = null;
        // 確保不會找不到
        int infiniteLoopPrevention = 0;
        // Tries up to 500 random picks for a button that is not already in use.
        while (infiniteLoopPrevention < 500) {
            ++infiniteLoopPrevention;
            btn = m_CanUseBtn[UnityEngine.Random.Range(0, m_CanUseBtn.Count)];

            if (m_UseBtn.Contains(btn)) {
                btn = null;
            }

            if (btn != null) {
                m_CanUseBtn.Remove(btn);
                break;
            }
        }
        //如果找不到就在可用按鈕中隨機抽取
        if (btn == null) {
            btn = m_CanUseBtn[UnityEngine.Random.Range(0, m_CanUseBtn.Count)];
            m_CanUseBtn.Remove(btn);
        }

        btn = m_Setting.GetPipBtnData(btn, m_Ensure);

        m_Ensure++;
        return btn;
    }
    #endregion

    /// <summary>
    /// In FixedUpdate, Time.deltaTime is the fixed step, so fades and countdowns advance once per
    /// physics tick.
    /// </summary>
    private void FixedUpdate() {

        #region ShowScore
        if (m_UILabCombo_Player != null) {
            // The combo label is shown at 0.85 alpha and fades by one per second, so it disappears
            // after about 0.85 seconds.
            m_UILabCombo_Player.alpha -= Time.deltaTime;

            if (m_UILabCombo_Player.alpha < 0) {
                m_UILabCombo_Player.alpha = 0;
            }
        }

        if (m_ComboObj != null) {
            m_ComboObj.alpha -= Time.deltaTime;

            if (m_ComboObj.alpha < 0) {
                m_ComboObj.alpha = 0;
            }
        }
        if (m_CurrShowScore_Player != currScore_Player) {
            // The shown score takes one step about every 30th of a second until it equals the real
            // score.
            m_StepScoreTimer_Player -= Time.deltaTime * 30;
            if (m_StepScoreTimer_Player <= 0) {
                m_StepScoreTimer_Player = 1;
                int addValue = 0;
                int deltaValue = Mathf.Abs(m_CurrShowScore_Player - currScore_Player);
                // The step size shrinks as the gap closes. For example, a gap of 500 moves 111 per
                // step, and a gap of 3 moves 1.
                if (deltaValue > 1000) {
                    addValue = m_CurrShowScore_Player < currScore_Player ? 333 : -333;
                } else if (deltaValue > 333) {
                    addValue = m_CurrShowScore_Player < currScore_Player ? 111 : -111;
                } else if (deltaValue > 111) {
                    addValue = m_CurrShowScore_Player < currScore_Player ? 37 : -37;
                } else if (deltaValue > 37) {
                    addValue = m_CurrShowScore_Player < currScore_Player ? 12 : -12;
                } else if (deltaValue > 12) {
                    addValue = m_CurrShowScore_Player < currScore_Player ? 4 : -4;
                } else if (deltaValue > 4) {
                    addValue = m_CurrShowScore_Player < currScore_Player ? 2 : -2;
                } else {
                    addValue = m_CurrShowScore_Player < currScore_Player ? 1 : -1;
                }
                m_CurrShowScore_Player += addValue;
                SetCurrScore_Player(m_CurrShowScore_Player);
                // The bar fills against three times the pass score, which is the three-star mark.
                SetCurrScorePercent(m_CurrShowScore_Player / (float)(m_PassScore * 3));
            }
        }
        #endregion

        if (m_CurrStage != EStage.Playing) {
            return;
        }

        if (m_IsPause) {
            return;
        }

        // 剩餘時間遞減
        if (m_CurrSec <= 0) {
            TimeOut();
        }

        if (m_CurrSec > 0) {
            m_CurrSec -= Time.deltaTime;
        }

        if (m_Stopwatch != null) {
            m_Stopwatch.SetCurrTime(m_CurrSec);
        }

        if (m_Setting == null) {
            return;
        }
        // Spawning stops when the pool is empty, but the interval keeps resetting.
        m_CurrCreateBoxTime -= Time.deltaTime;
        if (m_CurrCreateBoxTime <= 0) {
            m_CurrCreateBoxTime = GetCreateBoxTime();
            CreateBox();
        }

        if (m_UseBoxList != null) {
            // Each box moves itself toward its current target and reports arrival through
            // OnSetMove.
            for (int i = 0; i < m_UseBoxList.Count; i++) {
                m_UseBoxList[i].Move();
            }
        }
    }

    /// <summary>
    /// 創建箱子
    /// </summary>
    private void CreateBox() {
        if (m_BoxPool == null || m_BoxPool.Count == 0) {
            return;
        }

        if (m_Path == null || m_Path.Count == 0) {
            return;
        }

        if (m_Setting == null) {
            return;
        }

        // Takes the oldest box returned to the pool.
        Pipe_Box box = m_BoxPool[0];
        m_BoxPool.RemoveAt(0);

        if (box == null) {
            return;
        }

        // The setting fills in the box's type, speed, score and sprite for the current difficulty.
        box = m_Setting.GetPipeBoxData(box, GetHard());

        box.SetMove(m_Path[0], 0);
        box.Play();
        // The box stays hidden until its first Move call turns it on, so it appears from its birth
        // point heading for m_Path[0].
        box.gameObject.SetActive(false);

        m_UseBoxList.Add(box);
    }

    /// <summary>
    /// 箱子設定移動
    /// </summary>
    /// <param name="iBox"></param>
    /// <param name="iIndex"></param>
    private void OnSetMove(Pipe_Box iBox, int iIndex) {
        // An index of -1 means the box has reached the end point.
        if (iBox == null) {
            return;
        }

        if (iIndex == -1) {
            // Ends the box as a miss and returns it to the pool. Because -1 + 1 = 0, the check
            // below then sets its target back to the first path point, ready for its next use.
            iBox.PassEndPos();
            BoxRemove(iBox);
        }

        // After path point i, the box heads for point i + 1.
        if (iIndex + 1 <= m_Path.Count - 1) {
            iBox.SetMove(m_Path[iIndex + 1], iIndex + 1);
        } else if (m_BornAndEndPos == null || m_BornAndEndPos.Count == 0) {
            iBox.PassEndPos();
            BoxRemove(iBox);
        } else {
            iBox.SetMove(m_BornAndEndPos[1], -1);
        }
    }

    /// <summary>
    /// 取得出箱子的時間
    /// </summary>
    /// <returns></returns>
    private float GetCreateBoxTime() {

        if (m_Setting == null) {
            return 0;
        }
        EHard hard = GetHard();

        switch (hard) {
            case EHard.Normal:
                return m_CreateBoxTime;
            case EHard.Level_1:
                return m_CreateBoxTime + m_Setting.Create_1_Speed;
            case EHard.Level_2:
                return m_CreateBoxTime + m_Setting.Create_2_Speed;
            case EHard.Level_3:
                return m_CreateBoxTime + m_Setting.Create_3_Speed;
        }

        return 0;
    }

    /// <summary>
    /// Difficulty rises as time runs out: above 25 seconds is Normal, 25 and below is Level_1, 10
    /// and below is Level_2, and 5 and below is Level_3. For example, 8 seconds left gives Level_2.
    /// </summary>
    private EHard GetHard() {
        if (m_CurrSec <= 5) {
            return EHard.Level_3;
        } else if (m_CurrSec <= 10) {
            return EHard.Level_2;
        } else if (m_CurrSec <= 25) {
            return EHard.Level_1;
        }

        return EHard.Normal;
    }



}
