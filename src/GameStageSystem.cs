/*
 * Launches one mini-game and routes its result back. Either StartExecute overload picks a stage
 * from the data tables, instantiates its prefab or UI, and sets the static isActivityStage before
 * starting it. It then hides the avatar and, for work stages, the player status. Each game gets
 * OnGameStageFinished as its callback. That callback unloads any notice game, restores what was
 * hidden, forwards the result to the stored caller callback, frees memory and destroys this
 * object. Setup failures skip the game and call the caller's callback directly with isPass false.
 */
using UnityEngine;

public class GameStageSystem : MonoBehaviour
{
    public const int MAX_RANGE_WIDTH = 7;
    public const int MAX_RANGE_HEIGHT = 5;
    public const int MIN_RANGE = 1;

    public delegate void OnStageFinished(ENUM_GameEvaluation evaluation, int score, bool isPass, object obj);
    private OnStageFinished m_OnFinished;
    private IGameStage dbSystem;
    private INoticeGame m_NoticeGame;
    private GameObject m_RootGO;

    /// <summary>
    /// IGameStage reads this during StartExecute, so it must be set before that call. It also
    /// decides what OnGameStageFinished restores. Because it is static, the latest launch
    /// overwrites it for every stage.
    /// </summary>
    public static bool isActivityStage = false;

