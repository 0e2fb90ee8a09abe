/*
 * Runs a timed picture-swapping puzzle stage. A grid of cards cut from one randomly chosen atlas
 * is shown face-up, flipped down, shuffled, then turned face-up in scrambled slots for the player
 * to swap back. StartExecute reads the level data and grid size, Ready builds the cards, and the
 * UI countdown calls Play, which chains TipFlow, RandomMove and StartOpera through coroutines and
 * Invoke. Each card keeps its home slot in id and its current slot in positionIndex; a swap
 * exchanges positionIndex, and CheckResult scores cards whose two values match. When every card
 * matches, RestartReady rebuilds the grid with a new atlas, while Update runs the timer,
 * multiplier and card effect countdowns only while isPlaying is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 泡泡、拼圖小遊戲
/// </summary>
public class BubbleJigsawSystem : IGameStage
{
    /// <summary>
    /// 基礎時間
    /// </summary>
    public const float GAME_TIME = 60f;
    /// <summary>
    /// Upper limits for the grid width and height returned by GetWidth and GetHeight.
    /// </summary>
    private const int MAX_RANGE_WIDTH = 4;
    private const int MAX_RANGE_HEIGHT = 3;
    /// <summary>
    /// 當前剩餘秒數
    /// </summary>
    private float currSec = 0;
    /// <summary>
    /// Level settings, card templates, sounds and effects; Ready ends the stage as quit when this
    /// is not assigned.
    /// </summary>
    [SerializeField]
    private BubbleJigsawSetting setting = null;
    /// <summary>
    /// 所有牌子
    /// </summary>
    private List<BubbleJigsawCard> allCards;
    /// <summary>
    /// Selection state: card_1 holds the first pick, card_2 is set only when a second, different
    /// card starts a swap, and CheckResult clears both.
    /// </summary>
    private BubbleJigsawCard choosedCard_1;
    private BubbleJigsawCard choosedCard_2;
    /// <summary>
    /// 成功次數
    /// </summary>
    private int successTimes = 0;
    /// <summary>
    /// 翻卡花費動畫時間
    /// </summary>
    private float flopTime = 0;
    /// <summary>
    /// Atlas names read by GetRandomAtlas; excludes holds those already used, so each picture is
    /// shown once before any repeats.
    /// </summary>
    private List<string> atlasNames;
    private List<string> excludes;
    /// <summary>
    /// m_RowCount is used as the number of cards per row (the x count) and m_ColumnCount as the
    /// number of rows; without level data the grid stays 3 by 3.
    /// </summary>
    private int m_RowCount = 3;
    private int m_ColumnCount = 3;
    /// <summary>
    /// Cards created per picture; the scoring, shuffle and completion loops run over this count.
    /// </summary>
    private int m_CardMaxCount = 9;
    private BubbleJigsawLevel m_CurrLevelData;
    /// <summary>
    /// World positions of the slots in solved order, filled in TipFlow and indexed by positionIndex
    /// - 1 in RandomMove.
    /// </summary>
    private List<Vector3> m_FinalPositions;
    /// <summary>
    /// Slot arrangement from GetRealOdera in which no card stays home, used by the last shuffle
    /// round.
    /// </summary>
    private int[] realOdera;
    /// <summary>
    /// Shuffle rounds left in the current RandomMove chain; reset to 4 when the chain finishes.
    /// </summary>
    private int randomTimes = 4;
    /// <summary>
    /// Score multiplier set by the multiplier effects, with its remaining seconds; Update returns
    /// it to 1 when the time runs out.
    /// </summary>
    private float m_CurrMultiple = 1f;
    private float m_CurrMultipleTime = 0f;
    /// <summary>
    /// 當成功完成一次後，要等待的秒數, 再重新開始
    /// </summary>
    private float successDisplayTime = 1.5f;

    /// <summary>
    /// 開始執行
    /// </summary>
    public override void StartExecute(GameStageSystem.OnStageFinished onFinished, int stageGuid, int executeTimes)
    {
        base.StartExecute(onFinished, stageGuid, executeTimes);
        // Starts from the base stage time; level data overrides it below.
        currSec = tmpTime;
        //---------------------------------------------
        S_Stage_Tmp data = GameDataDB.StageDB.GetData(stageGuid);
        if (data != null)
        {
            // Stage levels start at 1 while EGameStageLevel is indexed from 0, so level 1 maps to
            // value 0.
            m_CurrLevelData = setting.GetLevelData((EGameStageLevel)(data.Level - 1));
        }
        //---------------------------------------------
        if (m_CurrLevelData != null)
        {
            currSec = m_CurrLevelData.time;
            setting.PositiveSwitch = m_CurrLevelData.PositiveSwitch;
            setting.NegativeSwitch = m_CurrLevelData.NegativeSwitch;
            // 設置(長 寬)
            m_RowCount = GetWidth();
            m_ColumnCount = GetHeight();
            m_CardMaxCount = m_RowCount * m_ColumnCount;
            // Since the value equals the lower bound, Clamp returns the product itself: 4 by 3
            // gives Clamp(12, 12, 9), which swaps the bounds and returns Mathf.Clamp(12, 9, 12) =
            // 12.
            m_CardMaxCount = Clamp(m_CardMaxCount, m_RowCount * m_ColumnCount, 9);
        }
        //---------------------------------------------
        if (uiManager != null)
        {
            // Without level data the current seconds stand in for the level time.
            uiManager.SetCurrSec(currSec, m_CurrLevelData != null ? m_CurrLevelData.time : currSec);
        }
        //---------------------------------------------
        Ready();
        if (uiManager != null)
        {
            // Play runs only after the UI ready countdown finishes, through the OnGameStart
            // callback.
            uiManager.ReadyCountdown(new OnGameStart(this.Play), this.isFirst);
        }
    }

    /// <summary>
    /// Clamps value between two bounds given in either order; equal bounds return that bound.
    /// </summary>
    int Clamp(int value, int _1, int _2)
    {
        if (_1 == _2)
        {
            return _1;
        }
        if (_1 > _2)
        {
            return Mathf.Clamp(value, _2, _1);
        }
        return Mathf.Clamp(value, _1, _2);
    }


    /// <summary>
    /// 取得固定道具區的Transform
    /// </summary>
    public override Transform GetFixedTranParent()
    {
        // This stage has no fixed item area.
        return null;
    }

    /// <summary>
    /// 取得升火車選單的Transform
    /// </summary>
    public override Transform GetCamPathParent()
    {
        return null;
    }

    /// <summary>
    /// 按下使用道具的按鈕時的事件處理
    /// </summary>
    public override void OnUseItem(int itemIndex)
    {

    }

    /// <summary>
    /// 當小遊戲結束時的事件處理
    /// </summary>
    public override void OnQuit()
    {
    }

    #region Private Functions
    /// <summary>
    /// 隨機產生牌子
    /// </summary>
    private void Ready()
    {
        // Each missing dependency ends the stage at once with a quit evaluation and the current
        // score, before any cards are built.
        if (setting == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置參照:小遊戲設定腳本");
            if (onFinished != null)
            {
                onFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_Quit, currScore, false, null);
            }
            return;
        }
        if (uiManager == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置參照:介面管理實例");
            if (onFinished != null)
            {
                onFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_Quit, currScore, false, null);
            }
            return;
        }
        // Destroys the previous picture's cards; the list itself is replaced below.
        ClearCards();
        UIAtlas atlas = GetRandomAtlas();
        if (atlas == null)
        {
            SWDApplication.UniWarningDebug("ERROR:找不到樣版圖集！");
            if (onFinished != null)
            {
                onFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_Quit, currScore, false, null);
            }
            return;
        }
        List<int> pos = new List<int>();
        for (int i = 0; i < m_RowCount * m_ColumnCount; i++)
        {
            pos.Add(i);
        }
        allCards = new List<BubbleJigsawCard>();
        Transform container = uiManager.GetColumnParent();
        // New container for this picture's cards, centred under the column parent at unit scale.
        Transform ballParent = new GameObject("BallParent").transform;
        ballParent.parent = container;
        ballParent.localScale = Vector3.one;
        ballParent.localPosition = Vector3.zero;
        // Sprite names atlasName_1 to atlasName_N, one per card in reading order.
        Queue<string> names = new Queue<string>();
        for (int i = 1; i <= m_CardMaxCount; i++)
        {
            if (i > m_CardMaxCount)
            {
                break;
            }
            names.Enqueue(atlas.name + "_" + i);
        }
        // HEIGHT is negative so later rows go down the screen.
        float WIDTH = 180f;
        float HEIGHT = -180f;
        // 計算排列基礎
        float baseX = -(m_RowCount * 0.5f * WIDTH) + 0.5f * WIDTH;
        float baseY = -m_ColumnCount * 0.5f * HEIGHT + 0.5f * HEIGHT;
        // 計算最終的位置
        m_FinalPositions = new List<Vector3>();
        for (int i = 1; i <= m_RowCount * m_ColumnCount; i++)
        {
            if (names.Count <= 0)
            {
                break;
            }
            string n = names.Dequeue();
            BubbleJigsawCard card_1 = setting.GetCardTemplet(n, atlas);
            // id is the home slot counted from 1, and positionIndex starts equal to it, so cards
            // are built in the solved layout.
            card_1.id = i;
            int index = i - 1;
            card_1.transform.parent = ballParent;
            card_1.transform.localScale = Vector3.one;
            // index % m_RowCount picks the column and index / m_RowCount the row, e.g. index 4 in
            // a 3-wide grid sits at column 1, row 1.
            card_1.transform.localPosition = new Vector3(index % m_RowCount * WIDTH + baseX, index / m_RowCount * HEIGHT + baseY, 0f);
            card_1.positionIndex = index + 1;
            // Clicks come back to OnClickCard.
            card_1.onClickCard = this.OnClickCard;
            allCards.Add(card_1);
        }
    }

    private void ClearCards()
    {
        if (allCards == null)
        {
            return;
        }
        for (int i = 0; i < allCards.Count; i++)
        {
            if (allCards[i] != null)
            {
                UnityEngine.Object.Destroy(allCards[i].gameObject);
            }
        }
    }

    private UIAtlas GetRandomAtlas()
    {
        // Atlas names come from consecutive sentence records in this fixed id range; reading stops
        // at the first missing or empty entry.
        int begin = 9021;
        int end = 9040;
        atlasNames = new List<string>();
        for (int i = begin; i <= end; i++)
        {
            S_Sentence_Tmp data = GameDataDB.SentenceDB.GetData(i);
            if (data != null)
            {
                string _name = data.Sentence;
                if (!string.IsNullOrEmpty(_name))
                {
                    atlasNames.Add(_name);
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        if (excludes == null)
        {
            excludes = new List<string>();
        }
        // With no names there is no picture, and Ready ends the stage.
        if (atlasNames.Count == 0)
        {
            SWDApplication.UniWarningDebug("Error : 未設置題庫，必須在路徑Resources/Assetbundles/Atlas/UI 處放置Atlas!");
            return null;
        }
        List<string> _atlasNames = new List<string>();
        for (int i = 0; i < atlasNames.Count; i++)
        {
            if (excludes.Contains(atlasNames[i]))
            {
                continue;
            }
            _atlasNames.Add(atlasNames[i]);
        }
        string atlasName = string.Empty;
        // Once every atlas has been used, the pick comes from the full list and the used list is
        // cleared, so the new pick starts the next cycle.
        if (_atlasNames.Count == 0)
        {
            atlasName = atlasNames[UnityEngine.Random.Range(0, atlasNames.Count)];
            excludes.Clear();
        }
        else
        {
            atlasName = _atlasNames[UnityEngine.Random.Range(0, _atlasNames.Count)];
        }
        excludes.Add(atlasName);
        // A null atlas here also makes Ready end the stage.
        UIAtlas atlas = ResourceManager.Instance.GetUI(atlasName);
        return atlas;
    }

    private void Play()
    {
        // Runs on the application's coroutine host.
        SWDApplication.instance.StartCoroutine(TipFlow());
    }

    IEnumerator TipFlow()
    {
        if (allCards != null)
        {
            for (int i = 0; i < allCards.Count; i++)
            {
                if (allCards[i] != null)
                {
                    // flopTime keeps the duration returned by the last card flipped, and that
                    // value is the wait for all of them.
                    flopTime = allCards[i].Flop(true);
                }
            }
        }
        yield return new WaitForSeconds(flopTime);
        // The face-up preview lasts setting.TipTime before the cards turn back.
        yield return new WaitForSeconds(setting.TipTime);
        if (allCards != null)
        {
            for (int i = 0; i < allCards.Count; i++)
            {
                if (allCards[i] != null)
                {
                    flopTime = allCards[i].Flop(false);
                }
            }
        }
        yield return new WaitForSeconds(flopTime);
        // Cards are still in solved order here, so entry i records the position of slot i + 1.
        m_FinalPositions = new List<Vector3>();
        for (int i = 0; i < allCards.Count; i++)
        {
            m_FinalPositions.Add(allCards[i].transform.position);
        }
        // Computed once per picture, before the shuffle chain starts.
        realOdera = GetRealOdera();
        RandomMove();
    }

    void RandomMove()
    {
        List<int> towards = new List<int>();
        for (int i = 0; i < allCards.Count; i++)
        {
            towards.Add(i + 1);
        }
        float duration = 0.25f;
        for (int i = 0; i < allCards.Count; i++)
        {
            int index = 0;
            // Only the final round uses the derangement, so each card ends away from its home
            // slot; earlier rounds assign a random permutation of 1..Count.
            if (randomTimes <= 1)
            {
                // E.g. if realOdera[0] is 2, card 0 (id 1) ends in slot 3.
                index = realOdera[i] + 1;
            }
            else
            {
                index = towards[UnityEngine.Random.Range(0, towards.Count)];
                towards.Remove(index);
            }
            Vector3 targetPos = m_FinalPositions[index - 1];
            allCards[i].positionIndex = index;
            // iTween.Defaults is shared, so the ease type is set again before each move.
            iTween.Defaults.easeType = iTween.EaseType.linear;
            iTween.MoveTo(allCards[i].gameObject, targetPos, duration);
        }
        // Starting from 4, the rounds at 4, 3 and 2 are random shuffles and the round at 1 uses
        // the derangement; then StartOpera runs and the count resets for the next picture.
        randomTimes--;
        if (randomTimes <= 0)
        {
            SWDApplication.instance.StartCoroutine(StartOpera());
            randomTimes = 4;
        }
        else
        {
            Invoke("RandomMove", duration); // 使用Invoke是為了朝目標位移的動作播放過程不會被中斷
        }
    }

    IEnumerator StartOpera()
    {
        yield return new WaitForSeconds(0.5f);

        if (allCards != null)
        {
            // 處理旋轉牌
            List<int> turns = new List<int>();
            for (int i = 0; i < allCards.Count; i++)
            {
                turns.Add(i);
            }
            // Removes Count - turnCount random indices, leaving turnCount cards to rotate by
            // turnAngles; e.g. 9 cards with turnCount 2 removes 7 and rotates 2.
            for (int i = 0; i < allCards.Count - m_CurrLevelData.turnCount; i++)
            {
                turns.RemoveAt(UnityEngine.Random.Range(0, turns.Count));
            }
            for (int i = 0; i < allCards.Count; i++)
            {
                if (turns.Contains(i))
                {
                    allCards[i].SetRotate(m_CurrLevelData.turnAngles);
                }
                if (allCards[i] != null)
                {
                    flopTime = allCards[i].Flop(true);
                }
            }
        }
        yield return new WaitForSeconds(flopTime);
        // 處理給定正面
        for (int i = 0; i < m_CardMaxCount; i++)
        {
            // Any card already in its home slot is shown as placed.
            if (allCards[i].id == allCards[i].positionIndex)
            {
                allCards[i].Proper(true);
            }
        }
        if (m_CurrLevelData.initPositiveCound > 0)
        {
            List<int> indexs = new List<int>();
            for (int i = 0; i < m_CardMaxCount; i++)
            {
                indexs.Add(i);
            }
            // Keeps initPositiveCound random values from 0 to m_CardMaxCount - 1; cards whose
            // positionIndex is among them get a random effect from the setting lasting
            // positiveEffeftLife.
            for (int i = 0; i < m_CardMaxCount - m_CurrLevelData.initPositiveCound; i++)
            {
                indexs.RemoveAt(UnityEngine.Random.Range(0, indexs.Count));
            }
            for (int i = 0; i < allCards.Count; i++)
            {
                if (indexs.Contains(allCards[i].positionIndex))
                {
                    allCards[i].OpenEffect(setting.RandomGetEffect(), m_CurrLevelData.positiveEffeftLife);
                }
            }
        }
        // 開始判斷
        CheckResult();
        //---------------------------------------------
        if (uiManager != null)
        {
            // By this point CheckResult, called with no selection, has set isPlaying unless the
            // picture was already complete, so input and the timer are live.
            uiManager.SetAvatarActive(actName);
        }
    }

    /// <summary>
    /// Two-step selection: the first click picks a card, clicking the same card cancels, and a
    /// different card triggers a swap.
    /// </summary>
    private void OnClickCard(BubbleJigsawCard card)
    {
        if (!isPlaying)
        {
            return;
        }
        if (isPause)
        {
            return;
        }
        if (card == null)
        {
            return;
        }
        // Placed cards cannot be selected again; the failure clip signals it.
        if (card.isSuccess)
        {
            uiManager.PlaySound(setting.FailureClip);
            return;
        }
        if (uiManager != null)
        {
            uiManager.PlaySound(GameStageUIManager.ESoundType.Select);  // 下指令，請火焰偵查員點選某顆泡泡

        }
        if (choosedCard_1 == null)
        {
            choosedCard_1 = card;
            choosedCard_1.Focus(true);
            if (choosedCard_2 != null)
            {
                choosedCard_2.Focus(false);
                choosedCard_2 = null;
            }
        }
        else if (choosedCard_1 == card)
        {
            choosedCard_1.Focus(false);
            choosedCard_1 = null;
            if (choosedCard_2 != null)
            {
                choosedCard_2.Focus(false);
                choosedCard_2 = null;
            }
        }
        else
        {
            choosedCard_2 = card;
            // Input stays blocked until CheckResult runs after the swap animation.
            isPlaying = false;
            ChangeCard(choosedCard_1, choosedCard_2);
            choosedCard_2.Focus(false);
            choosedCard_1.Focus(false);
        }
    }

    /// <summary>
    /// Swaps the two selected cards' screen positions with a 0.25 s tween and their positionIndex
    /// values at once, so the later check sees the new slots.
    /// </summary>
    private void ChangeCard(BubbleJigsawCard card_1, BubbleJigsawCard card_2)
    {
        Vector3 pos_1 = choosedCard_2.transform.position;
        Vector3 pos_2 = choosedCard_1.transform.position;
        float duration = 0.25f;
        iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
        iTween.MoveTo(choosedCard_1.gameObject, pos_1, duration);
        iTween.MoveTo(choosedCard_2.gameObject, pos_2, duration);
        if (uiManager != null)
        {
            uiManager.PlaySound(GameStageUIManager.ESoundType.Move); // 下指令，下達交換泡泡的指令
        }
        int index = choosedCard_1.positionIndex;
        choosedCard_1.positionIndex = choosedCard_2.positionIndex;
        choosedCard_2.positionIndex = index;
        Invoke("CheckResult", duration + 0.05f);  // 交換結束後才開始判斷
    }

    /// <summary>
    /// Scores the last swap, if any, then checks the whole picture; with no selection only the
    /// completion check runs.
    /// </summary>
    private void CheckResult()
    {
        bool isSuccess = false;
        if (choosedCard_1 != null && choosedCard_2 != null)
        {
            // 判斷 choosedCard_2 是否成功
            if (choosedCard_2.id == choosedCard_2.positionIndex)
            {
                ExecuteEffect(choosedCard_2.currEffect, choosedCard_2.transform.position);
                choosedCard_2.Proper(true);
                choosedCard_2.SetRotate(0);
                int get = GetScore();
                get = (int)(get * m_CurrMultiple);
                if (uiManager != null)
                {
                    uiManager.CreateScoreEffect(choosedCard_2.transform.position, get, successTimes + 1, false);
                }
                currScore += get;
                isSuccess = true;
            }
            // 判斷 choosedCard_1 是否成功
            if (choosedCard_1.id == choosedCard_1.positionIndex)
            {
                ExecuteEffect(choosedCard_1.currEffect, choosedCard_1.transform.position);
                choosedCard_1.Proper(true);
                choosedCard_1.SetRotate(0);
                // If card 2 also scored, card 1 counts as one more success, raising its score step
                // and the count shown.
                int add = (isSuccess ? 1 : 0);
                int get = GetScore(add);
                get = (int)(get * m_CurrMultiple);
                if (uiManager != null)
                {
                    uiManager.CreateScoreEffect(choosedCard_1.transform.position, get, successTimes + 1 + add, false);
                }
                currScore += get;
                isSuccess = true;
            }
            // Effects of both swapped cards are switched off whether or not they scored.
            choosedCard_1.EffectSwitch(false);
            choosedCard_2.EffectSwitch(false);
            if (isSuccess)
            {
                uiManager.PlaySound(setting.SuccessClip);
            }
            else
            {
                uiManager.PlaySound(setting.FailureClip);
            }
        }
        bool isCompleted = true;
        // The picture is complete only when every card sits in its home slot.
        for (int i = 0; i < m_CardMaxCount; i++)
        {
            if (allCards[i].id != allCards[i].positionIndex)
            {
                isCompleted = false;
                break;
            }
        }
        switch (isCompleted)
        {
            case false:// 未成功完成：判斷是否繼續小遊戲
                // Re-enables input for the next swap.
                isPlaying = true;
                break;
            case true: // 本幅畫完成：重新開始
                // successTimes counts completed pictures and raises every later score; isPlaying
                // stays false, so the timer halts until the next picture's StartOpera calls
                // CheckResult again.
                for (int i = 0; i < m_CardMaxCount; i++)
                {
                    allCards[i].Proper(false);
                }
                successTimes++;
                SWDApplication.instance.StartCoroutine(RestartReady());
                break;
            default:
                break;
        }
        choosedCard_2 = null;
        choosedCard_1 = null;
    }

    /// <summary>
    /// Score grows with completed pictures: in activity stages it is 100 + 100 × (successTimes +
    /// addTimes), so 0 gives 100 and 2 gives 300; otherwise baseScore × Floating × (1 +
    /// successTimes + addTimes) / 100 rounded up, e.g. baseScore 100, Floating 10 and a count of 1
    /// give 20.
    /// </summary>
    private int GetScore(int addTimes = 0)
    {

        if (GameStageSystem.isActivityStage)
        {
            return Mathf.CeilToInt(100f * (100 + (successTimes + addTimes) * 100) / 100);
        }

        return Mathf.CeilToInt(baseScore * (setting.Floating + (successTimes + addTimes) * setting.Floating) / 100f);
    }

    /// <summary>
    /// Applies the effect of a card that reached home: time effects change currSec, score effects
    /// add or remove a fixed amount scaled by the multiplier, and multiplier effects set
    /// m_CurrMultiple for effectMultipleTime seconds.
    /// </summary>
    private void ExecuteEffect(EGameEffectType effect, Vector3 pos)
    {
        switch (effect)
        {
            // 正面作用
            case EGameEffectType.Posttive_1_AddSec:
                currSec += m_CurrLevelData.effectAddLessTime;
                break;
            case EGameEffectType.Posttive_2_AddScore:
                int addScore = baseScore + m_CurrLevelData.effectAddLessScore;
                addScore = (int)(m_CurrMultiple * addScore);
                if (uiManager != null)
                {
                    uiManager.CreateScoreEffect(pos + new Vector3(0, 0.1f, 0), addScore, 0, false);
                }
                currScore += addScore;
                break;
            case EGameEffectType.Posttive_3_ScoreDouble:
                // Both multiplier effects take the same effectMultiple from the level data.
                m_CurrMultiple = m_CurrLevelData.effectMultiple;
                m_CurrMultipleTime = m_CurrLevelData.effectMultipleTime;
                if (uiManager != null)
                {
                    uiManager.CreateEffectBallMove(EGameEffectType.Posttive_3_ScoreDouble, pos, m_CurrLevelData.effectMultipleTime);
                }
                break;
            case EGameEffectType.Posttive_4_Clear:
                break;
            // 負面作用
            case EGameEffectType.Negative_1_LessSec:
                currSec -= m_CurrLevelData.effectAddLessTime;
                break;
            case EGameEffectType.Negative_2_LessScore:
                int lessScore = -(baseScore + m_CurrLevelData.effectAddLessScore);
                lessScore = (int)(m_CurrMultiple * lessScore);
                if (uiManager != null)
                {
                    uiManager.CreateScoreEffect(pos + new Vector3(0, 0.1f, 0), lessScore, 0, false);
                }
                currScore += lessScore;
                // This effect never takes the score below 0.
                currScore = Mathf.Max(0, currScore);
                break;
            case EGameEffectType.Negative_3_ScoreHalf:
                m_CurrMultiple = m_CurrLevelData.effectMultiple;
                m_CurrMultipleTime = m_CurrLevelData.effectMultipleTime;
                if (uiManager != null)
                {
                    uiManager.CreateEffectBallMove(EGameEffectType.Negative_3_ScoreHalf, pos, m_CurrLevelData.effectMultipleTime);
                }
                break;
            case EGameEffectType.Negative_4_Clear:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shows the finished picture for successDisplayTime, flips cards down, waits the flip plus 0.5
    /// s, then builds and starts a new picture.
    /// </summary>
    IEnumerator RestartReady()
    {
        yield return new WaitForSeconds(successDisplayTime);
        if (allCards != null)
        {
            for (int i = 0; i < allCards.Count; i++)
            {
                if (allCards[i] != null)
                {
                    flopTime = allCards[i].Flop(false);
                }
            }
        }
        yield return new WaitForSeconds(flopTime + 0.5f);
        Ready();
        Play();
    }

    protected override void Update()
    {
        base.Update();
        // The timer, multiplier and card effects tick only while input is enabled, so they pause
        // during preview, shuffle and swap animation.
        if (!isPlaying)
        {
            return;
        }
        if (isPause)
        {
            return;
        }
        if (currSec <= 0)
        {
            TimeOut();
        }
        if (currSec > 0)
        {
            currSec -= Time.deltaTime;
        }
        //---------------------------------------------
        if (uiManager != null)
        {
            uiManager.SetCurrSec(currSec, 0f);
        }
        else
        {
            SWDApplication.UniWarningDebug("Warning:未設置介面管理參照實例!");
        }
        //---------------------------------------------
        if (m_CurrMultipleTime > 0)
        {
            m_CurrMultipleTime -= Time.deltaTime;
            if (m_CurrMultipleTime <= 0)
            {
                m_CurrMultiple = 1f;
            }
        }
        //---------------------------------------------
        if (allCards != null)
        {
            for (int i = 0; i < allCards.Count; i++)
            {
                if (allCards[i] != null)
                {
                    allCards[i].EffectCountdown();
                }
            }
        }
    }

    /// <summary>
    /// Builds a random order of 0 to m_CardMaxCount - 1 with no value at its own index: each slot
    /// before the last draws a remaining value other than its index, and if the one value left for
    /// the last slot equals it, the whole draw restarts. With 3 cards, drawing 1 then 0 leaves 2
    /// for slot 2 and retries; drawing 1 then 2 gives [1, 2, 0].
    /// </summary>
    private int[] GetRealOdera()
    {
        List<int> poss = new List<int>();
        List<int> towards = new List<int>();
        for (int i = 0; i < m_CardMaxCount; i++)
        {
            towards.Add(i);
        }
        for (int i = 0; i < m_CardMaxCount; i++)
        {
            if (i < m_CardMaxCount - 1)
            {
                int index = -1;
                // Before the last slot at least two values remain, so a value other than i is
                // always available.
                while (index == -1 || index == i)
                {
                    index = towards[UnityEngine.Random.Range(0, towards.Count)];
                }
                towards.Remove(index);
                poss.Add(index);
            }
            else
            {
                if (i != towards[0])
                {
                    poss.Add(towards[0]);
                }
                else
                {
                    return GetRealOdera();
                }
            }
        }
        return poss.ToArray();
    }

    /// <summary>
    /// Because the lower bound is the value itself, only the upper limit applies, e.g. a width of 6
    /// gives 4; without level data the width is 4.
    /// </summary>
    public int GetWidth()
    {
        if (m_CurrLevelData != null)
        {
            return Mathf.Clamp(m_CurrLevelData.rangeWidth, m_CurrLevelData.rangeWidth, MAX_RANGE_WIDTH);
        }
        return 4;
    }
    /// <summary>
    /// Same for height with MAX_RANGE_HEIGHT, e.g. 5 gives 3; without level data the height is 3.
    /// </summary>
    public int GetHeight()
    {
        if (m_CurrLevelData != null)
        {
            return Mathf.Clamp(m_CurrLevelData.rangeHeight, m_CurrLevelData.rangeHeight, MAX_RANGE_HEIGHT);
        }
        return 3;
    }
    #endregion


    #region 教學提示
    /// <summary>
    /// 教學示範流程
    /// </summary>
    private void Teaching()
    {

    }
    #endregion
}
