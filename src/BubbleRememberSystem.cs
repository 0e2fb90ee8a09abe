/*
 * Runs a memory-matching round on a square grid of cards. StartExecute loads the level, sizes the
 * grid to 3 or 4 per side and calls Ready to build and shuffle the cards; the UI countdown then
 * calls Play, whose TipFlow coroutine briefly shows some cards before enabling input. OnClickCard
 * pairs regular cards through CheckResult, Success and Failure, or applies a random effect for
 * joker cards. m_Operable locks input while a flip or effect is pending, and ResetOpera or
 * RandomExecuteEffect unlocks it. Update counts down the stage timer and the score multiplier, and
 * clearing every pair raises m_Round and rebuilds the board.
 */
using System.Collections.Generic;
using UnityEngine;

public class BubbleRememberSystem : IGameStage
{
    /// <summary>
    /// 顯示時間
    /// </summary>
    public const float GAME_TIME = 60f;

    /// <summary>
    /// Group markers for special cards; OnClickCard checks them before pairing, so these cards
    /// never become m_Card_1 or m_Card_2.
    /// </summary>
    private const string JOKER_CARD_P = "joker_Card_p";
    private const string JOKER_CARD_N = "joker_Card_n";
    /// <summary>
    /// Bounds that GetWidth applies to the grid side; Ready has layouts only for sides 3 and 4.
    /// </summary>
    private const int MAX_RANGE_WIDTH = 4;
    private const int MIN_RANGE_WIDTH = 3;

    /// <summary>
    /// 目前時間
    /// </summary>
    private float m_CurrSec;
    /// <summary>
    /// When level data exists, StartExecute sets both from GetWidth, so the grid stays square.
    /// </summary>
    private int m_RowCount = 3;
    private int m_ColumnCount = 3;
    /// <summary>
    /// 牌卡管理清單
    /// </summary>
    private List<BubbleRememberCard> m_AllCards;
    /// <summary>
    /// 操作開關
    /// </summary>
    private bool m_Operable = true;

    /// <summary>
    /// 遊戲設定
    /// </summary>
    [SerializeField]
    private BubbleRememberSetting setting;
    /// <summary>
    /// Chosen in StartExecute; it must be set before Ready runs, since Ready, TipFlow, the effects
    /// and GetPairCount read its values.
    /// </summary>
    private BubbleRememberLevel m_CurrLevelData;
    /// <summary>
    /// 翻牌參照:0
    /// </summary>
    private BubbleRememberCard m_Card_1;
    /// <summary>
    /// 翻牌參照:1
    /// </summary>
    private BubbleRememberCard m_Card_2;
    /// <summary>
    /// 翻牌所需時間
    /// </summary>
    private float m_FlopTime;
    /// <summary>
    /// 目前回合數
    /// </summary>
    private int m_Round;
    /// <summary>
    /// 翻牌成功次數
    /// </summary>
    private int m_SuccessGroupCount;
    /// <summary>
    /// 目前倍數
    /// </summary>
    private float m_CurrMultiple = 1f;
    /// <summary>
    /// Seconds left on the current score multiplier; Update sets m_CurrMultiple back to 1 when this
    /// runs out.
    /// </summary>
    private float m_CurrMultipleTime;

    public BubbleRememberSystem()
    {
        
    }

    public override void StartExecute(
        GameStageSystem.OnStageFinished onFinished, 
        int stageGuid, 
        int executeTimes)
    {
        base.StartExecute(
            onFinished, 
            stageGuid, 
            executeTimes);

        // Starts from the inherited tmpTime unless the level data below supplies its own time.
        m_CurrSec = tmpTime;
        //撈出關卡資料
        var levelData = GameDataDB.StageDB.GetData(stageGuid);
        // Stage levels are counted from 1 while the setting's level enum is indexed from 0, so
        // stage level 1 selects enum value 0.
        if (levelData != null)
            m_CurrLevelData = setting.GetLevelData((EGameStageLevel)(levelData.Level - 1));

        if (m_CurrLevelData != null)
        {
            m_CurrSec = m_CurrLevelData.time;

            // Both sides use the same clamped width, e.g. a rangeWidth of 5 gives a 4x4 grid.
            m_RowCount = GetWidth();
            m_ColumnCount = GetWidth();
            // Copies the level's effect switches onto the shared setting object, overwriting
            // whatever an earlier stage left there.
            setting.PositiveSwitch = m_CurrLevelData.PositiveSwitch;
            setting.NegativeSwitch = m_CurrLevelData.NegativeSwitch;
        }
        if (uiManager != null)
            uiManager.SetCurrSec(m_CurrSec, m_CurrLevelData != null ? m_CurrLevelData.time : m_CurrSec);

        // Prepare the game.
        Ready();

        // After the prepare, start to count down
        if (uiManager != null)
            uiManager.ReadyCountdown(Play, isFirst);
    }

