/*
 * Drives one timed stage of a side-scrolling catch game. OpenUI loads the stage time and pass
 * score, ReadyCountdown and Play start the round, and from then Update counts the clock down,
 * picks a difficulty from the seconds left, and spawns two independent streams of boxes from
 * m_Setting on their own timers. Each box reports back through OnGetBox when it touches the player
 * and through OnBoxInvalid when it passes its left limit, and those callbacks change score, combo
 * and lives. The round ends when lives run out (GameOver) or time runs out (TimeOut, which may
 * turn remaining lives into bonus score), and the UI closes after a delay.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ScrollRunUIManager : GameSpecialUIManager
{
    /// <summary>
    /// Signature shared by the get and invalid callbacks a box raises; the box passes null as the
    /// character in the invalid case.
    /// </summary>
    public delegate void OnGetBoxHandler(ScrollRun_Box box, ScrollRun_Character character);

    private const int SEC_COLOR = 5;
    private const int MAX_LIFE_POINT = 3;

    #region 參數定義

    /// <summary>
    /// Seconds left in the stage; set in OpenUI, counted down in Update and read by GetHard, so
    /// difficulty rises as it falls.
    /// </summary>
    private float m_CurrSec;

    /// <summary>
    /// Consecutive gifts caught; reset by a bomb hit or by a non-bomb box passing the left limit.
    /// </summary>
    private int m_Combo_Player;

    private float m_MaxSec;
    private int m_CurrShowSec;
    [SerializeField]
    private Color m_SecNormalColor = Color.white;
    [SerializeField]
    private Color m_SecUrgentColor = Color.red;
    [SerializeField]
    private UISpriteAnimation m_SprAnimSanta;
    [SerializeField]
    private UISpriteAnimation[] m_SprAnimChs;
    [SerializeField]
    private Transform m_GameSceneParent;
    private UIScrollView m_UIScrViRange;
    [SerializeField]
    private ScrollRun_Character m_CharacterPlayer;
    [SerializeField]
    private UILabel m_UILabCombo_Player;
    [SerializeField]
    private UITweener[] m_AnimTween;

    /// <summary>
    /// Local x where boxes spawn, just right of the scroll view; its negation is passed to each box
    /// as its end.
    /// </summary>
    private float m_FlyStart;
    /// <summary>
    /// Half the usable view height; boxes spawn with a y inside this band, less 20 units on each
    /// side.
    /// </summary>
    private float m_SceneHeight;
    [SerializeField]
    private ScrollRunSetting m_Setting;

    /// <summary>
    /// The P and N streams keep separate cycles and countdown timers, each reset to the current
    /// cycle when it reaches zero.
    /// </summary>
    private float m_PBoxCycle;
    private float m_PBoxTimer;
    private float m_NBoxCycle;
    private float m_NBoxTimer;

    [SerializeField]
    private ScrollRun_BGManager m_BGManager;
    [SerializeField]
    private GameObject[] m_LifeGOs;
    /// <summary>
    /// Lives left, from 0 to 3; at 0 the game ends, and on time-out the remaining lives are turned
    /// into score.
    /// </summary>
    private int m_CurrLifePoint;
    /// <summary>
    /// Points granted per remaining life at time-out; 0 or less skips that bonus.
    /// </summary>
    private int m_LifeScore;

    [SerializeField]
    private UIWidget m_BombRefe;

    /// <summary>
    /// box.number values already scored, so a box reporting a touch more than once is counted only
    /// once.
    /// </summary>
    private List<int> m_AlreadyNumber = new List<int>();

    public List<ScrollRun_Box> allBoxs { get; private set; } //因為GC要清乾淨實例才能回收所以要列表保存所有實例


    #endregion


    #region Unity static function

    /// <summary>
    /// Runs before Start, so SetDefault can use the scroll view found here. When the break effect
    /// loads, it is instantiated once, parked at a far position, stripped of its
    /// SM_destroyThisTimed component, given a render-queue target and a recycle component, and then
    /// registered as the template of the pool named BREAK_EFFECT_NAME.
    /// </summary>
    private void Awake()
    {
        m_UIScrViRange = m_GameSceneParent.GetComponentInChildren<UIScrollView>();

        m_BreakEffect = ResourceManager.Instance.GetEffect(BREAK_EFFECT_NAME);

        m_AddClip = ResourceManager.Instance.GetSound("Game_BubbleBreak");
        m_LessClip = ResourceManager.Instance.GetSound("Game_BubbleBreak");
        m_TipClip = ResourceManager.Instance.GetSound("Game_BubbleMove");

        if (m_BreakEffect != null)
        {
            GameObject go = Instantiate(m_BreakEffect) as GameObject;

            go.transform.position = new Vector3(500f, 500f, 0f);

            SM_destroyThisTimed destroyThisTimed = go.GetComponent<SM_destroyThisTimed>();

            if (destroyThisTimed != null)
            {
                Destroy(destroyThisTimed);
            }


            RenderQueueModifier renderQueueModifier = go.GetComponentInChildren<RenderQueueModifier>();

            renderQueueModifier.m_target = m_BombRefe;
            

            go.AddComponent<ObjPoolRecycle_Partical>();

            ObjectPool.NewObjectPool(BREAK_EFFECT_NAME, go, 8, 20);


        }

    }

    /// <summary>
    /// SetDefault has to come first because it fills m_SceneHeight, which the player character
    /// receives below. Lives start full at 3.
    /// </summary>
    private void Start()
    {
        SetDefault();

        allBoxs = new List<ScrollRun_Box>();

        if ((m_Setting != null) && (m_CharacterPlayer != null))
        {
            m_CharacterPlayer.SetDefaultValue(m_SceneHeight, m_Setting.moveSpeed_Player);
        }

        m_CurrLifePoint = 3;

        if (m_Setting != null)
        {
            m_LifeScore = m_Setting.GetLifeScore();
        }
    }

    #endregion


    /// <summary>
    /// Both timers start at a full cycle, so the first box of each stream appears one cycle in. The
    /// cycles depend on m_CurrSec through GetHard. Example with a 1280x720 view: m_FlyStart is 690
    /// and m_SceneHeight is 310.
    /// </summary>
    private void SetDefault()
    {
        if (m_Setting != null)
        {
            m_PBoxCycle = GetPBoxCycle();
            m_PBoxTimer = m_PBoxCycle;

            m_NBoxCycle = GetNBoxCycle();
            m_NBoxTimer = m_NBoxCycle;
        }

        if (m_UIScrViRange != null)
        {
            m_FlyStart = m_UIScrViRange.panel.GetViewSize().x * 0.5f + 50f;
            m_SceneHeight = m_UIScrViRange.panel.GetViewSize().y * 0.5f - 50f;
        }

    }

    /// <summary>
    /// Picks the floating score prefab for the player by the sign of the score; a zero score, such
    /// as a life box taken below full lives, shows no effect.
    /// </summary>
    private void CreateGetScoreEffect(Vector3 pos, int score, ScrollRun_Character.ECharacterType characterType)
    {
        GameObject prefeb = null;

        switch (characterType)
        {
            case ScrollRun_Character.ECharacterType.Player:

                if (score > 0)
                {
                    prefeb = m_AddSocrePrefab_Player;

                }
                else if (score < 0)
                {
                    prefeb = m_LessSocrePrefab_Player;

                }
                else
                {
                    return;
                }

                break;

        }

        CreateGetScoreEffect(pos, score, prefeb);
    }

    /// <summary>
    /// Gift-stream spawn interval: the base cycle shortened by the offset for the current
    /// difficulty. Example: pBoxCycle 2 and hard_2_Cycle 0.5 give 1.5 seconds at Level_2.
    /// </summary>
    private float GetPBoxCycle()
    {
        if (m_Setting == null)
        {
            return 0f;
        }

        EHard hard = GetHard();

        switch (hard)
        {
            case EHard.Normal:

                return m_Setting.pBoxCycle;

            case EHard.Level_1:

                return m_Setting.pBoxCycle - m_Setting.hard_1_Cycle;

            case EHard.Level_2:

                return m_Setting.pBoxCycle - m_Setting.hard_2_Cycle;

            case EHard.Level_3:

                return m_Setting.pBoxCycle - m_Setting.hard_3_Cycle;

        }

        return m_Setting.pBoxCycle;
    }

    /// <summary>
    /// Second-stream interval, built the same way from nBoxCycle.
    /// </summary>
    private float GetNBoxCycle()
    {
        if (m_Setting == null)
        {
            return 0f;
        }

        EHard hard = GetHard();

        switch (hard)
        {
            case EHard.Normal:

                return m_Setting.nBoxCycle;

            case EHard.Level_1:

                return m_Setting.nBoxCycle - m_Setting.hard_1_Cycle;

            case EHard.Level_2:

                return m_Setting.nBoxCycle - m_Setting.hard_2_Cycle;

            case EHard.Level_3:

                return m_Setting.nBoxCycle - m_Setting.hard_3_Cycle;

        }

        return m_Setting.pBoxCycle;
    }

    /// <summary>
    /// Maps seconds left to difficulty: above 25 is Normal, over 10 up to 25 is Level_1, over 5 up
    /// to 10 is Level_2, and 5 or less is Level_3. Example: 8 seconds left gives Level_2.
    /// </summary>
    private EHard GetHard()
    {
        if (m_CurrSec <= 5f)
        {
            return EHard.Level_3;

        }
        else if (m_CurrSec <= 10f)
        {
            return EHard.Level_2;

        }
        else if (m_CurrSec <= 25f)
        {
            return EHard.Level_1;
        }
        else
        {
            return EHard.Normal;
        }
    }


    /// <summary>
    /// Falls back to 30 seconds and a pass score of 100 when the stage record is missing; in that
    /// case no music is started.
    /// </summary>
    public override void OpenUI(GameStageSystem.OnStageFinished onFinished, int stageGuid)
    {
        UIAtlas startAtlas = AtlasHandler(stageGuid);

        S_Stage_Tmp data = GameDataDB.StageDB.GetData(stageGuid);

        m_OnFinished = onFinished;

        if (data != null)
        {
            m_CurrSec = data.Time;

            SWDApplication.instance.soundSetting.SetSoundAndPlay(data.Music, true);
        }
        else
        {
            m_CurrSec = 30f;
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

        UIFade.FadeInFadeOut(new GameObject[] { m_UIManagerTop, m_UIManagerBottom, m_UIManagerRight, m_UIManagerLeft }, null, OnUIFadeFinished, true, true);

        // The stopwatch is only set up when the stage record exists.
        if (data != null)
        {
            SetStopwatchParent(data.Stopwatch, m_CurrSec,startAtlas);
        }
    }

    /// <summary>
    /// Stars are whole multiples of the pass score, clamped to 0..3. Example: 250 points with a
    /// pass score of 100 gives 250/100 = 2.
    /// </summary>
    protected override ENUM_GameEvaluation GetEvaluation()
    {
        int star = currScore_Player / m_PassScore;

        star = Mathf.Clamp(star, 0, 3);
        return (ENUM_GameEvaluation)star;
    }

    protected override void ReadyCountdown()
    {
        base.ReadyCountdown();

        // Refreshes the life icons to the current count while the countdown runs.
        SetLifePoint();
    }

    protected override void Play()
    {
        // Entering Playing is what lets Update run the clock and spawn boxes.
        m_CurrStage = EStage.Playing;

        AnimationSwitch(true);

        if (m_CharacterPlayer != null)
        {
            m_CharacterPlayer.Play();
        }

        if (m_BGManager != null)
        {
            m_BGManager.SetSpeed(m_Setting.moveSpeed_BG);
        }

        if (m_Stopwatch != null)
        {
            m_Stopwatch.Play();
        }
    }

    /// <summary>
    /// Switching off also resets the sprite animations; the tweens are only ever enabled here,
    /// never disabled.
    /// </summary>
    private void AnimationSwitch(bool sw)
    {
        if (m_SprAnimSanta != null)
        {
            m_SprAnimSanta.enabled = sw;

            if (!sw)
            {
                m_SprAnimSanta.Reset();
            }
        }

        if (m_SprAnimChs != null)
        {
            for (int i = 0; i < m_SprAnimChs.Length; i++)
            {
                if (m_SprAnimChs[i] == null)
                {
                    continue;
                }

                m_SprAnimChs[i].enabled = sw;

                if (!sw)
                {
                    m_SprAnimChs[i].Reset();
                }
            }
        }

        if (sw && (m_AnimTween != null))
        {
            for (int i = 0; i < m_AnimTween.Length; i++)
            {
                if (m_AnimTween[i] != null)
                {
                    m_AnimTween[i].enabled = sw;
                }
            }

        }
    }

    /// <summary>
    /// Called when lives reach zero. Setting Timeout stops the gameplay part of Update, no life
    /// bonus is given, and the UI closes after 2 seconds.
    /// </summary>
    private void GameOver()
    {
        m_CurrStage = EStage.Timeout;

        AnimationSwitch(false);

        if (m_CharacterPlayer != null)
        {
            m_CharacterPlayer.Stop();
        }

        if (m_Complete != null)
        {
            m_Complete.SetActive(true);
        }

        Invoke("CloseUI", 2f);
    }

    /// <summary>
    /// Update calls this once when time runs out; changing the stage here prevents a second call.
    /// With a positive life score, GetLifeScore closes the UI after the bonus; otherwise it closes
    /// after 2 seconds.
    /// </summary>
    private void TimeOut()
    {
        m_CurrStage = EStage.Timeout;
        AnimationSwitch(false);

        if (m_CharacterPlayer != null)
        {
            m_CharacterPlayer.Stop();
        }

        if (m_Complete != null)
        {
            m_Complete.SetActive(true);
        }

        if (m_LifeScore > 0)
        {
            // The coroutine runs on the application object rather than on this component.
            SWDApplication.instance.StartCoroutine(GetLifeScore());
        }
        else
        {
            Invoke("CloseUI", 2f);
        }

        if (m_Stopwatch != null)
        {
            m_Stopwatch.Stop();
        }

    }

    #region static
    private void Update()
    {
        #region 分數漸變

        // The combo label and combo object fade by one alpha unit per second, so from 0.85 they
        // vanish in about 0.85 seconds.
        if (m_UILabCombo_Player != null)
        {
            m_UILabCombo_Player.alpha -= Time.deltaTime;

            if (m_UILabCombo_Player.alpha < 0f)
            {
                m_UILabCombo_Player.alpha = 0f;
            }
        }

        if (m_ComboObj != null)
        {
            m_ComboObj.alpha -= Time.deltaTime;

            if (m_ComboObj.alpha < 0f)
            {
                m_ComboObj.alpha = 0f;
            }
        }

        // This score animation runs before the stage check, so it keeps counting after the round
        // ends; that is how the time-out life bonus is shown.
        if (m_CurrShowScore_Player != currScore_Player)
        {
            // The timer drops by 30 per second and resets to 1, so a step happens about every 1/30
            // second, and at most once per frame.
            m_StepScoreTimer_Player -= Time.deltaTime * 30;

            if (m_StepScoreTimer_Player <= 0f)
            {
                m_StepScoreTimer_Player = 1f;

                int step = 0;
                // The step size shrinks with the gap. Example: showing 0 with a real score of 20,
                // the display steps by 4 to 8, then by 2 to 16, then by 1 to 20.
                int absLeng = Mathf.Abs(m_CurrShowScore_Player - currScore_Player);

                //Base 3

                if (absLeng > 1000)
                {
                    step = m_CurrShowScore_Player < currScore_Player ? 333 : -333;
                }
                else if (absLeng > 333)
                {
                    step = m_CurrShowScore_Player < currScore_Player ? 111 : -111;
                }
                else if (absLeng > 111)
                {
                    step = m_CurrShowScore_Player < currScore_Player ? 37 : -37;
                }
                else if (absLeng > 37)
                {
                    step = m_CurrShowScore_Player < currScore_Player ? 12 : -12;
                }
                else if (absLeng > 12)
                {
                    step = m_CurrShowScore_Player < currScore_Player ? 4 : -4;
                }
                else if (absLeng > 4)
                {
                    step = m_CurrShowScore_Player < currScore_Player ? 2 : -2;
                }
                else
                {
                    step = m_CurrShowScore_Player < currScore_Player ? 1 : -1;
                }

                m_CurrShowScore_Player += step;

                SetCurrScore_Player(m_CurrShowScore_Player);

                // The bar fills at three times the pass score, the three-star mark. Example: a
                // pass score of 100 and a shown score of 150 give 0.5.
                SetCurrScorePercent((float)m_CurrShowScore_Player / (float)(m_PassScore * 3));
            }
        }

        #endregion


        if (m_CurrStage != EStage.Playing)
        {
            return;
        }

        if (m_IsPause)
        {
            return;
        }

        #region 時間偵測
        // The check runs before the decrement, so the clock can dip slightly below zero and
        // TimeOut fires on the following frame.
        if (m_CurrSec <= 0f)
        {
            TimeOut();
        }

        if (m_CurrSec > 0f)
        {
            m_CurrSec -= Time.deltaTime;
        }


        if (m_Stopwatch != null)
        {
            m_Stopwatch.SetCurrTime(m_CurrSec);
        }

        #endregion

        if (m_Setting == null)
        {
            return;
        }

        #region 物件產生




        // Each spawn recomputes the cycle, so spawns come faster as difficulty rises. The box is
        // parented under the scene and placed at the spawn edge with a random y inside the height
        // band (310 gives -290..290). It is told to end at -m_FlyStart, to check only the player,
        // and to report to OnGetBox and OnBoxInvalid. It is kept in allBoxs so Pause and Resume
        // can reach it, and Fall starts its movement.
        if (m_PBoxTimer <= 0f)
        {
            m_PBoxCycle = GetPBoxCycle();
            m_PBoxTimer = m_PBoxCycle;

            ScrollRun_Box box = m_Setting.GetPBox(GetHard());

            if (box != null)
            {
                box.transform.parent = m_GameSceneParent;
                box.transform.localScale = Vector3.one;
                box.transform.localPosition = Vector3.zero;

                if (m_UIScrViRange != null)
                {
                    box.transform.localPosition += new Vector3(m_FlyStart, Random.Range(-m_SceneHeight + 20f, m_SceneHeight - 20f), 0f);
                }

                box.SetEnd(-m_FlyStart);

                box.SetCheckCharacter(new ScrollRun_Character[] { m_CharacterPlayer });

               box.SetCallBack(OnGetBox, OnBoxInvalid);

                if (allBoxs == null)
                {
                    allBoxs = new List<ScrollRun_Box>();
                }

                allBoxs.Add(box);

                box.Fall();
            }
            else
            {
                SWDApplication.UniWarningDebug("Warning:取禮物實例失敗!");
            }
        }

        // The timer may go below zero by one frame; that overshoot is discarded when the next
        // spawn resets it to a full cycle.
        m_PBoxTimer -= Time.deltaTime;

        // Second stream, built the same way from GetNBox with its own timer.
        if (m_NBoxTimer <= 0f)
        {
            m_NBoxCycle = GetNBoxCycle();
            m_NBoxTimer = m_NBoxCycle;

            ScrollRun_Box box = m_Setting.GetNBox(GetHard());

            if (box != null)
            {
                box.transform.parent = m_GameSceneParent;
                box.transform.localScale = Vector3.one;
                box.transform.localPosition = Vector3.zero;

                if (m_UIScrViRange != null)
                {
                    box.transform.localPosition += new Vector3(m_FlyStart, Random.Range(-m_SceneHeight + 20f, m_SceneHeight - 20f), 0f);
                }

                box.SetEnd(-m_FlyStart);

                box.SetCheckCharacter(new ScrollRun_Character[] { m_CharacterPlayer });

                box.SetCallBack(OnGetBox, OnBoxInvalid);

                if (allBoxs == null)
                {
                    allBoxs = new List<ScrollRun_Box>();
                }

                allBoxs.Add(box);

                box.Fall();
            }
            else
            {
                SWDApplication.UniWarningDebug("Warning:取禮物實例失敗!");
            }
        }

        m_NBoxTimer -= Time.deltaTime;
        #endregion

    }
    #endregion

    /// <summary>
    /// Boxes are stopped only while Playing. The list is walked backwards so that RemoveAt on
    /// destroyed boxes, which compare equal to null in Unity, does not skip entries.
    /// </summary>
    public override void Pause()
    {
        m_IsPause = true;
        if (m_CountdownGO != null)
        {
            m_CountdownGO.GetComponentInChildren<TweenAlpha>().enabled = false;
            m_CountdownGO.GetComponentInChildren<TweenScale>().enabled = false;
        }
        if (m_CharacterPlayer != null)
        {
            m_CharacterPlayer.Stop();
        }

        if ((m_CurrStage == EStage.Playing) && (allBoxs != null))
        {
            for (int i = allBoxs.Count - 1; i >= 0; i--)
            {
                if (allBoxs[i] == null)
                {
                    allBoxs.RemoveAt(i);
                    continue;
                }

                allBoxs[i].Stop();
            }
        }

        m_Stopwatch.Pause();
    }

    /// <summary>
    /// Mirrors Pause; the player and boxes restart only if the round is still Playing, and Fall
    /// resumes each box's movement.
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
            if (m_CharacterPlayer != null)
            {
                m_CharacterPlayer.Play();
            }

            if (allBoxs != null)
            {
                for (int i = allBoxs.Count - 1; i >= 0; i--)
                {
                    if (allBoxs[i] == null)
                    {
                        allBoxs.RemoveAt(i);
                        continue;
                    }

                    allBoxs[i].Fall();
                }
            }
        }

        m_Stopwatch.Resum();
    }

    /// <summary>
    /// Handles a box touching the player. Gifts add box.score plus a combo bonus of comboAdd
    /// percent for each extra consecutive catch, capped at comboLimit and rounded up. Example:
    /// score 10, comboAdd 5 and the fourth gift in a row give 15 percent, ceil(1.5) = 2, so 12
    /// points. Life boxes add a life below 3 and otherwise score as gifts. Bombs subtract the
    /// absolute score, reset the combo, cost a life and end the game at zero. The score never drops
    /// below 0.
    /// </summary>
    private void OnGetBox(ScrollRun_Box box, ScrollRun_Character character)
    {
        if (m_CurrStage != EStage.Playing)
        {
            return;
        }

        if ((box == null) || (character == null))
        {
            return;
        }

        // Duplicate numbers are ignored, so one box cannot be scored twice.
        if (m_AlreadyNumber.Contains(box.number))
        {
            return;
        }

        m_AlreadyNumber.Add(box.number);

        int gainScore = 0;

        switch (box.boxType)
        {
            case ScrollRun_Box.EBoxType.Gife:

                PlaySound(ESoundType.AddScore);

                switch (character.characterType)
                {
                    case ScrollRun_Character.ECharacterType.Player:

                        gainScore = box.score;

                        m_Combo_Player++;

                        // The combo label appears from the second consecutive gift onward.
                        if (m_Combo_Player > 1)
                        {
                            SetCombo_Player(m_Combo_Player);
                        }

                        if (m_Setting != null)
                        {
                            int comboP = m_Setting.comboAdd * (m_Combo_Player - 1);

                            comboP = Mathf.Min(comboP, m_Setting.comboLimit);

                            gainScore += Mathf.CeilToInt(gainScore * comboP * 0.01f);
                        }


                        currScore_Player += gainScore;

                        currScore_Player = Mathf.Max(0, currScore_Player);

                        break;


                }

                break;

            case ScrollRun_Box.EBoxType.Life:

                if (m_CurrLifePoint < 3)
                {
                    m_CurrLifePoint++;

                    SetLifePoint();
                }
                else
                {
                    // At full lives a life box is worth its score as a gift, with the gift sound
                    // and combo.
                    goto case ScrollRun_Box.EBoxType.Gife;
                }

                break;

            case ScrollRun_Box.EBoxType.Bomb:

                PlaySound(ESoundType.LessScore);

                switch (character.characterType)
                {
                    case ScrollRun_Character.ECharacterType.Player:

                        // Always negative for a nonzero score, whatever the sign stored on the
                        // box.
                        gainScore = box.score > 0 ? -box.score : box.score;

                        m_Combo_Player = 0;

                        currScore_Player += gainScore;

                        currScore_Player = Mathf.Max(0, currScore_Player);

                        m_CurrLifePoint--;

                        SetLifePoint();

                        if (m_CurrLifePoint <= 0)
                        {
                            GameOver();
                        }

                        break;
               

                }

                // Invincibility is granted only if the hit did not end the game.
                if (m_CurrLifePoint > 0)
                {
                    character.Invincible();
                }
                break;
        }

        // Bomb boxes are not destroyed here; other box types are removed after the effects are
        // spawned at their position.
        CreateGetScoreEffect(box.transform.position, gainScore, character.characterType);
        CreateBreakEffect(box.transform.position);//爆破
        if (box.boxType != ScrollRun_Box.EBoxType.Bomb)
        {
            Destroy(box.gameObject);
        }
    }

    /// <summary>
    /// Called when a box passes its left limit. Letting a gift or life box pass breaks the combo;
    /// dodging a bomb does not.
    /// </summary>
    private void OnBoxInvalid(ScrollRun_Box box, ScrollRun_Character character)
    {
        if (box == null)
        {
            return;
        }

        if (box.boxType != ScrollRun_Box.EBoxType.Bomb)
        {
            m_Combo_Player = 0;
        }
    }

    /// <summary>
    /// Raises the combo label and object alpha to 0.85, from which Update fades them out.
    /// </summary>
    private void SetCombo_Player(int combo)
    {
        if (m_ComboObj != null)
        {
            m_ComboObj.alpha = 0.85f;
        }

        if (m_UILabCombo_Player != null)
        {
            m_UILabCombo_Player.text = combo.ToString();
            m_UILabCombo_Player.alpha = 0.85f;
        }
    }

    /// <summary>
    /// Requires exactly three icons. Icons with an index below the life count get FadeInFadeOut and
    /// the rest get FadeOutFadeIn. Example: with 2 lives, icons 0 and 1 count as remaining and icon
    /// 2 as spent.
    /// </summary>
    private void SetLifePoint()
    {
        if ((m_LifeGOs == null) || (m_LifeGOs.Length != 3))
        {
            SWDApplication.UniWarningDebug("Warning:設定生命點數顯示失敗，介面顯示失敗!");
            return;
        }

        for (int i = 0; i < m_LifeGOs.Length; i++)
        {
            if (i < m_CurrLifePoint)
            {
                UIFade.FadeInFadeOut(m_LifeGOs[i], null, null, null, true);
            }
            else
            {
                UIFade.FadeOutFadeIn(m_LifeGOs[i], null, null, null, 0f, true);
            }
        }
    }

    /// <summary>
    /// After a 2 second pause, works from the highest remaining life down, fading its icon and
    /// adding m_LifeScore about every 0.65 seconds. Example: 2 lives and a life score of 50 add 100
    /// points in two steps, which Update then animates. CloseUI follows 1.1 seconds after the last
    /// step. m_CurrLifePoint itself is not changed.
    /// </summary>
    private IEnumerator GetLifeScore()
    {
        yield return new WaitForSeconds(2f);

        int index = m_CurrLifePoint - 1;

        while (index >= 0)
        {
            UIFade.FadeOutFadeIn(m_LifeGOs[index], null, null, null, 0f, true);

            yield return new WaitForSeconds(0.3f);

            currScore_Player += m_LifeScore;

            currScore_Player = Mathf.Max(0, currScore_Player);

            yield return new WaitForSeconds(0.35f);

            index--;
        }

        Invoke("CloseUI", 1.1f);
    }
}
