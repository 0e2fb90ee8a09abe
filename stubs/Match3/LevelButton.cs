// Stands in for the match-3 game that the Dance and Acting gigs play: its level button. The match-3
// game is not in the sources; this keeps only what the game's code calls: each "Notice_Level_" +
// level prefab carries one with the level's target, and a played level ends on the next frame and
// calls back with the result a mini-game without its art gives (GameStageSystem's fallback).
using System.Collections;
using UnityEngine;

/// <summary>
/// 三消關卡: 每個 "Notice_Level_" + 關卡編號 的預置物上有一個, profile 記錄該關的過關目標.
/// PlayLevel 把關卡交給三消遊戲, 遊戲結束時呼叫 onFinished
/// </summary>
public class LevelButton : MonoBehaviour
{
    [System.Serializable]
    public class LevelProfile
    {
        public int level;
        public FieldTarget target = FieldTarget.Score;
    }

    public LevelProfile profile = new LevelProfile();

    // 進行中的關卡與結束時的回呼
    public static LevelProfile playing;
    public static GameStageSystem.OnStageFinished onLevelFinished;

    public static void PlayLevel(int level, GameStageSystem.OnStageFinished onFinished)
    {
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("Notice_Level_" + level);
        LevelButton button = (prefab != null) ? prefab.GetComponent<LevelButton>() : null;
        if (button == null)
        {
            SWDApplication.UniWarningDebug("LevelButton Null : " + level);
        }
        playing = (button != null) ? button.profile : new LevelProfile();
        playing.level = level;
        onLevelFinished = onFinished;
        SWDApplication.instance.StartCoroutine(EndLevel());
    }

    // 三消遊戲不在此: 關卡下一幀結束, 結果與缺少美術的小遊戲相同 (評價0, 0分, 未過關)
    static IEnumerator EndLevel()
    {
        yield return null;
        if (onLevelFinished != null)
            onLevelFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_0, 0, false, null);
    }
}