    /// <summary>
    /// Activity launch. The stage number taken from the row name selects the path, with Game001
    /// used when the row is missing. Numbers 1–100 start a prefab stage with the given background
    /// sprite and act, and 101–200 open a GameSpecialUIManager. Any other number starts nothing and
    /// never calls onFinished.
    /// </summary>
    public void StartExecute(OnStageFinished onFinished, int stageGuid, string bg, string act)
    {
        m_OnFinished = onFinished;
        S_Stage_Tmp stage = GameDataDB.StageDB.GetData(stageGuid);

        string gameName = string.Empty;
        if (stage != null)
        {
            gameName = stage.Name;
        }
        else
        {
            gameName = "Game001";
        }

        int gameIndex = int.Parse(gameName.Replace("Game", string.Empty));
        if (gameIndex > 0 && gameIndex <= 100)
        {
            string workName = SentenceManager.GetSystemSentence(15005);

            string actName = act;
            string idleName = "100_idle1";

            UIAtlas background = ResourceManager.Instance.GetUI("Action_BaseMap");
            string sprName = bg;

            GameObject stagePrefab = GetStagePrefab(gameName);
            if (stagePrefab == null)
            {
                SWDApplication.UniWarningDebug("Warning:執行傳統小遊戲失敗，找不到小遊戲預製物! " + gameName);
                if (onFinished != null) onFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_0, 0, false, null);
                return;

            }
            GameObject stageObject = Instantiate(stagePrefab) as GameObject;
            // Parenting under this object ties the stage's lifetime to it, since
            // OnGameStageFinished destroys this object.
            stageObject.transform.parent = transform;
            stageObject.transform.position = Vector3.zero;
            stageObject.transform.localScale = Vector3.one;

            this.dbSystem = stageObject.GetComponent<IGameStage>();

            if (this.dbSystem != null)
            {
                // Set before dbSystem.StartExecute so the stage takes the 4000 rule block and
                // skips the work pass-score and baseScore adjustments. executeTimes is 0 here.
                isActivityStage = true;

                dbSystem.StartExecute(OnGameStageFinished, stageGuid, 0);
                dbSystem.SetAvatarInfor(workName, actName, idleName, sprName, background);
                SWDApplication.instance.avatarSystem.SetAvatarActive(false);
            }
            else
            {
                SWDApplication.UniWarningDebug("Warning:執行傳統小遊戲失敗，找不到關卡控制腳本實例! " + gameName);
                Destroy(stageObject);
                if (onFinished != null) onFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_0, 0, false, null);
                return;
            }
        }
        else if (gameIndex > 100 && gameIndex <= 200)
        {
            GameObject bubbleUIPrefab = ResourceManager.Instance.GetGameObjectPrefab(gameName);

            if (bubbleUIPrefab == null)
            {
                // Failures on this path report grade 3 instead of 0, still with isPass false.
                if (onFinished != null) onFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_3, 0, false, null);
                return;
            }

            // Unlike the prefab stage, this object is not parented here, so destroying this system
            // does not remove it.
            GameObject tmpObj = Instantiate(bubbleUIPrefab) as GameObject;
            GameSpecialUIManager gameUI = tmpObj.GetComponent<GameSpecialUIManager>();
            if (gameUI != null)
            {
                isActivityStage = true;
                gameUI.OpenUI(OnGameStageFinished, stageGuid);
                SWDApplication.instance.avatarSystem.SetAvatarActive(false);
            }
            else
            {
                Destroy(tmpObj);
                if (onFinished != null) onFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_3, 0, false, null);
            }
        }
    }

    /// <summary>
    /// Work or notice launch. The row for workGuid supplies the stage ID, names, act and
    /// background, with stage 1 as the fallback when the row is missing. Work runs a prefab stage,
    /// notice runs OpenGame instead, and any other schedule type starts nothing.
    /// </summary>
    public void StartExecute(OnStageFinished onFinished, NoticeSystem.ScheduleType type, int workGuid)
    {
        m_OnFinished = onFinished;

        int stageID = 0;
        string workName = string.Empty;
        string actName = string.Empty;
        string idleName = "100_idle1";
        UIAtlas background = null;
        string sprName = string.Empty;

        switch (type)
        {
            case NoticeSystem.ScheduleType.ScheduleType_Work:
                S_WageEarners_Tmp data = GameDataDB.WageEarnersDB.GetData(workGuid);
                if (data != null)
                {
                    stageID = data.StageID;
                    workName = data.JobsName;
                    actName = data.JobsAct;
                    background = ResourceManager.Instance.GetUI("Action_BaseMap");
                    sprName = data.JobsBase;
                }
                else
                {
                    stageID = 1;
                }
                break;
            case NoticeSystem.ScheduleType.ShceduleType_Notice:
                S_Notice_Tmp notice = GameDataDB.NoticeDB.GetData(workGuid);
                if (notice != null)
                {
                    stageID = notice.StageID;
                    workName = notice.Name;
                    S_NoticeType_Tmp temp = GameDataDB.NoticeTypeDB.GetData(notice.Type);
                    actName = temp.NoticeAct;
                    background = ResourceManager.Instance.GetUI("Action_BaseMap");
                    sprName = temp.NoticeBase;
                }
                else
                {
                    stageID = 1;
                }
                break;
        }

        // The player's finish count for this job becomes executeTimes, which shifts the stage's
        // pass score.
        int workTime = SWDApplication.instance.roleSystem.m_PlayerRoleData.GetWorkFinishCount(workGuid);

        string gameName = string.Empty;
        S_Stage_Tmp stage = GameDataDB.StageDB.GetData(stageID);
        if (stage != null)
        {
            gameName = stage.Name;
        }
        else
        {
            gameName = "Game001";
        }

        switch (type)
        {
            case NoticeSystem.ScheduleType.ScheduleType_Work:
                #region 傳統小遊戲
                GameObject stagePrefab = GetStagePrefab(gameName);
                if (stagePrefab == null)
                {
                    SWDApplication.UniErrorDebug("ERROR:找不到小遊戲預製物! name:" + gameName);
                    if (onFinished != null) onFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_0, 0, false, null);
                    return;

                }
                GameObject stageObject = Instantiate(stagePrefab) as GameObject;
                stageObject.transform.parent = transform;
                stageObject.transform.position = Vector3.zero;
                stageObject.transform.localScale = Vector3.one;

                this.dbSystem = stageObject.GetComponent<IGameStage>();

                if (this.dbSystem != null)
                {
                    // Cleared before StartExecute so the stage uses the 2000 rule block, the
                    // repeat-count pass-score shift and the narrowed baseScore.
                    isActivityStage = false;

                    dbSystem.StartExecute(OnGameStageFinished, stageID, workTime);
                    dbSystem.SetAvatarInfor(workName, actName, idleName, sprName, background);
                    SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                    ActiveControl.ItemSwitch(ActiveControl.EContItem.PlayerStatus, false);
                }
                else
                {
                    Destroy(stageObject);
                    if (onFinished != null) onFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_0, 0, false, null);
                    return;
                }
                #endregion
                break;
            case NoticeSystem.ScheduleType.ShceduleType_Notice:
                OpenGame(workGuid);
                break;
        }
    }

    /// <summary>
    /// Picks the notice game, defaulting to NoticeGame_Dance. When function switch 38 is 1,
    /// OldStageID 31–35 choose acting, song, model, host or dance, and other IDs keep dance. A
    /// missing notice row returns without calling any callback.
    /// </summary>
    private void OpenGame(int workGuid)
    {
        S_Notice_Tmp data = GameDataDB.NoticeDB.GetData(workGuid);
        if (data == null) return;

        m_NoticeGame = new NoticeGame_Dance();

        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_38) == 1)
        {
            switch (data.OldStageID)
            {
                case 31:
                    m_NoticeGame = new NoticeGame_Acting();
                    break;
                case 32:
                    m_NoticeGame = new NoticeGame_Song();
                    break;
                case 33:
                    m_NoticeGame = new NoticeGame_Model();
                    break;
                case 34:
                    m_NoticeGame = new NoticeGame_Host();
                    break;
                case 35:
                    m_NoticeGame = new NoticeGame_Dance();
                    break;
            }
        }

        if (m_NoticeGame != null)
            m_NoticeGame.OpenGame(workGuid, OnGameStageFinished);
    }

    private GameObject GetStagePrefab(string stageName)
    {
        return ResourceManager.Instance.GetGameObjectPrefab(stageName);
    }

    /// <summary>
    /// Order matters here. The notice game is unloaded and the avatar or player status restored
    /// before the caller's callback runs. Destroying this object last also removes any prefab stage
    /// parented to it. isActivityStage is read as it was last set.
    /// </summary>
    private void OnGameStageFinished(ENUM_GameEvaluation evaluation, int score, bool isPass, object obj)
    {
        CPanel.uiAnimation = 0;

        if (m_NoticeGame != null)
        {
            m_NoticeGame.Unload();
        }

        if (isActivityStage)
        {
            SWDApplication.instance.avatarSystem.SetAvatarActive(true);
        }
        if (isActivityStage == false)
        {
            ActiveControl.ItemSwitch(ActiveControl.EContItem.PlayerStatus, true);
        }
        if (m_OnFinished != null) m_OnFinished(evaluation, score, isPass, obj);
        SWDApplication.ReleaseUnusedMemory();
        Object.Destroy(this.gameObject);
    }

    /// <summary>
    /// Maps orders 0–3 to system sentences 36300–36303; any other order gives an empty string.
    /// </summary>
    public static string GetEffectBallSwitchName(int order)
    {
        switch (order)
        {
            case 0:
                return SentenceManager.GetSystemSentence(36300);
            case 1:
                return SentenceManager.GetSystemSentence(36301);
            case 2:
                return SentenceManager.GetSystemSentence(36302);
            case 3:
                return SentenceManager.GetSystemSentence(36303);
            default:
                return string.Empty;
        }
    }
}
