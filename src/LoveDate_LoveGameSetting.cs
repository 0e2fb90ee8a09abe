/*
 * Runs a timed card-matching mini-game in the date scene. Start fills in the date partner's
 * portrait and the scene background, then SetLoveGameItems lays out random cards and draws five of
 * them as questions. The TipTime coroutine then calls AskQuestion, which shows one question and
 * unlocks input. AnserQuestion scores a pick by how fast it came. State moves through askCount,
 * questNumList and isLock, so AskQuestion and AnserQuestion must alternate. When askCount reaches
 * the end of questNumList, AskQuestion reports totalScore and closes the date UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoveDate_LoveGameSetting : MonoBehaviour
{
    //目標
    public UISprite targetArtistportrait = null;
    //問題圖示
    public UISprite questionIcon = null;
    //道具母體
    public GameObject gameItems = null;
    //遊戲邊框
    public UISprite itemFrame = null;
    //遊戲背景
    public UISprite background = null;
    //廣度
    public Vector2 easyPosition = new Vector2(0,0);
    /// <summary>
    /// Together with easyPosition and easyWidth, this sets the card grid layout: the position of
    /// the first card, the spacing per column and row, and the width of the frame.
    /// </summary>
    public Vector2 easyOffset = new Vector2(0,0);
    public int easyWidth = 0;
    //普通模式
    public Vector2 normalPosition = new Vector2(0, 0);
    public Vector2 normalOffset = new Vector2(0,0);
    public int normalWidth = 0;
    //地獄模式
    public Vector2 hardPosition = new Vector2(0, 0);
    public Vector2 hardOffset = new Vector2(0,0);
    public int hardWidth = 0;
    //題數
    private int easyItemCount = 6;
    private int normalItemCount = 8;
    private int hardItemCount = 10;

    //目前廣度
    private Vector2 modePosition = new Vector2(0, 0);
    private Vector2 modeOffset = new Vector2(0, 0);
    private int modeWidth = 0;
    //目前模式題數
    private int modeItemCount = 6;
    //目前提問符合的數量
    private int askCount = 0;
    //總得分
    private int totalScore = 0;
    //問題複製體列表
    private List<LoveDate_LoveGameItem> questCloneList = new List<LoveDate_LoveGameItem>();
    //題目的編號列表
    private List<int> questNumList = new List<int>();
    //出題的時間點
    private System.DateTime askTime = new System.DateTime();
    //是否上鎖
    public bool isLock { get; private set; }

    /// <summary>
    /// isLock starts out true and stays true until AskQuestion first clears it, so callers that
    /// check it ignore input while the cards are still being shown.
    /// </summary>
    void Start()
    {
        isLock = true;

        //設置目標資訊
        S_NpcLoveDate_Tmp dateNpcTmp = GameDataDB.NpcLoveDateDB.GetData(SWDApplication.instance.loveDateSystem.m_DateData.iHeroID);
        if (dateNpcTmp != null)
        {
            // The atlas and the sprite name are both built from the NPC template GUID, so every
            // date NPC needs a matching "Npc_Normal_" asset.
            targetArtistportrait.atlas = ResourceManager.Instance.GetArtistPortrait("Npc_Normal_" + dateNpcTmp.GUID);
            targetArtistportrait.spriteName = "Npc_Normal_" + dateNpcTmp.GUID;

            Dialogue_NpcTimingWink expression = targetArtistportrait.GetComponent<Dialogue_NpcTimingWink>();
            if (expression != null)
            {
                expression.ChangeExpression(-1);
            }
        }

        //顯示背景
        S_Scene_Tmp sceneTmp = GameDataDB.SceneDB.GetData(SWDApplication.instance.loveDateSystem.m_DateData.iSceneID);
        if (sceneTmp != null)
        {
            background.atlas = ResourceManager.Instance.GetSceneMap(sceneTmp.ImagePath);
            background.spriteName = sceneTmp.ImagePath;
        }

        SetLoveGameItems();
    }

    /// <summary>
    /// 挑選並設置塔羅卡
    /// </summary>
    public void SetLoveGameItems()
    {
        // Sets the number of seconds that the cards stay in the first shown state before they
        // switch back. The default is 4, and hard mode raises it to 8.
        int tipTime = 4;
        S_NpcData_Tmp npcTmp = GameDataDB.NpcDataDB.GetData(SWDApplication.instance.loveDateSystem.m_DateData.iHeroID);
        if (npcTmp == null)
        {
            return;
        }

        //依照好感度來設定遊戲模式
        int currentFavorability = SWDApplication.instance.roleSystem.GetFavorabilityData(SWDApplication.instance.loveDateSystem.m_DateData.iHeroID).iValue;

        // The mode comes from the partner's favorability. Below 300 uses the easy layout and 6
        // cards. At 500 or more, the hard layout uses 10 cards and an 8-second tip.
        if (currentFavorability < 300)
        {
            //簡單
            this.modePosition = this.easyPosition;
            this.modeOffset = this.easyOffset;
            this.modeWidth = this.easyWidth;
            this.modeItemCount = this.easyItemCount;
        }
        else if (currentFavorability >= 300 && currentFavorability < 500)
        {
            //普通
            this.modePosition = this.easyPosition;
            this.modeOffset = this.easyOffset;
            this.modeWidth = this.easyWidth;
            this.modeItemCount = this.easyItemCount;
        }
        else if (currentFavorability >= 500)
        {
            //地獄
            this.modePosition = this.hardPosition;
            this.modeOffset = this.hardOffset;
            this.modeWidth = this.hardWidth;
            this.modeItemCount = this.hardItemCount;
            tipTime = 8;
        }

        //遊戲的數量
        int gameIndex = modeItemCount;
        //遊戲ID列表
        List<int> gameGUIDList = new List<int>();
        //隨機挑出卡片
        while (gameIndex > 0)
        {
            // Unity's integer Random.Range excludes its maximum, so IDs fall in 1–27. Duplicates
            // are drawn again until modeItemCount distinct IDs are collected, so this loop only
            // ends if modeItemCount is 27 or less.
            int getGUID = Random.Range(1, 28);
            if (!gameGUIDList.Contains(getGUID))
            {
                gameGUIDList.Add(getGUID);
                gameIndex--;
            }
        }

        //顯示卡片
        int order = modeItemCount / 2;
        for (int index = 0; index < gameGUIDList.Count; index++)
        {
            GameObject cloneItemObj = Instantiate(gameItems) as GameObject;
            if (cloneItemObj != null)
            {
                int x = index % (order);
                int y = 0;
                if (index >= order)
                {
                    y = 1;
                }

                cloneItemObj.transform.parent = gameItems.transform.parent;
                cloneItemObj.transform.localScale = new Vector3(1, 1, 1);
                // Columns step right by modeOffset.x and the second row steps down by
                // modeOffset.y. For example, index 4 of 6 is placed at (pos.x + 1·off.x, pos.y −
                // off.y).
                cloneItemObj.transform.localPosition = new Vector3(modePosition.x + (x * modeOffset.x), modePosition.y - (y * modeOffset.y), 1);

                LoveDate_LoveGameItem gameItemScr = cloneItemObj.GetComponent<LoveDate_LoveGameItem>();
                if (gameItemScr != null)
                {
                    gameItemScr.SetGameItem(gameGUIDList[index]);
                    cloneItemObj.SetActive(true);
                    // A clone joins questCloneList only if it carries LoveDate_LoveGameItem.
                    // Questions are drawn only from these cards.
                    questCloneList.Add(gameItemScr);
                }
            }
        }

        #region 隨機抽取五張卡牌在出題
        List<int> tempRandomList = new List<int>();
        for (int index = 0; index < questCloneList.Count; index++)
        {
            tempRandomList.Add(questCloneList[index].itemNumber);
        }

        //進行五題
        for (int testIndex = 0; testIndex < 5; testIndex++)
        {
            //抽題
            int randomIndex = Random.Range(0, tempRandomList.Count);
            // Each drawn number is removed, so the five questions are distinct. This needs at
            // least five cards in questCloneList, or Random.Range(0, 0) returns 0 and the index
            // fails.
            int getGUID = tempRandomList[randomIndex];
            tempRandomList.Remove(getGUID);
            questNumList.Add(getGUID);
        }
        #endregion

        itemFrame.width = this.modeWidth;

        // The cards and the questions must be ready before the timer starts, because TipTime ends
        // by calling AskQuestion.
        StartCoroutine(TipTime(tipTime));
    }

    /// <summary>
    /// 提問前的時間
    /// </summary>
    IEnumerator TipTime(int tipDelay)
    {
        // Timeline: after 1 s every card gets ShowOrHideCardBack(false). After tipDelay more
        // seconds they get true. One second after that, the first question is asked.
        yield return new WaitForSeconds(1.0f);
        SwitchQuestTip(false);

        yield return new WaitForSeconds(tipDelay);
        SwitchQuestTip(true);

        yield return new WaitForSeconds(1.0f);
        AskQuestion();
    }

    /// <summary>
    /// 切換打牌提示
    /// </summary>
    void SwitchQuestTip(bool enable)
    {
        for (int cloneIndex = 0; cloneIndex < questCloneList.Count; cloneIndex++)
        {
            questCloneList[cloneIndex].ShowOrHideCardBack(enable);
        }
    }

    /// <summary>
    /// 出一題
    /// </summary>
    public void AskQuestion()
    {
        //題目已出完
        if (askCount >= questNumList.Count)
        {
            SWDApplication.instance.loveDateSystem.SendTarotGameResult(totalScore);
            SWDApplication.instance.loveDateSystem.RemoveLoveDateUI();
            SWDApplication.instance.loveDateSystem.EndTarotGame(totalScore);
            return;
        }

        //設置題目
        questionIcon.spriteName = "LoveDateCard_" + questNumList[askCount];

        //顯示題目
        questionIcon.gameObject.SetActive(true);

        //出題的時間
        askTime = S_Tools.GetServerDateTime();

        //解鎖
        isLock = false;
    }

    /// <summary>
    /// 回答
    /// </summary>
    /// <param name="gAnser"></param>
    public void AnserQuestion(LoveDate_LoveGameItem gAnser)
    {
        //上鎖
        isLock = true;

        // The elapsed time is truncated to whole seconds, so 2.9 s counts as 2.
        int useTime = (int)S_Tools.GetServerDateTime().Subtract(askTime).TotalSeconds;

        // Scoring: 2 s or less gives 3 points with sentence 20015, 3–4 s gives 2 points, and 5 s
        // or more gives 1 point. A wrong pick scores nothing and uses sentence 20018.
        int score = 3;
        int sentenceID = 20015;
        if (useTime > 2 && useTime < 5)
        {
            sentenceID = 20016;
            score = 2;
        }
        else if (useTime >= 5)
        {
            sentenceID = 20017;
            score = 1;
        }

        // askCount must still be below questNumList.Count here, which holds only if AskQuestion
        // ran since the previous answer.
        if (gAnser.itemNumber == questNumList[askCount])
        {
            gAnser.AnserSuccess(SentenceManager.GetSystemSentence(sentenceID));
            totalScore+=score;
        }
        else
        {
            gAnser.AnserFail(SentenceManager.GetSystemSentence(20018));
        }

        //做題記錄加1
        askCount++;
    }
}
