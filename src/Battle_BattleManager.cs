/*
 * Runs the on-screen flow of a scissors/stone/cloth card battle: the entry animation, a countdown
 * for picking a card, the round result, an animated transfer of bonus points, and the closing
 * reward panel. Callers fill in names, cards, avatars and round data, then call ActiveEnableUI.
 * After that, Update moves from stage to stage by polling flags (battlePreparing, activeBattle,
 * countDownBonus, startBonusCount, battlePlaying) and checking whether the Animation component is
 * still playing. A card press sends the choice through JsonSlot_Battle.BattlePlay. In each round
 * SetUsedCardInfo has to run before ShowResult, because ShowResult divides the point pools it
 * stored and the bonus coroutines read its result array. Every timer compares a deadline with
 * S_Tools.GetServerDateTime rather than with frame time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Battle_BattleManager : MonoBehaviour
{
    #region UI References

    public UISprite background;
    public UILabel battleTiming;
    public UILabel bonusWaitLabel;
    public GameObject battleCard;
    /// <summary>
    /// Indexed in step with the array passed to SetPlayerCardsSetting, so it needs at least that
    /// many entries.
    /// </summary>
    public UISprite[] playerCards;
    public GameObject playerBattleBoard;
    public GameObject enemyBattleBoard;
    public GameObject playerUseCard;
    public GameObject enemyUseCard;
    public UILabel playerAddition;
    public UILabel enemyAddition;
    /// <summary>
    /// Slot 0 shows the round points and then the points still waiting to transfer, slot 1 the
    /// bonus text, and slot 2 the Win/Deuce/Lose word; every slot gets the same result colour.
    /// </summary>
    public UILabel[] playerWinOrLose;
    public UILabel[] enemyWinOrLose;
    /// <summary>
    /// Slot 0 holds the name, slot 1 the BP and slot 2 the GP figure that animates during the bonus
    /// count; enemyInfos uses the same layout.
    /// </summary>
    public UILabel[] playerInfos;
    public UILabel[] enemyInfos;
    public UISprite fansArtistPortrait;
    public UISprite enemyArtistPortrait;
    public UITexture m_PlayerAvatar;
    public UITexture m_TargetAvatar;
    public UILabel[] pointBonus;
    public UILabel dialogueLabel;
    public UILabel battleRound;
    public GameObject ruleDescription;
    public GameObject battleReward;
    public UILabel oldRankLabel;
    public UILabel newRankLabel;
    public UILabel viewsLabel;
    public UILabel pastAreaLabel;
    public UILabel newAreaLabel;
    public Color winColorTop;
    public Color winColorBottom;
    public Color deuceColorTop;
    public Color deuceColorBottom;
    public Color loseColorTop;
    public Color loseColroBottom;
    public GameObject enemyTip;
    public UISprite tipSprite;
    public UILabel tipLabel;
    public GameObject bonusButton;
    public UILabel bonusRate;
    public UILabel rateCountLabel;
    #endregion

    #region Public properties

    /// <summary>
    /// Set by the caller before ActiveEnableUI. While it is true, the rule sheet opens after the
    /// entry animation and the first card tip waits for OnRuleClose, which also clears this flag.
    /// </summary>
    public bool isFirstBattle { get; set; }
    #endregion

    #region Private properties

    private string DEF_Scissors_Sprite_Name = "BattleCard_Scissors";
    private string DEF_Stone_Sprite_Name = "BattleCard_Stone";
    private string DEF_Paper_Sprite_Name = "BattleCard_Cloth";

    /// <summary>
    /// Seconds allowed to pick a card in each round; when they run out, Update picks a card at
    /// random.
    /// </summary>
    private float DEF_Battle_Time_Count = 30;
    /// <summary>
    /// Seconds shown on bonusWaitLabel before the bonus count begins.
    /// </summary>
    private float DEF_Bonus_Wait_Time = 5f;
    private float Def_BonusCountTime = 1.5f;

    /// <summary>
    /// Set by ActiveEnableUI; Update clears it and starts the round once the entry animation has
    /// stopped.
    /// </summary>
    private bool battlePreparing = false;
    /// <summary>
    /// Set when the result animation starts and again when the bonus count ends. Update clears it
    /// and runs setupNextRound once no animation is playing and no bonus wait is running.
    /// </summary>
    private bool battlePlaying = false;

    private ENUM_BattleCardType[] cardSet;

    private int iPlayerGP = 0;
    private int iTargetGP = 0;
    private ENUM_BattleGameResult gameResult;
    /// <summary>
    /// Index 0 is the player and index 1 the enemy, as in every array passed to SetUsedCardInfo.
    /// </summary>
    private ENUM_BattleMoraResult[] m_moraResult;

    private int oldRank;
    private int newRank;
    private int addViews;

    /// <summary>
    /// Def_BonusCountTime / eslapedTime = 1.5 / 0.05 = 30. That value is used both as the number of
    /// steps the bonus points are split into and as the delay in milliseconds between steps.
    /// </summary>
    private float eslapedTime = 0.05f;

    private float animeSpeed;

    /// <summary>
    /// True while the pick countdown runs; a card press, ShowResult or the timeout clears it.
    /// </summary>
    private bool activeBattle;
    /// <summary>
    /// Holds the pick countdown in Update while the rule sheet is open.
    /// </summary>
    private bool isRuleOpen = false;
    /// <summary>
    /// Starts locked. Only UnlockCardButton, reached when the tip tween finishes, opens the cards,
    /// and every card press locks them again, so one choice is sent per round.
    /// </summary>
    private bool lockButtons = true;

    private System.DateTime battleTimeDt;
    private System.DateTime bonusTimeDt;
    private System.DateTime bonusCountDt;

    /// <summary>
    /// Whole seconds left to pick, recomputed every frame; OnRuleClose reuses it to resume the
    /// countdown where it stopped.
    /// </summary>
    private float battleTimeCount = 0f;
    private float bonusWaitCount = 0f;

    /// <summary>
    /// Per-step transfer amounts, computed in ShowResult. pDefaultBonus and eDefaultBonus hold the
    /// running figures on screen; pAddBonus and eAddBonus hold what is still left to move.
    /// </summary>
    private int pAddSubNum = 0;
    private int eAddSubNum = 0;
    private int pDefaultBonus = 0;
    private int pAddBonus = 0;
    private int eDefaultBonus = 0;
    private int eAddBonus = 0;

    private bool countDownBonus = false;
    private bool startBonusCount = false;

    private float bonusCountTimer = 0f;

    /// <summary>
    /// The remaining wait, in seconds, at which the bonus wait ends: 0 after a win, and 0 to 3
    /// after a loss.
    /// </summary>
    private float randBonusTime;

    /// <summary>
    /// Total bonus percentages from SetUsedCardInfo. EnableBonusCount shows entry 0 after a win and
    /// entry 1 after a loss.
    /// </summary>
    private int[] iRoundBonus;

    private int battlePromptID = 0;

    #endregion
    #region Monobehaviour messages

    // Use this for initialization
    void Start()
    {
        // Seeds the GP labels before any round data arrives; setupNextRound and the bonus count
        // overwrite them later.
        playerInfos[2].text = "0" ;
        enemyInfos[2].text = "0" ;
    }



    // Update is called once per frame
    void Update()
    {
        if (battlePreparing)
        {
            // Waits for the entry clip to stop before starting the round.
            if (!GetComponent<Animation>().isPlaying)
            {
                battlePreparing = false;

                if (isFirstBattle)
                {
                    // Opening the rule sheet sets isRuleOpen, which holds the countdown started
                    // just below until OnRuleClose restarts it.
                    OpenRuleDescription();
                }

                BattleStart();
            }
        }

        if (battlePlaying)
        {
            if (!countDownBonus)
            {
                // The next round waits until the result animation has ended and the bonus wait is
                // over.
                if (!GetComponent<Animation>().isPlaying)
                {
                    battlePlaying = false;

                    StartCoroutine(setupNextRound());

                }
            }
        }

        if (activeBattle && !isRuleOpen)
        {

            // Remaining time is the server-time deadline minus the current server time, truncated
            // to whole seconds. For example, 12.8 s left shows 12, and a deadline already passed
            // gives zero or less.
            battleTimeCount = (int)battleTimeDt.Subtract(S_Tools.GetServerDateTime()).TotalSeconds;

            battleTiming.text = ((int)battleTimeCount).ToString();

            if (battleTimeCount <= 0)
            {
                battleTiming.text = "0";
                // Random.Range with int bounds excludes the maximum, so 0, 1 and 2 each pick one
                // card. The pick goes through the same methods as a tap, so it is sent only when
                // lockButtons is false.
                int numSelect = UnityEngine.Random.Range(0, 3);

                if (numSelect == 0)
                {
                    BattlePlayScissors();
                }
                else if (numSelect == 1)
                {
                    BattlePlayStone();
                }
                else
                {
                    BattlePlayPaper();
                }

                // Cleared here as well, so the timeout branch cannot fire again on the next frame
                // even if the card method returned early.
                activeBattle = false;
            }
        }


        if (countDownBonus)
        {
            // The same server-clock countdown as the pick timer, measured against the deadline set
            // in StartBonusCount.
            bonusWaitCount = (int)bonusTimeDt.Subtract(S_Tools.GetServerDateTime()).TotalSeconds;
            bonusWaitLabel.text = ((int)bonusWaitCount).ToString();

            // For example, after a loss with randBonusTime 3 the wait starts at 5 and ends when 3
            // seconds remain, about 2 seconds later. After a win, randBonusTime is 0, so it runs
            // the full 5 seconds.
            if (bonusWaitCount <= randBonusTime)
            {
                countDownBonus = false;

                EnableBonusCount();

            }
        }


        if (startBonusCount)
        {
            // Milliseconds until the next transfer step. At most one step runs per frame, so a low
            // frame rate stretches the count.
            bonusCountTimer = (float)bonusCountDt.Subtract(S_Tools.GetServerDateTime()).TotalMilliseconds;

            if (bonusCountTimer <= 0)
            {

                // Moves one step from each side's pending pool into its shown total. For example,
                // pAddBonus 450 with a step of 15 empties after 30 steps, while pDefaultBonus
                // grows by 450.
                pDefaultBonus += pAddSubNum;
                eDefaultBonus += eAddSubNum;

                pAddBonus -= pAddSubNum;
                eAddBonus -= eAddSubNum;

                // As soon as either side's pool is used up, both pools are zeroed, so the two
                // counts finish together.
                if (pAddBonus <= 0 || eAddBonus <= 0)
                {
                    pAddBonus = 0;
                    eAddBonus = 0;
                }

                playerInfos[2].text = pDefaultBonus.ToString();
                enemyInfos[2].text = eDefaultBonus.ToString();
                playerWinOrLose[0].text = pAddBonus.ToString();
                enemyWinOrLose[0].text = eAddBonus.ToString();

                // The count stops when the player step is 0 (any pool under 30, since 20 / 30 = 0)
                // or when the enemy pool is empty. The labels then snap to the stored GP values,
                // and battlePlaying lets Update move on.
                if (pAddSubNum == 0 || eAddBonus == 0)
                {
                    startBonusCount = false;

                    playerInfos[2].text = iPlayerGP.ToString() ;
                    enemyInfos[2].text = iTargetGP.ToString() ;

                    battlePlaying = true;
                }
                    // Schedules the next step 30 ms ahead. On the stopping step it is also set,
                    // but nothing reads it until BonusCount sets it again.
                    bonusCountDt = S_Tools.GetServerDateTime().AddMilliseconds(Def_BonusCountTime / eslapedTime);
            }
        }


    }



    #endregion

    #region Public functions

    // Entry point of battle
    public void BattleStart()
    {
        // The deadline is stored as server time, and Update derives the remaining seconds from it
        // each frame.
        battleTimeDt = S_Tools.GetServerDateTime().AddSeconds(DEF_Battle_Time_Count);
        activeBattle = true;
    }

    /// <summary>
    /// Plays the entry animation and arms battlePreparing, so Update starts the round when the clip
    /// stops. The avatar coroutine it starts depends on the battle type. On later battles the card
    /// tip appears once the clip length has passed; first battles get their tip from OnRuleClose
    /// instead.
    /// </summary>
    public void ActiveEnableUI(ENUM_BattleType battleType)
    {
        Animation anim = GetComponent<Animation>();
        anim.Play("Battle_EnableUI");
        battlePreparing = true;

        if (battleType == ENUM_BattleType.ENUM_BattleType_Qualifying)
        {
            StartCoroutine(QualifyingBattle());
        }
        else if (battleType == ENUM_BattleType.ENUM_BattleType_Challenge)
        {
            StartCoroutine(ChallengeBattle());
        }

        if (!isFirstBattle)
        {
            StartCoroutine(ShowCardTip(true, anim["Battle_EnableUI"].clip.length));

        }
    }

    /// <summary>
    /// Reveals the player avatar after 0.5 s and the NPC portrait 0.5 s later; on a narrow screen
    /// the avatar is first moved to x = -221.
    /// </summary>
    private IEnumerator QualifyingBattle()
    {

        yield return new WaitForSeconds(0.5f);

        if (DetectScreenSize())
        {
            m_PlayerAvatar.gameObject.transform.localPosition = new Vector3(-221f, m_PlayerAvatar.gameObject.transform.localPosition.y);
        }

        m_PlayerAvatar.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        enemyArtistPortrait.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same timing as QualifyingBattle, but the opponent is shown with the target avatar texture,
    /// which moves to x = 221 on a narrow screen.
    /// </summary>
    private IEnumerator ChallengeBattle()
    {

        yield return new WaitForSeconds(0.5f);

        if (DetectScreenSize())
        {
            m_PlayerAvatar.gameObject.transform.localPosition = new Vector3(-221f, m_PlayerAvatar.gameObject.transform.localPosition.y);
        }

        m_PlayerAvatar.gameObject.SetActive(true);

       
        yield return new WaitForSeconds(0.5f);
       
        if (DetectScreenSize())
        {
            m_TargetAvatar.gameObject.transform.localPosition = new Vector3(221f,m_TargetAvatar.gameObject.transform.localPosition.y);
        }

        m_TargetAvatar.gameObject.SetActive(true);
    }

    /// <summary>
    /// 偵測畫面寬高比是否小於1.4
    /// 如果是, 會讓頭像位置平移, 避免左右畫面內縮
    /// </summary>
    private bool DetectScreenSize()
    {
        var p = GetComponent<UIPanel>();
        // If no UIPanel is attached to this object, the avatars are left where they are.
        if (p == null)
        {
            return false;
        }else if (p.width / p.height < 1.4f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Name and BP go straight to labels; GP is only stored here. SetResultDialogue later reads the
    /// name back from the label, and GP is shown by setupNextRound and at the end of the bonus
    /// count.
    /// </summary>
    public void SetPlayerBattleInfo(string strName, int iBP, int iGP)
    {
        playerInfos[0].text = strName;
        playerInfos[1].text = iBP.ToString();
        iPlayerGP = iGP;
    }

    public void SetEnemyBattleInfo(string strName, int iBP, int iGP)
    {
        enemyInfos[0].text = strName;
        enemyInfos[1].text = iBP.ToString();
        
        iTargetGP = iGP;
    }

    public void SetPlayerCardsSetting(ENUM_BattleCardType[] cardType)
    {
        // Keeps the array and shows one sprite for each card type it holds.
        cardSet = cardType;

        for (int i = 0; i < cardSet.Length; i++)
        {
            playerCards[i].spriteName = GetCardSpriteName(cardSet[i]);
        }
    }

    /// <summary>
    /// Clears the point bonus labels, shows the round as, for example, "2/3", and stores the prompt
    /// ID that the next ShowCardTip looks up.
    /// </summary>
    public void RefreshBattleBonusAndRound(int iBattlePromptDBFID, int iRound)
    {
        for (int i = 0; i < pointBonus.Length; i++)
        {
            pointBonus[i].text = string.Empty;
        }

        battleRound.text = iRound.ToString() + "/3";

        battlePromptID = iBattlePromptDBFID;

    }

    /// <summary>
    /// With enable true, it locks the cards at once, then after the delay looks up the stored
    /// prompt. If the prompt is found, it shows the text and starts ScaleTip, whose tween finish
    /// unlocks the cards. With enable false, it only hides the portrait and the tip.
    /// </summary>
    private IEnumerator ShowCardTip(bool enable, float delay = 0)
    {
        if (enable)
        {
            // 鎖住猜拳卡按鈕, 延遲後顯示提示
            lockButtons = true;
            var cardColliders = battleCard.GetComponentsInChildren<BoxCollider>();
            foreach (var cardCollider in cardColliders)
            {
                cardCollider.enabled = false;
            }
            yield return new WaitForSeconds(delay);
            var BattlePromptTmp = GameDataDB.BattlePromptDB.GetData(battlePromptID);
            if (BattlePromptTmp != null)
            {
                fansArtistPortrait.gameObject.SetActive(true);
                tipLabel.text = BattlePromptTmp.Content;
                tipSprite.enabled = false;
                StartCoroutine(ScaleTip());
            }
        }
        else
        {
            fansArtistPortrait.gameObject.SetActive(false);
            enemyTip.SetActive(false);
        }
    }

    /// <summary>
    /// 提示以動畫播放, 因此需在NGUI的TweenScale塞入動畫播完後的callback
    /// </summary>
    private IEnumerator ScaleTip()
    {
        // A one-second pause before the tip pops up; the cards stay locked until the tween's
        // finish callback runs.
        yield return new WaitForSeconds(1);
        enemyTip.SetActive(true);
        TweenScale tScale = enemyTip.GetComponent<TweenScale>();
        if (tScale != null)
        {
            tScale.AddOnFinished(new EventDelegate.Callback(UnlockCardButton));
            // Rewinds the scale tween to its start value so it plays again each time the tip is
            // shown.
            tScale.ResetToBeginning();
            tScale.PlayForward();
        }

        yield break;

    }
    
    
    /// <summary>
    /// Re-enables every card collider under battleCard and clears lockButtons, which allows one
    /// BattlePlay call to get through.
    /// </summary>
    private void UnlockCardButton()
    {
        // 解鎖猜拳卡按鈕
        lockButtons = false;
        var cardColliders = battleCard.GetComponentsInChildren<BoxCollider>();
        foreach (var cardCollider in cardColliders)
        {
            cardCollider.enabled = true;
        }
    }

    /// <summary>
    /// Receives one round's outcome, with index 0 for the player and 1 for the enemy in every
    /// array. It swaps each used-card sprite for a new UISprite on the Battle_2 atlas, fills and
    /// colours the point, bonus and result labels, and writes the dialogue. It also keeps the
    /// results and total bonuses for the bonus stage.
    /// </summary>
    public void SetUsedCardInfo(ENUM_BattleCardType[] battleCardType, ENUM_BattleCardBonus[] battleCardBouns, int[] battlePoints, int[] battleTotalBouns, ENUM_BattleMoraResult[] moraResult)
    {
        m_moraResult = moraResult;
        iRoundBonus = battleTotalBouns;
        UIAtlas tempAtlas = ResourceManager.Instance.GetUI("Battle_2");

        Destroy(playerUseCard.GetComponent<UISprite>());
        Destroy(enemyUseCard.GetComponent<UISprite>());

        UISprite playerCard = playerUseCard.AddComponent<UISprite>();

        playerCard.atlas = tempAtlas;
        playerCard.spriteName = GetCardSpriteName(battleCardType[0]);
        playerCard.MakePixelPerfect();
        playerAddition.text = GetBonusString(battleCardBouns[0]);

        UISprite enemyCard = enemyUseCard.AddComponent<UISprite>();

        enemyCard.atlas = tempAtlas;
        enemyCard.spriteName = GetCardSpriteName(battleCardType[1]);
        enemyCard.MakePixelPerfect();
        enemyAddition.text = GetBonusString(battleCardBouns[1]);

        playerWinOrLose[0].text = battlePoints[0].ToString();
        playerWinOrLose[1].text = GetBonusString(battleTotalBouns[0], moraResult[0]);
        playerWinOrLose[2].text = GetWinOrLoseOrDeuce(CharacterType.Player, moraResult[0]);

        SetPlayerResultColor(moraResult[0]);

        enemyWinOrLose[0].text = battlePoints[1].ToString();
        enemyWinOrLose[1].text = GetBonusString(battleTotalBouns[1], moraResult[1]);
        enemyWinOrLose[2].text = GetWinOrLoseOrDeuce(CharacterType.Enemy, moraResult[1]);
        
        SetEnemyResultColor(moraResult[1]);

        SetResultDialogue(battleCardType);

        // These pools are what ShowResult splits into 30 steps and what Update then transfers into
        // the GP display.
        pAddBonus = battlePoints[0];
        eAddBonus = battlePoints[1];

    }

    /// <summary>
    /// Picks a system sentence from a 3x3 table: the player's card selects the case and the enemy's
    /// card the branch. The sentence is formatted with the player and enemy names as arguments 0
    /// and 1; an unmatched pair leaves the label empty.
    /// </summary>
    private void SetResultDialogue(ENUM_BattleCardType[] battleCardType)
    {
        string resultStr = string.Empty;

        switch (battleCardType[0])
        {
            case ENUM_BattleCardType.ENUM_BattleType_BattleCardType_0:

                if (battleCardType[1] == ENUM_BattleCardType.ENUM_BattleType_BattleCardType_0)
                {
                    resultStr = string.Format(SentenceManager.GetSystemSentence(16023), playerInfos[0].text, enemyInfos[0].text);
                }
                else if (battleCardType[1] == ENUM_BattleCardType.ENUM_BattleType_BattleCardType_1)
                {
                    resultStr = string.Format(SentenceManager.GetSystemSentence(16022), playerInfos[0].text, enemyInfos[0].text);
                }
                else if (battleCardType[1] == ENUM_BattleCardType.ENUM_BattleType_BattleCardType_2)
                {
                    resultStr = string.Format(SentenceManager.GetSystemSentence(16021), playerInfos[0].text, enemyInfos[0].text);
                }

                break;

            case ENUM_BattleCardType.ENUM_BattleType_BattleCardType_1:

                if (battleCardType[1] == ENUM_BattleCardType.ENUM_BattleType_BattleCardType_0)
                {
                    resultStr = string.Format(SentenceManager.GetSystemSentence(16024), playerInfos[0].text, enemyInfos[0].text);
                }
                else if (battleCardType[1] == ENUM_BattleCardType.ENUM_BattleType_BattleCardType_1)
                {
                    resultStr = string.Format(SentenceManager.GetSystemSentence(16026), playerInfos[0].text, enemyInfos[0].text);
                }
                else if (battleCardType[1] == ENUM_BattleCardType.ENUM_BattleType_BattleCardType_2)
                {
                    resultStr = string.Format(SentenceManager.GetSystemSentence(16025), playerInfos[0].text, enemyInfos[0].text);
                }

                break;

            case ENUM_BattleCardType.ENUM_BattleType_BattleCardType_2:

                if (battleCardType[1] == ENUM_BattleCardType.ENUM_BattleType_BattleCardType_0)
                {
                    resultStr = string.Format(SentenceManager.GetSystemSentence(16028), playerInfos[0].text, enemyInfos[0].text);
                }
                else if (battleCardType[1] == ENUM_BattleCardType.ENUM_BattleType_BattleCardType_1)
                {
                    resultStr = string.Format(SentenceManager.GetSystemSentence(16027), playerInfos[0].text, enemyInfos[0].text);
                }
                else if (battleCardType[1] == ENUM_BattleCardType.ENUM_BattleType_BattleCardType_2)
                {
                    resultStr = string.Format(SentenceManager.GetSystemSentence(16029), playerInfos[0].text, enemyInfos[0].text);
                }

                break;

        }

        dialogueLabel.text = resultStr;
       
    }

    /// <summary>
    /// Every slot gets the same gradient; any result other than Win or Deuce uses the lose colours.
    /// </summary>
    private void SetPlayerResultColor(ENUM_BattleMoraResult mResult)
    {
        for (int i = 0; i < playerWinOrLose.Length; i++)
        {
            if (mResult == ENUM_BattleMoraResult.ENUM_BattleMoraResult_Win)
            {
                playerWinOrLose[i].gradientTop = winColorTop;
                playerWinOrLose[i].gradientBottom = winColorBottom;
            }
            else if (mResult == ENUM_BattleMoraResult.ENUM_BattleMoraResult_Deuce)
            {
                playerWinOrLose[i].gradientTop = deuceColorTop;
                playerWinOrLose[i].gradientBottom = deuceColorBottom;
            }
            else
            {
                playerWinOrLose[i].gradientTop = loseColorTop;
                playerWinOrLose[i].gradientBottom = loseColroBottom;
            }

        }
    }


    /// <summary>
    /// Mirrors SetPlayerResultColor for the enemy labels.
    /// </summary>
    private void SetEnemyResultColor(ENUM_BattleMoraResult mResult)
    {
        for (int i = 0; i < enemyWinOrLose.Length; i++)
        {
            if (mResult == ENUM_BattleMoraResult.ENUM_BattleMoraResult_Win)
            {
                enemyWinOrLose[i].gradientTop = winColorTop;
                enemyWinOrLose[i].gradientBottom = winColorBottom;
            }
            else if (mResult == ENUM_BattleMoraResult.ENUM_BattleMoraResult_Deuce)
            {
                enemyWinOrLose[i].gradientTop = deuceColorTop;
                enemyWinOrLose[i].gradientBottom = deuceColorBottom;
            }
            else
            {
                enemyWinOrLose[i].gradientTop = loseColorTop;
                enemyWinOrLose[i].gradientBottom = loseColroBottom;
            }

        }
    }


    /// <summary>
    /// Types 0, 1 and 2 map to the scissors, stone and cloth sprite names; any other value gives an
    /// empty name.
    /// </summary>
    private string GetCardSpriteName(ENUM_BattleCardType type)
    {
        if (type == ENUM_BattleCardType.ENUM_BattleType_BattleCardType_0)
        {
            return DEF_Scissors_Sprite_Name;
        }
        else if (type == ENUM_BattleCardType.ENUM_BattleType_BattleCardType_1)
        {
            return DEF_Stone_Sprite_Name;
        }
        else if (type == ENUM_BattleCardType.ENUM_BattleType_BattleCardType_2)
        {
            return DEF_Paper_Sprite_Name;
        }

        return string.Empty;
    }

    /// <summary>
    /// Uses the enum's numeric value, so a member whose value is 20 shows as "+20%".
    /// </summary>
    private string GetBonusString(ENUM_BattleCardBonus bonus)
    {
        string tempStr = string.Empty;

        tempStr = "+" + ((int)bonus).ToString() + "%";

        return tempStr;
    }

    /// <summary>
    /// Builds the localized prefix followed by the number and a percent sign, but returns an empty
    /// string for a loss, so the loser's bonus slot stays blank.
    /// </summary>
    private string GetBonusString(int bonus, ENUM_BattleMoraResult mResult)
    {
        string tempStr = string.Empty;
        string plusMsg = SentenceManager.GetSystemSentence(16030);
        tempStr = plusMsg + bonus.ToString() + "%";

        if (mResult == ENUM_BattleMoraResult.ENUM_BattleMoraResult_Lose)
        {
            return string.Empty;
        }

        return tempStr;
    }

    /// <summary>
    /// Both sides map to the same literal words; an unlisted type or result gives an empty string.
    /// </summary>
    private string GetWinOrLoseOrDeuce(CharacterType cType, ENUM_BattleMoraResult mResult)
    {
        if (cType == CharacterType.Player)
        {
            if (mResult == ENUM_BattleMoraResult.ENUM_BattleMoraResult_Win)
            {
                return "Win";
            }
            else if (mResult == ENUM_BattleMoraResult.ENUM_BattleMoraResult_Deuce)
            {
                return "Deuce";
            }
            else if (mResult == ENUM_BattleMoraResult.ENUM_BattleMoraResult_Lose)
            {
                return "Lose";
            }
        }
        else if (cType == CharacterType.Enemy)
        {
            if (mResult == ENUM_BattleMoraResult.ENUM_BattleMoraResult_Win)
            {
                return "Win";
            }
            else if (mResult == ENUM_BattleMoraResult.ENUM_BattleMoraResult_Deuce)
            {
                return "Deuce";
            }
            else if (mResult == ENUM_BattleMoraResult.ENUM_BattleMoraResult_Lose)
            {
                return "Lose";
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// A null texture is ignored and the current one is kept.
    /// </summary>
    public void SetPlayerAvatar(Texture2D tex)
    {
        if (tex != null)
        {
            m_PlayerAvatar.mainTexture = tex;
        }
    }

    /// <summary>
    /// A null texture is ignored and the current one is kept.
    /// </summary>
    public void SetTargetAvatar(Texture2D tex)
    {
        if (tex != null)
        {
            m_TargetAvatar.mainTexture = tex;
        }
    }

    /// <summary>
    /// Unknown NPC IDs are skipped. Otherwise the atlas and sprite share one name; for example, ID
    /// 12 gives "Npc_Normal_12".
    /// </summary>
    public void SetNpcPortrait(int iNPCID)
    {
        S_NpcData_Tmp NpsData_Tmp = GameDataDB.NpcDataDB.GetData(iNPCID);
        if (NpsData_Tmp != null)
        {
            enemyArtistPortrait.atlas = ResourceManager.Instance.GetArtistPortrait("Npc_Normal_" + iNPCID.ToString());
            enemyArtistPortrait.spriteName = "Npc_Normal_" + iNPCID.ToString();
        }
    }

    /// <summary>
    /// Setting isRuleOpen freezes the pick countdown; OnRuleClose is the callback that resumes it
    /// when the sheet closes.
    /// </summary>
    public void OpenRuleDescription()
    {
        isRuleOpen = true;

        RuleManager.OpenRule(302, false, OnRuleClose);
    }

    public void CloseRuleDescription()
    {
       
    }


    /// <summary>
    /// A first battle gets a full 30-second pick window, because the sheet opened right at round
    /// start; later battles resume from the seconds left in battleTimeCount. The tip follows after
    /// 1 s and keeps the cards locked until it has scaled in.
    /// </summary>
    private void OnRuleClose(object obj, bool isExecute, bool isCost)
    {
        isRuleOpen = false;

        if (isFirstBattle)
        {
            battleTimeDt = S_Tools.GetServerDateTime().AddSeconds(DEF_Battle_Time_Count);
        }
        else
        {
            battleTimeDt = S_Tools.GetServerDateTime().AddSeconds(battleTimeCount);
        }

        isFirstBattle = false;

        StartCoroutine(ShowCardTip(true, 1f));
    }

    /// <summary>
    /// Ignores presses while the cards are locked. Otherwise it locks them, stops the countdown,
    /// sends card type 0 to the server and hides the tip.
    /// </summary>
    public void BattlePlayScissors()
    {
        if (lockButtons)
        {
            return;
        }

        lockButtons = true;
        activeBattle = false;
        JsonSlot_Battle.BattlePlay( ENUM_BattleCardType.ENUM_BattleType_BattleCardType_0);

        StartCoroutine(ShowCardTip(false, 0f));
    }

    /// <summary>
    /// Same steps as BattlePlayScissors, sending card type 1.
    /// </summary>
    public void BattlePlayStone()
    {
        if (lockButtons)
        {
            return;
        }

        lockButtons = true;
        activeBattle = false;
        JsonSlot_Battle.BattlePlay( ENUM_BattleCardType.ENUM_BattleType_BattleCardType_1);

        StartCoroutine(ShowCardTip(false, 0f));
    }

    /// <summary>
    /// Same steps as BattlePlayScissors, sending card type 2.
    /// </summary>
    public void BattlePlayPaper()
    {
        if (lockButtons)
        {
            return;
        }

        lockButtons = true;
        activeBattle = false;
        JsonSlot_Battle.BattlePlay( ENUM_BattleCardType.ENUM_BattleType_BattleCardType_2);

        StartCoroutine(ShowCardTip(false, 0f));
    }

    /// <summary>
    /// Hides the controls, plays Battle_Result and sets battlePlaying so Update can advance later.
    /// The step size is pool / 30; for example, 450 / 30 gives 15 per step, and integer truncation
    /// gives a step of 0 for pools under 30.
    /// </summary>
    public void ShowResult(ENUM_BattleGameResult emResult)
    {
        bonusButton.SetActive(false);
        bonusRate.gameObject.SetActive(false);
        activeBattle = false;
        battleTimeCount = 0;
        gameResult = emResult;
        battleCard.SetActive(false);
        
        Animation anim = GetComponent<Animation>();
        anim.Play("Battle_Result");

        battlePlaying = true;
        
        pAddSubNum = (int)(pAddBonus / (Def_BonusCountTime / eslapedTime));
        eAddSubNum = (int)(eAddBonus / (Def_BonusCountTime / eslapedTime));
        StartCoroutine(StartBonusCount());

    }

    /// <summary>
    /// After 4 s of the result animation, it starts the 5-second bonus wait and freezes
    /// Battle_Result by saving its speed and setting it to 0. BonusCount restores that speed.
    /// </summary>
    private IEnumerator StartBonusCount()
    {
        yield return new WaitForSeconds(4f);

        bonusWaitCount = DEF_Bonus_Wait_Time;
        bonusTimeDt = S_Tools.GetServerDateTime().AddSeconds(DEF_Bonus_Wait_Time);
        bonusWaitLabel.text = DEF_Bonus_Wait_Time.ToString();
        bonusWaitLabel.enabled = true;
        countDownBonus = true;

        var anim = GetComponent<Animation>();
        animeSpeed = anim["Battle_Result"].speed;

        anim["Battle_Result"].speed = 0;

        
        // A win shows the bonus button and waits the full 5 s. A loss picks a whole-number stop
        // point from 0 to 3, since Range excludes 4. A deuce skips the wait entirely.
        if (m_moraResult[0] == ENUM_BattleMoraResult.ENUM_BattleMoraResult_Win)
        {
            randBonusTime = 0;
            bonusButton.SetActive(true);
        }
        else if (m_moraResult[0] == ENUM_BattleMoraResult.ENUM_BattleMoraResult_Lose)
        {
            randBonusTime = UnityEngine.Random.Range(0, 4);
        }
        else if (m_moraResult[0] == ENUM_BattleMoraResult.ENUM_BattleMoraResult_Deuce)
        {
            bonusWaitLabel.enabled = false;
            countDownBonus = false;

            EnableBonusCount();
        }
    }

    /// <summary>
    /// Hides the bonus button, shows the win or loss bonus rate (nothing for a deuce) and starts
    /// BonusCount.
    /// </summary>
    public void EnableBonusCount()
    {
        bonusButton.SetActive(false);

        if (m_moraResult[0] != ENUM_BattleMoraResult.ENUM_BattleMoraResult_Deuce)
        {

            if (m_moraResult[0] == ENUM_BattleMoraResult.ENUM_BattleMoraResult_Win)
            {
                bonusRate.text = iRoundBonus[0].ToString();
            }
            else if (m_moraResult[0] == ENUM_BattleMoraResult.ENUM_BattleMoraResult_Lose)
            {
                bonusRate.text = iRoundBonus[1].ToString();
            }

            bonusRate.gameObject.SetActive(true);
            bonusWaitLabel.enabled = false;
        }

        StartCoroutine(BonusCount());

    }

    /// <summary>
    /// Resumes the result animation, then after 3 s schedules the first transfer step 30 ms ahead
    /// and lets Update run the count.
    /// </summary>
    private IEnumerator BonusCount()
    {
        var anim = GetComponent<Animation>();
        anim["Battle_Result"].speed = animeSpeed;
        yield return new WaitForSeconds(3f);         //3秒後才開始countdown 

        bonusCountDt = S_Tools.GetServerDateTime().AddMilliseconds(Def_BonusCountTime / eslapedTime);
        startBonusCount = true;

        yield break;
    }

    /// <summary>
    /// Resets the GP labels and running totals to the stored GP. After 0.5 s, an InProgress result
    /// starts the next round; any other result opens the end screen.
    /// </summary>
    private IEnumerator setupNextRound()
    {
        playerInfos[2].text = iPlayerGP.ToString();
        pDefaultBonus = iPlayerGP;
        enemyInfos[2].text = iTargetGP.ToString();
        eDefaultBonus = iTargetGP;

        yield return new WaitForSeconds(0.5f);

        if (gameResult == ENUM_BattleGameResult.ENUM_BattleGameResult_InProgress)
        {
            battleCard.SetActive(true);

            BattleStart();

            StartCoroutine(ShowCardTip(true, 1f));

        }
        else
        {
            ShowBattleEnd();
        }

        yield break;

    }

    /// <summary>
    /// Stores both ranks for ShowBattleEnd and shows the views with a plus sign; for example, 120
    /// becomes "+120".
    /// </summary>
    public void SetBattleReward(int iOldRank, int iNewRank, int iViews)
    {
        oldRank = iOldRank;
        oldRankLabel.text = iOldRank.ToString();

        newRank = iNewRank;
        newRankLabel.text = iNewRank.ToString();

        addViews = iViews;
        viewsLabel.text = "+" + addViews.ToString();
    }

    public void SetRankUpNextArea(string sBegin, string sEnd)
    {
        pastAreaLabel.text = sBegin;
        newAreaLabel.text = sEnd;
    }

    /// <summary>
    /// When newRank is greater than oldRank, the rank-up clip plays after a 1 s delay. Otherwise
    /// the clip follows the game result, and any result other than Win plays the lose clip.
    /// </summary>
    private void ShowBattleEnd()
    {
        battleReward.SetActive(true);
        Animation rewardAni = battleReward.GetComponent<Animation>();

        if (oldRank < newRank)
        {
            StartCoroutine(showRankUp(rewardAni));
        }
        else
        {
            if (gameResult == ENUM_BattleGameResult.ENUM_BattleGameResult_Win)
            {
                rewardAni.Play("Battle_Result_Win");
            }
            else
            {
                rewardAni.Play("Battle_Result_Lose");
            }
        }

    }

    private IEnumerator showRankUp(Animation rewardAni)
    {
        yield return new WaitForSeconds(1f);         //多給1秒Delay time

        rewardAni.Play("Battle_Result_RankUP");
    }

    /// <summary>
    /// Hands removal of this UI to the battle system, then releases unused memory.
    /// </summary>
    public void CloseBattleUI()
    {
        SWDApplication.instance.battleSystem.RemoveBattleUI();

        SWDApplication.ReleaseUnusedMemory();

    }

    #endregion


    /// <summary>
    /// Only selects which side GetWinOrLoseOrDeuce is labelling.
    /// </summary>
    private enum CharacterType
    {
        Player,
        Enemy,
    }

}
