using UnityEngine;

/// <summary>
/// 三消小遊戲的UI面板; uiAnimation 為播放中的UI動畫數, 關卡結束時歸零
/// </summary>
public class CPanel : MonoBehaviour
{
    public static int uiAnimation = 0;
}