    public override Transform GetFixedTranParent()
    {
        return null;
    }
    public override Transform GetCamPathParent()
    {
        return null;
    }
    public override void OnUseItem(int itemIndex)
    {
        // Do nothing.
    }
    public override void OnQuit()
    {
        // Do nothing.
    }

    #region 遊戲線
    /// <summary>
    /// 遊戲開始
    /// </summary>
    private void Play()
    {
        // The coroutine is hosted on the application instance rather than on this stage.
        SWDApplication.instance.StartCoroutine(TipFlow());
    }
    /// <summary>
    /// 開始提示流
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator TipFlow()
    {
        List<int> lids = new List<int>();
        for (int i = 0; i < m_AllCards.Count; i++)
        {
            lids.Add(i);
        }
        //決定蓋子數量
        var lipCount = m_CurrLevelData.lidCount;
        // A lidCount above the card count covers every card, and a negative one covers none.
        lipCount = Mathf.Clamp(lipCount, 0, m_AllCards.Count);
        //決定蓋子編號
        for (int i = 0; i < (m_AllCards.Count - lipCount); i++)
        {
            // Removes random indexes until lipCount remain; those cards stay face down during the
            // preview, e.g. 9 cards with lidCount 3 shows 6.
            lids.RemoveAt(Random.Range(0, lids.Count));
        }
        //顯示牌面
        if (m_AllCards != null)
        {
            for (int i = 0; i < m_AllCards.Count; i++)
            {
                // m_FlopTime ends up as the duration returned by the last flipped card, and the
                // wait below uses it for all of them.
                if (!lids.Contains(i) &&
                    m_AllCards[i] != null)
                    m_FlopTime = m_AllCards[i].Flop(true);
            }
        }
        //等待翻牌
        yield return new WaitForSeconds(m_FlopTime);
        //等待顯示提示時間
        yield return new WaitForSeconds(setting.TipTime);
        //關閉牌面
        if (m_AllCards != null)
        {
            for (int i = 0; i < m_AllCards.Count; i++)
            {
                if (!lids.Contains(i) &&
                    m_AllCards[i] != null)
                    m_FlopTime = m_AllCards[i].Flop(false);
            }
        }
        //等待翻牌
        yield return new WaitForSeconds(m_FlopTime);
        //開始操作
        isPlaying = true;
        if (uiManager != null)
            uiManager.SetAvatarActive(actName);
    }
    /// <summary>
    /// 準備遊戲
    /// </summary>
    private void Ready()
    {
        if (setting == null)
        {
            SWDApplication.UniWarningDebug("未設置參照:小遊戲設定腳本");
            // A missing reference ends the stage with a Quit evaluation and the current score.
            if (onFinished != null)
                onFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_Quit, currScore, false, null);
            return;
        }
        if (uiManager == null)
        {
            SWDApplication.UniWarningDebug("未設置參照:介面管理實例");
            if (onFinished != null)
                onFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_Quit, currScore, false, null);
            return;
        }
        //清除牌
        ClearCards();
        //buildData
        List<int> indexs = new List<int>();
        // Slot indexes run from 0 to n-1, and each card takes a random unused one, which shuffles
        // the layout.
        for (int i = 0; i < (m_RowCount * m_ColumnCount); i++)
        {
            indexs.Add(i);
        }
        //init
        m_AllCards = new List<BubbleRememberCard>();
        
        var parent = uiManager.GetColumnParent();
        var tmpBallParent = new GameObject("BallParent").transform;
        tmpBallParent.SetParent(parent);
        tmpBallParent.localScale = Vector3.one;
        tmpBallParent.localPosition = Vector3.zero;

        // Requests half the cell count using integer division, e.g. 4 for 3x3 and 8 for 4x4; each
        // regular card below consumes one name from the front.
        List<string> spriteNames = setting.GetSpriteNameGroup((m_RowCount * m_ColumnCount) / 2, null);
        //create
        float distRow = 175f;
        float distColumn = -175f;
        var coreSizeMultiple = Vector3.one * 1.1f;
        // Any other width keeps the 3-side spacing, but GetWidth limits sides to 3 or 4.
        switch (m_RowCount)
        {
            case 3:
                distRow = 175f;
                distColumn = -175f;
                coreSizeMultiple = Vector3.one * 1.1f;
                break;
            case 4:
                distRow = 134f;
                distColumn = -135f;
                coreSizeMultiple = Vector3.one * 0.84f;
                break;
        }
        // These offsets centre the grid on the parent: 3 rows at 175 give x values of -175, 0 and
        // 175, and 4 rows at 134 give -201, -67, 67 and 201.
        float centerRow = -m_RowCount * 0.5f * distRow + (0.5f * distRow);
        float centerColumn = -m_ColumnCount * 0.5f * distColumn + (0.5f * distColumn);
        // Cells not needed for pairs become joker cards, e.g. a 3x3 grid with 3 pairs gives 9 - 6
        // = 3 jokers.
        int nullCardCount = (m_RowCount * m_ColumnCount) - GetPairCount() * 2;
        for (int i = 0; i < (m_RowCount * m_ColumnCount); i++)
        {
            // The loop stops early once the sprite names run out, which leaves the remaining slots
            // empty.
            if (spriteNames.Count <= 0)
                break;
            BubbleRememberCard tmpCard = null;
            if (i < nullCardCount)                          //特殊牌
            {
                // The first positiveCount jokers are positive and the rest negative, e.g. 3 jokers
                // with positiveCount 1 give one positive and two negative.
                if (i < m_CurrLevelData.positiveCount)
                {
                    tmpCard = setting.GetCardNull_P();
                    tmpCard.groupGuid = JOKER_CARD_P;
                }
                else
                {
                    tmpCard = setting.GetCardNull_N();
                    tmpCard.groupGuid = JOKER_CARD_N;
                }
            }
            else                                            //非特殊牌
            {
                tmpCard = setting.GetCardTemplet(spriteNames[0]);
                // The id is unique per card, and OnClickCard uses it to detect a second click on
                // the same card; groupGuid decides whether two cards match.
                tmpCard.id = i + 1;
                tmpCard.groupGuid = spriteNames[0];
                spriteNames.RemoveAt(0);
            }
            //生成位置
            var index = indexs[Random.Range(0, indexs.Count)];
            indexs.Remove(index);
            tmpCard.transform.SetParent(tmpBallParent);
            tmpCard.transform.localScale = coreSizeMultiple;
            // Division by the row count picks the column and the remainder picks the row: in a 3x3
            // grid at 175, index 5 gives x = 175*1 - 175 = 0 and y = -175*2 + 175 = -175.
            tmpCard.transform.localPosition = new Vector3(distRow * (index / m_RowCount) + centerRow,
                distColumn * (index % m_ColumnCount) + centerColumn);
            //掛載公開
            tmpCard.onClickCard = OnClickCard;
            //增添清單
            m_AllCards.Add(tmpCard);
        }
    }
    /// <summary>
    /// 清除牌
    /// </summary>
    private void ClearCards()
    {
        if (m_AllCards == null)
            return;
        //刪除實例
        for (int i = 0; i < m_AllCards.Count; i++)
        {
            if (m_AllCards[i] != null)
                GameObject.Destroy(m_AllCards[i].gameObject);
        }
    }
    /// <summary>
    /// 卡片被點擊
    /// </summary>
    /// <param name="card"></param>
    private void OnClickCard(BubbleRememberCard card)
    {
        // Clicks are ignored before the preview ends, while paused, while a flip or effect is
        // pending, and on cards already matched.
        if (!isPlaying)
            return;
        if (isPause)
            return;
        if (!m_Operable)
            return;
        if (card.isSuccess)
            return;
        // Input stays locked until ResetOpera, ResetFailure's delayed ResetOpera or the end of
        // RandomExecuteEffect unlocks it.
        m_Operable = false;
        // Jokers skip pairing: each is flipped, marked done and resolved by a random effect once
        // its flip ends.
        if (card.groupGuid == JOKER_CARD_P)
        {
            m_FlopTime = card.Flop(true);
            card.isSuccess = true;
            SWDApplication.instance.StartCoroutine(RandomExecuteEffect(m_FlopTime, card, true));
            return;
        }
        if (card.groupGuid == JOKER_CARD_N)
        {
            m_FlopTime = card.Flop(true);
            card.isSuccess = true;
            SWDApplication.instance.StartCoroutine(RandomExecuteEffect(m_FlopTime, card, false));
            return;
        }
        if (m_Card_1 == null)
        {
            m_Card_1 = card;
        }
        else
        {
            // Clicking the already-open first card only unlocks input, and the card stays face up
            // as m_Card_1.
            if(m_Card_1.id == card.id)
            {
                ResetOpera();
                return;
            }
            m_Card_2 = card;
        }
        m_FlopTime = card.Flop(true);
        // Invoke calls by method name after the flip duration, so renaming CheckResult or
        // ResetOpera would stop these calls without a compile error.
        if (m_Card_2 != null)
            Invoke("CheckResult", m_FlopTime);
        else
            Invoke("ResetOpera", m_FlopTime);
    }
    /// <summary>
    /// 執行特殊效果
    /// </summary>
    /// <param name="flopTime"></param>
    /// <param name="card"></param>
    /// <param name="positive"></param>
    private System.Collections.IEnumerator RandomExecuteEffect(float flopTime, BubbleRememberCard card, bool positive)
    {
        yield return new WaitForSeconds(flopTime);
        // Positive jokers draw from the setting's positive pool and negative jokers from the
        // negative pool.
        var type = positive ? setting.RandomGetEffect_P() : setting.RandomGetEffect_N();
        card.ShowEffect(type);
        switch (type)
        {
            case EGameEffectType.Posttive_1_AddSec:
                m_CurrSec += m_CurrLevelData.effectAddLessTime;
                break;
            case EGameEffectType.Posttive_2_AddScore:
                // The bonus is (effectAddLessScore + baseScore) scaled by the multiplier and
                // truncated to int, e.g. 50 + 100 at multiplier 2 adds 300.
                int tmpScore_P = m_CurrLevelData.effectAddLessScore+baseScore;
                tmpScore_P = (int)(tmpScore_P * m_CurrMultiple);
                currScore += tmpScore_P;
                // The total score is floored at zero.
                currScore = Mathf.Max(0, currScore);
                if (uiManager != null)
                    uiManager.CreateScoreEffect(card.transform.position, tmpScore_P, 1);
                break;
            case EGameEffectType.Posttive_3_ScoreDouble:
                // The multiplier lasts effectMultipleTime seconds, counted down in Update, and a
                // later effect replaces it rather than stacking.
                m_CurrMultiple = m_CurrLevelData.effectMultiple;
                m_CurrMultipleTime = m_CurrLevelData.effectMultipleTime;
                if (uiManager != null)
                    uiManager.CreateEffectBallMove(EGameEffectType.Posttive_3_ScoreDouble, card.transform.position, m_CurrLevelData.effectMultipleTime);
                break;
            case EGameEffectType.Posttive_4_Clear:
                break;
            case EGameEffectType.Negative_1_LessSec:
                // This can push m_CurrSec below zero, and Update then calls TimeOut while play
                // continues.
                m_CurrSec -= m_CurrLevelData.effectAddLessTime;
                break;
            case EGameEffectType.Negative_2_LessScore:
                // The penalty mirrors the bonus under the current multiplier, e.g. at 0.5, -(50 +
                // 100) becomes -75.
                int tmpScore_N = -(m_CurrLevelData.effectAddLessScore + baseScore);
                tmpScore_N = (int)(tmpScore_N * m_CurrMultiple);
                currScore += tmpScore_N;
                currScore = Mathf.Max(0, currScore);
                if (uiManager != null)
                    uiManager.CreateScoreEffect(card.transform.position, tmpScore_N, 1);
                break;
            case EGameEffectType.Negative_3_ScoreHalf:
                // Halving uses the reciprocal of effectMultiple, so an effectMultiple of 2 gives
                // 0.5.
                m_CurrMultiple = 1f / m_CurrLevelData.effectMultiple;
                m_CurrMultipleTime = m_CurrLevelData.effectMultipleTime;
                if (uiManager != null)
                    uiManager.CreateEffectBallMove(EGameEffectType.Negative_3_ScoreHalf, card.transform.position, m_CurrLevelData.effectMultipleTime);
                break;
            case EGameEffectType.Negative_4_Clear:
                break;
        }
        // Restores the input that OnClickCard locked for the joker.
        m_Operable = true;
    }
    /// <summary>
    /// 開啟結果檢查
    /// </summary>
    private void CheckResult()
    {
        // A mismatch or a missing card counts as a failure.
        if (m_Card_1 == null || m_Card_2 == null)
        {
            Failure();
        }
        else if (m_Card_1.groupGuid != m_Card_2.groupGuid)
        {
            Failure();
        }
        else
        {
            Success();
        }
    }
    /// <summary>
    /// 失敗
    /// </summary>
    private void Failure()
    {
        if (uiManager != null)
            uiManager.PlaySound(setting.FailureClip);
        // After a short delay ResetFailure turns both cards face down, and input unlocks 0.5 s
        // after that.
        Invoke("ResetFailure", 0.1f);
    }
    /// <summary>
    /// 重設失敗
    /// </summary>
    private void ResetFailure()
    {
        if (m_Card_1 != null)
            m_Card_1.Flop(false);
        if (m_Card_2 != null)
            m_Card_2.Flop(false);
        m_Card_1 = null;
        m_Card_2 = null;

        Invoke("ResetOpera", 0.5f);
    }
    /// <summary>
    /// 重設操作
    /// </summary>
    private void ResetOpera()
    {
        m_Operable = true;
    }
    /// <summary>
    /// 成功
    /// </summary>
    private void Success()
    {
        // Counts the pairs matched on the current board.
        m_SuccessGroupCount++;
        m_Card_1.isSuccess = true;
        m_Card_2.isSuccess = true;
        if (uiManager != null)
        {
            uiManager.CreateEffect(setting.SuccessEffectGO, m_Card_1.transform.position);
            uiManager.CreateEffect(setting.SuccessEffectGO, m_Card_2.transform.position);
            uiManager.PlaySound(setting.SuccessClip);
        }
        // GetScore grows with m_Round before the active multiplier applies, e.g. 200 at multiplier
        // 0.5 gives 100.
        int tmpScore = GetScore();
        tmpScore = (int)(tmpScore * m_CurrMultiple);
        if (uiManager != null)
            uiManager.CreateScoreEffect(m_Card_2.transform.position, tmpScore, m_Round+1);
        currScore += tmpScore;
        currScore = Mathf.Max(0, currScore);
        m_Card_1 = null;
        m_Card_2 = null;
        // Once every pair is matched, the next round starts: Ready and Play are both scheduled at
        // 0.5 s, and Play's TipFlow reads the m_AllCards that Ready rebuilds.
        if (m_SuccessGroupCount >= GetPairCount())
        {
            m_Round++;            
            m_SuccessGroupCount = 0;
            Invoke("Ready", 0.5f);
            isPlaying = false;
            Invoke("Play",0.5f);
        }
        // While the board rebuilds, isPlaying being false still blocks clicks after this unlock.
        ResetOpera();
    }
    /// <summary>
    /// 取得積分
    /// </summary>
    /// <returns></returns>
    private int GetScore()
    {
        // Activity stages ignore baseScore and give 100 plus 100 per round, e.g. 300 in round 2.
        if(GameStageSystem.isActivityStage)
            return Mathf.CeilToInt(100 * (100 + 100 * m_Round) / 100f);
        // Otherwise the score is baseScore scaled by (Floating + 100 per round) percent and
        // rounded up, e.g. baseScore 10, Floating 100 and round 1 give 20.
        return Mathf.CeilToInt(baseScore * (setting.Floating + 100 * m_Round) / 100f);
    }

    //def updata
    protected override void Update()
    {
        base.Update();
        // Both the stage timer and the multiplier timer freeze while paused or between rounds.
        if (!isPlaying)
            return;
        if (isPause)
            return;
        //計時器
        if (m_CurrSec <= 0)
        {
            // The check runs before the decrement, so TimeOut first fires on the frame after the
            // timer reaches zero.
            TimeOut();
        }
        if (m_CurrSec > 0)
            m_CurrSec -= Time.deltaTime;
        if (uiManager != null)
            uiManager.SetCurrSec(m_CurrSec);
        else
            SWDApplication.UniWarningDebug("未設置介面管理參照實例!");
        //倍數
        if (m_CurrMultipleTime > 0)
        {
            // When this reaches zero, the score multiplier returns to 1.
            m_CurrMultipleTime -= Time.deltaTime;
            if (m_CurrMultipleTime <= 0)
            {
                m_CurrMultiple = 1f;
            }
        }
    }
    #endregion

    /// <summary>
    /// Clamps the level width to the range 3 to 4, e.g. 5 becomes 4 and 2 becomes 3, and falls back
    /// to 4 without level data.
    /// </summary>
    public int GetWidth()
    {
        if (m_CurrLevelData != null)
            return Mathf.Clamp(m_CurrLevelData.rangeWidth, MIN_RANGE_WIDTH, MAX_RANGE_WIDTH);
        return MAX_RANGE_WIDTH;
    }
    private int GetPairCount()
    {
        // Pairs are capped at half the cells using integer division, so 3x3 allows 4 and 4x4
        // allows 8, and a smaller pairCount leaves the extra cells as jokers.
        return Mathf.Min((GetWidth() * GetWidth() / 2), m_CurrLevelData.pairCount);
    }
}
