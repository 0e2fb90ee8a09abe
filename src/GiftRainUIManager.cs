/*
 * Runs a timed gift-catching minigame in which a player character and an NPC character race to
 * catch boxes falling through the area of a UI scroll view. OpenUI reads the stage's time and pass
 * score, and Play starts the characters. Update then counts down m_CurrSec, fires decorative shots
 * from the emission point, spawns two separately timed streams of falling boxes, and moves the
 * shown scores toward the real ones. Each falling box tests its own overlap with both characters
 * and calls back OnGetBox or OnBoxInvalid, which change scores, combos and speed. Spawn intervals
 * shrink as the remaining time passes the thresholds in GetHard, and allBoxs lets Pause and Resume
 * freeze and restart the boxes in flight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GiftRainUIManager : GameSpecialUIManager
{
    const int SEC_COLOR = 5;

    /// <summary>
    /// Seconds left in the round. Update counts it down while playing, and GetHard reads it to pick
    /// the difficulty.
    /// </summary>
    float m_CurrSec;
    /// <summary>
    /// Consecutive gifts caught by the player. A bomb resets it, and so does any non-bomb box that
    /// drops uncaught.
    /// </summary>
    int m_Combo_Player;
    /// <summary>
    /// NPC分數
    /// </summary>
    [SerializeField]
    UILabel m_UILabScore_NPC;
    /// <summary>
    /// 目前分數(NPC)
    /// </summary>
    protected int currScore_NPC;
    /// <summary>
    /// 現在顯示的分數(NPC)
    /// </summary>
    int m_CurrShowScore_NPC;
    /// <summary>
    /// 現在顯示的分數階層(NPC)
    /// </summary>
    float m_StepScoreTimer_NPC = 1;
    /// <summary>
    /// NPC counterpart of m_Combo_Player, reset under the same conditions.
    /// </summary>
    int m_Combo_NPC;
    float m_MaxSec;
    int m_CurrShowSec;
    [SerializeField]
    UISpriteAnimation m_SprAnimSanta;
    [SerializeField]
    UISpriteAnimation[] m_SprAnimChs;
    [SerializeField]
    Transform m_GameSceneParent;
    [SerializeField]
    Transform m_Emission;
    /// <summary>
    /// 禮物會落地的範圍
    /// </summary>
    UIScrollView m_UIScrViRange;
    [SerializeField]
    GiftRain_Character m_CharacterPlayer;
    [SerializeField]
    GiftRain_Character m_CharacterNPC;
    [SerializeField]
    GameObject m_AddSocrePrefab_NPC;
    [SerializeField]
    GameObject m_LessSocrePrefab_NPC;
    [SerializeField]
    UILabel m_UILabCombo_Player;
    [SerializeField]
    UILabel m_UILabCombo_NPC;
    [SerializeField]
    Color m_SecNormalColor = Color.white;
    [SerializeField]
    Color m_SecUrgentColor = Color.red;
    [SerializeField]
    UIWidget m_UILabCombo_NPC_Pic;

    /// <summary>
    /// Local y at which falling boxes spawn; its negative is passed to each box as its bottom.
    /// </summary>
    float m_FallHeight;
    /// <summary>
    /// Half-width of the drop area minus a margin. Spawn x is drawn between minus and plus this
    /// value, and the characters receive it as their movement range.
    /// </summary>
    float m_SceneWidth;
    [SerializeField]
    GiftRainSetting m_Setting;
    /// <summary>
    /// Seconds between decorative shots from the emission point. SetDefault rounds it to three
    /// frame times of the Santa animation.
    /// </summary>
    float m_ShootCycle;
    float m_ShootTimer;
    /// <summary>
    /// Interval and countdown for boxes from m_Setting.GetPBox. The interval is recomputed at every
    /// spawn.
    /// </summary>
    float m_PBoxCycle;
    float m_PBoxTimer;
    /// <summary>
    /// Same pair of values for boxes from m_Setting.GetNBox.
    /// </summary>
    float m_NBoxCycle;
    float m_NBoxTimer;

    /// <summary>
    /// Box numbers already scored, so a box reported twice is only counted once in OnGetBox.
    /// </summary>
    List<int> m_AlreadyNumber = new List<int>();

    /// <summary>
    /// Falling boxes spawned by Update, kept so Pause and Resume can stop and restart them.
    /// Destroyed boxes compare equal to null under Unity's object equality and are pruned there.
    /// </summary>
    public List<GiftRain_Box> allBoxs { get; private set; }

    /// <summary>
    /// Returns 0 when no setting asset is assigned.
    /// </summary>
    public int GetNPCWaitRange()
    {
        if (m_Setting == null)
        {
            return 0;
        }
        return m_Setting.waitRange_NPC;
    }

    /// <summary>
    /// Finds the drop area under the scene parent here, before Start, because SetDefault measures
    /// it.
    /// </summary>
    void Awake()
    {
        m_UIScrViRange = m_GameSceneParent.GetComponentInChildren<UIScrollView>();
        m_BreakEffect = ResourceManager.Instance.GetEffect(BREAK_EFFECT_NAME);
        m_AddClip = ResourceManager.Instance.GetSound(@"Game_BubbleBreak");
        m_LessClip = ResourceManager.Instance.GetSound(@"Game_BubbleBreak");
        m_TipClip = ResourceManager.Instance.GetSound(@"Game_BubbleMove");

        // Builds one template of the break effect, parked off-screen, and registers it with the
        // object pool so breaking boxes reuse pooled copies.
        if (m_BreakEffect != null)
        {
            GameObject obj = Instantiate(m_BreakEffect) as GameObject;
            obj.transform.position = new Vector3(500, 500, 0);
            // Removing the timed self-destroy component keeps pooled copies alive between uses;
            // the recycle component added below is attached in its place.
            SM_destroyThisTimed timer = obj.GetComponent<SM_destroyThisTimed>();
            if (timer != null)
            {
                GameObject.Destroy(timer);
            }
            // Ties the effect's render queue to the widget on m_EffectBaseTrans so its draw order
            // is set relative to that UI widget.
            RenderQueueModifier mod = obj.GetComponentInChildren<RenderQueueModifier>();
            UIWidget wid = m_EffectBaseTrans.GetComponent<UIWidget>();
            mod.m_target = wid;
            obj.AddComponent<ObjPoolRecycle_Partical>();
            ObjectPool.NewObjectPool(BREAK_EFFECT_NAME, obj, 8, 20);
        }
    }

    // Use this for initialization
    void Start()
    {
        // SetDefault must run before the characters are configured, because it computes the
        // m_SceneWidth they receive. Without m_Setting the characters are not configured here.
        SetDefault();
        allBoxs = new List<GiftRain_Box>();
        if (m_Setting != null)
        {
            if (m_CharacterPlayer != null)
            {
                m_CharacterPlayer.SetDefaultValue(m_SceneWidth, m_Setting.moveSpeed_Player, m_Setting.moveSpeed_PlayerAdd);
            }
            if (m_CharacterNPC != null)
            {
                m_CharacterNPC.SetDefaultValue(m_SceneWidth, m_Setting.moveSpeed_NPC, m_Setting.moveSpeed_NPCAdd);
            }
        }
    }

    /// <summary>
    /// Derives timers and drop-area bounds. The box cycles depend on GetHard, so they reflect
    /// whatever m_CurrSec holds when this runs.
    /// </summary>
    void SetDefault()
    {
        if (m_Setting != null)
        {
            m_PBoxCycle = GetPBoxCycle();
            m_PBoxTimer = m_PBoxCycle;
            m_NBoxCycle = GetNBoxCycle();
            m_NBoxTimer = m_NBoxCycle;
            m_ShootCycle = m_Setting.pBoxCycle;
            // The Santa animation runs three frames per shot. Frames per second is three divided
            // by the shot cycle, truncated and kept at least 1, and the cycle is then recomputed
            // from it. Example: a pBoxCycle of 0.8 gives 3.75, truncated to 3 fps, so a shot fires
            // every 1.0 seconds.
            m_SprAnimSanta.framesPerSecond = (int)((1 / m_ShootCycle) * 3);
            m_SprAnimSanta.framesPerSecond = Mathf.Max(m_SprAnimSanta.framesPerSecond, 1);
            m_ShootCycle = (1f / m_SprAnimSanta.framesPerSecond) * 3;
            m_ShootTimer = m_ShootCycle;
        }

        if (m_UIScrViRange != null)
        {
            // Boxes spawn 50 units above the top of the visible area and have their floor 50 below
            // the bottom. The width keeps 50 units clear of each side.
            m_FallHeight = m_UIScrViRange.panel.GetViewSize().y * 0.5f + 50;
            m_SceneWidth = m_UIScrViRange.panel.GetViewSize().x * 0.5f - 50;
        }
    }

    /// <summary>
    /// Picks the add-score or less-score popup prefab for the catching character by the sign of the
    /// score. A zero score, such as from a speed box, shows no popup.
    /// </summary>
    void CreateGetScoreEffect(Vector3 pos, int score, GiftRain_Character.ECharacterType characterType)
    {
        GameObject prefab = null;
        switch (characterType)
        {
            case GiftRain_Character.ECharacterType.Player:
                if (score > 0)
                {
                    prefab = m_AddSocrePrefab_Player;
                }
                else if (score < 0)
                {
                    prefab = m_LessSocrePrefab_Player;
                }
                else
                {
                    return;
                }
                break;
            case GiftRain_Character.ECharacterType.NPC:
                if (score > 0)
                {
                    prefab = m_AddSocrePrefab_NPC;
                }
                else if (score < 0)
                {
                    prefab = m_LessSocrePrefab_NPC;
                }
                else
                {
                    return;
                }
                break;
        }

        CreateGetScoreEffect(pos, score, prefab);
    }

    /// <summary>
    /// Spawn interval for GetPBox boxes: the base pBoxCycle shortened by the current difficulty's
    /// offset. Example: pBoxCycle 2 and hard_1_Cycle 0.5 give 1.5 seconds while more than 10 and at
    /// most 25 seconds remain.
    /// </summary>
    float GetPBoxCycle()
    {
        if (m_Setting == null)
        {
            return 0;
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
    /// Same rule, applied to nBoxCycle.
    /// </summary>
    float GetNBoxCycle()
    {
        if (m_Setting == null)
        {
            return 0;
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
    /// Maps remaining time to difficulty: at most 5 seconds is Level_3, at most 10 is Level_2, at
    /// most 25 is Level_1, otherwise Normal. A 30-second round therefore runs at Normal for its
    /// first 5 seconds.
    /// </summary>
    EHard GetHard()
    {
        if (m_CurrSec <= 5)
        {
            return EHard.Level_3;
        }
        else if (m_CurrSec <= 10)
        {
            return EHard.Level_2;
        }
        else if (m_CurrSec <= 25)
        {
            return EHard.Level_1;
        }

        return EHard.Normal;
    }

    /// <summary>
    /// Loads stage data by guid. Without data the round lasts 30 seconds, needs 100 points, plays
    /// no stage music and sets up no stopwatch.
    /// </summary>
    public override void OpenUI(GameStageSystem.OnStageFinished onFinished, int stageGuid)
    {
        UIAtlas atlas = AtlasHandler(stageGuid);

        S_Stage_Tmp dat = GameDataDB.StageDB.GetData(stageGuid);
        m_OnFinished = onFinished;
        if (dat != null)
        {
            m_CurrSec = dat.Time;
            
            SWDApplication.instance.soundSetting.SetSoundAndPlay(dat.Music, true);
        }
        else
        {
            m_CurrSec = 30;
        }

        if (dat != null)
        {
            m_PassScore = dat.Score;
        }
        else
        {
            m_PassScore = 100;
        }

        SetPassScoreUI(m_PassScore);

        UIFade.FadeInFadeOut(new GameObject[] { m_UIManagerTop, m_UIManagerBottom, m_UIManagerRight, m_UIManagerLeft },
                              null, OnUIFadeFinished, true, true);
        
        if (dat != null)
        {
            SetStopwatchParent(dat.Stopwatch, m_CurrSec, atlas);
        }
    }

    /// <summary>
    /// Any round the NPC wins is rated ENUM_GameEvaluation_0. Otherwise each full pass score the
    /// player reached counts as one step, capped at 3. Example: a pass score of 100 and a player
    /// score of 250 give 2. A tie is rated by the player's score.
    /// </summary>
    protected override ENUM_GameEvaluation GetEvaluation()
    {
        if (currScore_NPC > currScore_Player)
        {
            return ENUM_GameEvaluation.ENUM_GameEvaluation_0;
        }
        int gotStar = currScore_Player / m_PassScore;
        gotStar = Mathf.Clamp(gotStar, 0, 3);
        return (ENUM_GameEvaluation)gotStar;
    }

    /// <summary>
    /// Switching to Playing is what lets Update run the countdown and the spawns.
    /// </summary>
    protected override void Play()
    {
        m_CurrStage = EStage.Playing;
        AnimationSwitch(true);
        if (m_CharacterPlayer != null)
        {
            m_CharacterPlayer.Play();
        }
        if (m_CharacterNPC != null)
        {
            m_CharacterNPC.Play();
        }
    }

    /// <summary>
    /// Enables or disables the Santa and character sprite animations; disabling also resets them.
    /// </summary>
    void AnimationSwitch(bool sw)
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
                if (m_SprAnimChs[i] == null) continue;
                m_SprAnimChs[i].enabled = sw;
                if (!sw)
                {
                    m_SprAnimChs[i].Reset();
                }
            }
        }
    }

    /// <summary>
    /// Ends the round. Leaving Playing stops counting and spawning from the next frame on; it also
    /// stops animations and characters, shows the completion object, and calls CloseUI by name two
    /// seconds later.
    /// </summary>
    void TimeOut()
    {
        m_CurrStage = EStage.Timeout;

        AnimationSwitch(false);
        if (m_CharacterPlayer != null)
        {
            m_CharacterPlayer.Stop();
        }
        if (m_CharacterNPC != null)
        {
            m_CharacterNPC.Stop();
        }
        if (m_Complete != null)
        {
            m_Complete.SetActive(true);
        }
        base.Invoke("CloseUI", 2);
    }

    /// <summary>
    /// Runs every frame. It always fades combo displays and steps the shown scores, but counts time
    /// and spawns boxes only while playing and unpaused.
    /// </summary>
    void Update()
    {
        if (m_UILabCombo_Player != null)
        {
            // Each combo display loses one alpha unit per second, so a combo shown at 0.85 fades
            // out in about 0.85 seconds.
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

        if (m_UILabCombo_NPC != null)
        {
            m_UILabCombo_NPC.alpha -= Time.deltaTime;
            if (m_UILabCombo_NPC.alpha < 0)
            {
                m_UILabCombo_NPC.alpha = 0;
            }
        }

        if (m_UILabCombo_NPC_Pic != null)
        {
            m_UILabCombo_NPC_Pic.alpha -= Time.deltaTime;
            if (m_UILabCombo_NPC_Pic.alpha < 0)
            {
                m_UILabCombo_NPC_Pic.alpha = 0;
            }
        }

        // The shown player score moves toward the real one in steps that shrink with the gap, so
        // it never overshoots.
        if (m_CurrShowScore_Player != currScore_Player)
        {
            // The step timer drains from 1 at 30 units per second, so a step happens about 30
            // times a second and at most once per frame.
            m_StepScoreTimer_Player -= Time.deltaTime * 30;
            if (m_StepScoreTimer_Player <= 0)
            {
                m_StepScoreTimer_Player = 1;
                int sc = 0;
                // Step size by gap: over 1000 moves 333, over 333 moves 111, over 111 moves 37,
                // over 37 moves 12, over 12 moves 4, over 4 moves 2, otherwise 1. Example: going
                // from 0 toward 50, the shown score reads 12, 24, 28, 32, 36, 40, 42, 44, 46, 47,
                // 48, 49, 50.
                int diff = Mathf.Abs(m_CurrShowScore_Player - currScore_Player);
                if (diff > 1000)
                {
                    sc = m_CurrShowScore_Player < currScore_Player ? 333 : -333;
                }
                else if (diff > 333)
                {
                    sc = m_CurrShowScore_Player < currScore_Player ? 111 : -111;
                }
                else if (diff > 111)
                {
                    sc = m_CurrShowScore_Player < currScore_Player ? 37 : -37;
                }
                else if (diff > 37)
                {
                    sc = m_CurrShowScore_Player < currScore_Player ? 12 : -12;
                }
                else if (diff > 12)
                {
                    sc = m_CurrShowScore_Player < currScore_Player ? 4 : -4;
                }
                else if (diff > 4)
                {
                    sc = m_CurrShowScore_Player < currScore_Player ? 2 : -2;
                }
                else
                {
                    sc = m_CurrShowScore_Player < currScore_Player ? 1 : -1;
                }
                m_CurrShowScore_Player += sc;
                SetCurrScore_Player(m_CurrShowScore_Player);
                // The progress bar treats three times the pass score, the three-star mark, as
                // full.
                SetCurrScorePercent((float)m_CurrShowScore_Player / (m_PassScore * 3));
            }
        }

        // The NPC score display is stepped the same way but has no progress bar.
        if (m_CurrShowScore_NPC != currScore_NPC)
        {
            m_StepScoreTimer_NPC -= Time.deltaTime * 30;
            if (m_StepScoreTimer_NPC <= 0)
            {
                m_StepScoreTimer_NPC = 1;
                int sc = 0;
                int diff = Mathf.Abs(m_CurrShowScore_NPC - currScore_NPC);
                if (diff > 1000)
                {
                    sc = m_CurrShowScore_NPC < currScore_NPC ? 333 : -333;
                }
                else if (diff > 333)
                {
                    sc = m_CurrShowScore_NPC < currScore_NPC ? 111 : -111;
                }
                else if (diff > 111)
                {
                    sc = m_CurrShowScore_NPC < currScore_NPC ? 37 : -37;
                }
                else if (diff > 37)
                {
                    sc = m_CurrShowScore_NPC < currScore_NPC ? 12 : -12;
                }
                else if (diff > 12)
                {
                    sc = m_CurrShowScore_NPC < currScore_NPC ? 4 : -4;
                }
                else if (diff > 4)
                {
                    sc = m_CurrShowScore_NPC < currScore_NPC ? 2 : -2;
                }
                else
                {
                    sc = m_CurrShowScore_NPC < currScore_NPC ? 1 : -1;
                }
                m_CurrShowScore_NPC += sc;
                SetCurrScore_NPC(m_CurrShowScore_NPC);
            }
        }

        // Everything above keeps running after the round ends, so the shown scores finish catching
        // up.
        if (m_CurrStage != EStage.Playing)
        {
            return;
        }

        if (m_IsPause)
        {
            return;
        }

        // When time runs out, TimeOut changes the stage, but the rest of this frame still runs.
        if (m_CurrSec <= 0)
        {
            TimeOut();
        }

        if (m_CurrSec > 0)
        {
            m_CurrSec -= Time.deltaTime;
        }

        if (m_Stopwatch != null)
        {
            m_Stopwatch.SetCurrTime(m_CurrSec);
        }

        if (m_Setting == null)
        {
            return;
        }
        // Decorative shot: a Normal-difficulty box placed at the emission point, which Shoot sends
        // upward and destroys. It is not tracked, cannot be caught and gets no callbacks.
        if (m_ShootTimer <= 0)
        {
            m_ShootTimer = m_ShootCycle;
            GiftRain_Box box = m_Setting.GetPBox(EHard.Normal);
            if (box != null)
            {
                box.transform.parent = m_GameSceneParent;
                box.transform.localScale = Vector3.one;
                box.transform.position = m_Emission.position;
                box.Shoot();
            }
            else
            {
                SWDApplication.UniWarningDebug("Warning:取禮物實例失敗!");
            }
        }
        m_ShootTimer -= Time.deltaTime;

        // The interval is re-read at each spawn, so a rising difficulty level shortens the wait
        // before the next box.
        if (m_PBoxTimer <= 0)
        {
            m_PBoxCycle = GetPBoxCycle();
            m_PBoxTimer = m_PBoxCycle;
            GiftRain_Box box = m_Setting.GetPBox(GetHard());
            if (box != null)
            {
                box.transform.parent = m_GameSceneParent;
                box.transform.localScale = Vector3.one;
                box.transform.localPosition = Vector3.zero;
                if (m_UIScrViRange != null)
                {
                    // Random x across the drop area at spawn height; without the drop area the box
                    // starts at the parent's origin.
                    box.transform.localPosition += new Vector3(UnityEngine.Random.Range(-1 * m_SceneWidth, m_SceneWidth), m_FallHeight, 0);
                }
                // Gives the box its floor, its catch tolerance, both characters to test against
                // and the callbacks it reports to.
                box.setBottom(-m_FallHeight);
                box.SetGetDiff(m_Setting.getDiff);
                box.SetCheckCharacter(new GiftRain_Character[] { m_CharacterPlayer, m_CharacterNPC });
                box.SetCallBack(OnGetBox, OnBoxInvalid);
                if (allBoxs == null)
                {
                    allBoxs = new List<GiftRain_Box>();
                }
                // Tracked before Fall so that Pause can stop it.
                allBoxs.Add(box);
                box.Fall();
            }
            else
            {
                SWDApplication.UniWarningDebug("Warning:取禮物實例失敗!");
            }
        }
        m_PBoxTimer -= Time.deltaTime;

        // Second stream, identical except that it draws from GetNBox on its own interval.
        if (m_NBoxTimer <= 0)
        {
            m_NBoxCycle = GetNBoxCycle();
            m_NBoxTimer = m_NBoxCycle;
            GiftRain_Box box = m_Setting.GetNBox(GetHard());
            if (box != null)
            {
                box.transform.parent = m_GameSceneParent;
                box.transform.localScale = Vector3.one;
                box.transform.localPosition = Vector3.zero;
                if (m_UIScrViRange != null)
                {
                    box.transform.localPosition += new Vector3(UnityEngine.Random.Range(-1 * m_SceneWidth, m_SceneWidth), m_FallHeight, 0);

                }
                box.setBottom(-m_FallHeight);
                box.SetGetDiff(m_Setting.getDiff);
                box.SetCheckCharacter(new GiftRain_Character[] { m_CharacterPlayer, m_CharacterNPC });
                box.SetCallBack(OnGetBox, OnBoxInvalid);
                if (allBoxs == null)
                {
                    allBoxs = new List<GiftRain_Box>();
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
    }

    /// <summary>
    /// Freezes the countdown tweens and both characters; boxes are stopped only while Playing.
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
        if (m_CharacterNPC != null)
        {
            m_CharacterNPC.Stop();
        }
        if (m_CurrStage == EStage.Playing && allBoxs != null)
        {
            // Walks backward so RemoveAt does not skip entries while destroyed boxes are pruned.
            for (int i = allBoxs.Count - 1; i >= 0; i--)
            {
                if (allBoxs[i] == null)
                {
                    allBoxs.RemoveAt(i);
                }
                else
                {
                    allBoxs[i].Stop();
                }
            }
        }
    }

    /// <summary>
    /// Restarts the tweens in every stage, but restarts characters and boxes only while Playing, so
    /// resuming after timeout leaves them still.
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
            if (m_CharacterNPC != null)
            {
                m_CharacterNPC.Play();
            }
            if (allBoxs != null)
            {
                for (int i = allBoxs.Count - 1; i >= 0; i--)
                {
                    if (allBoxs[i] == null)
                    {
                        allBoxs.RemoveAt(i);
                    }
                    else
                    {
                        allBoxs[i].Fall();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called by a box that overlaps a character. Gifts add score with a combo bonus, speed boxes
    /// speed up the catcher, and bombs subtract score, reset the catcher's combo and call Giddy on
    /// it. Every case ends with effects and the box being destroyed.
    /// </summary>
    void OnGetBox(GiftRain_Box box, GiftRain_Character character)
    {
        if (m_CurrStage != EStage.Playing)
        {
            return;
        }
        if (box == null || character == null)
        {
            return;
        }
        // Ignores a box number that has already been counted.
        if (m_AlreadyNumber.Contains(box.number))
        {
            return;
        }
        m_AlreadyNumber.Add(box.number);
        int sc = 0;
        switch (box.boxType)
        {
            case GiftRain_Box.EBoxType.Gife:
                PlaySound(ESoundType.AddScore);
                switch (character.characterType)
                {
                    case GiftRain_Character.ECharacterType.Player:
                        sc = box.score;
                        // The combo counter is shown from the second consecutive catch onward.
                        m_Combo_Player++;
                        if (m_Combo_Player > 1)
                        {
                            SetCombo_Player(m_Combo_Player);
                        }
                        if (m_Setting != null)
                        {
                            // The bonus percent is comboAdd for each catch beyond the first,
                            // capped at comboLimit, and the bonus is rounded up. Example: score
                            // 10, comboAdd 5, third catch: buff 10, bonus ceil(1.0) = 1, total 11.
                            int buff = m_Setting.comboAdd * (m_Combo_Player - 1);
                            buff = Mathf.Min(buff, m_Setting.comboLimit);
                            sc += Mathf.CeilToInt(sc * buff * 0.01f);
                        }
                        currScore_Player += sc;
                        // Scores never drop below zero.
                        currScore_Player = Mathf.Max(0, currScore_Player);
                        break;
                    case GiftRain_Character.ECharacterType.NPC:
                        sc = box.score;
                        m_Combo_NPC++;
                        if (m_Combo_NPC > 1)
                        {
                            SetCombo_NPC(m_Combo_NPC);
                        }
                        if (m_Setting != null)
                        {
                            int buff = m_Setting.comboAdd * (m_Combo_NPC - 1);
                            buff = Mathf.Min(buff, m_Setting.comboLimit);
                            sc += Mathf.CeilToInt(sc * buff * 0.01f);
                        }
                        currScore_NPC += sc;
                        currScore_NPC = Mathf.Max(0, currScore_NPC);
                        break;
                }
                break;
            // Speed boxes leave sc at 0, so no score popup is shown for them.
            case GiftRain_Box.EBoxType.Speed:
                switch (character.characterType)
                {
                    case GiftRain_Character.ECharacterType.Player:
                        if (m_CharacterPlayer != null)
                        {
                            m_CharacterPlayer.AddSpeed();
                        }
                        break;
                    case GiftRain_Character.ECharacterType.NPC:
                        if (m_CharacterNPC != null)
                        {
                            m_CharacterNPC.AddSpeed();
                        }
                        break;
                }
                break;
            case GiftRain_Box.EBoxType.Bomb:
                PlaySound(ESoundType.LessScore);
                switch (character.characterType)
                {
                    case GiftRain_Character.ECharacterType.Player:
                        // The bomb score is always applied as a loss, whatever its sign.
                        sc = box.score > 0 ? -box.score : box.score;
                        m_Combo_Player = 0;
                        currScore_Player += sc;
                        currScore_Player = Mathf.Max(0, currScore_Player);
                        break;
                    case GiftRain_Character.ECharacterType.NPC:
                        sc = box.score > 0 ? -box.score : box.score;
                        m_Combo_NPC = 0;
                        currScore_NPC += sc;
                        currScore_NPC = Mathf.Max(0, currScore_NPC);
                        break;
                }
                character.Giddy();
                break;
        }

        // Popup, break effect and destruction happen for every box type.
        CreateGetScoreEffect(box.transform.position, sc, character.characterType);

        CreateBreakEffect(box.transform.position);

        GameObject.Destroy(box.gameObject);
    }

    /// <summary>
    /// Called once by a box that falls below its invalid line uncaught. A missed gift or speed box
    /// breaks both combos; a missed bomb breaks neither.
    /// </summary>
    void OnBoxInvalid(GiftRain_Box box, GiftRain_Character character)
    {
        if (box == null)
        {
            return;
        }
        if (box.boxType != GiftRain_Box.EBoxType.Bomb)
        {
            m_Combo_Player = 0;
            m_Combo_NPC = 0;
        }
    }

    /// <summary>
    /// Shows the combo at 0.85 alpha; Update then fades it back out.
    /// </summary>
    void SetCombo_Player(int combo)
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
    /// Requires the NPC combo label; without it, the picture is not shown either.
    /// </summary>
    void SetCombo_NPC(int combo)
    {
        if (m_UILabCombo_NPC == null)
        {
            return;
        }
        m_UILabCombo_NPC.text = combo.ToString();
        m_UILabCombo_NPC.alpha = 0.85f;
        if (m_UILabCombo_NPC_Pic != null)
        {
            m_UILabCombo_NPC_Pic.alpha = 0.85f;
        }
    }

    void SetCurrScore_NPC(int score)
    {
        if (m_UILabScore_NPC != null)
        {
            m_UILabScore_NPC.text = score.ToString();
        }
    }

    /// <summary>
    /// Callback signature a box uses to report a catch or a miss; the character is null for a miss.
    /// </summary>
    public delegate void OnGetBoxHandler(GiftRain_Box box, GiftRain_Character character);
}
