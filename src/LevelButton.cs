using UnityEngine;

/// <summary>
/// 三消關卡: 每個 "Notice_Level_" + 關卡編號 的預置物上有一個, profile 記錄該關的過關目標.
/// PlayLevel 把關卡交給場景中的三消遊戲 (Core), 遊戲結束時呼叫 onFinished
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
            return;
        }
        playing = button.profile;
        playing.level = level;
        onLevelFinished = onFinished;
    }
}
