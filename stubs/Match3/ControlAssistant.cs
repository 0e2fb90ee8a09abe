// Stands in for the match-3 game's control assistant, which the game's "Core" prefab carries (the
// match-3 game is not in the sources): it keeps the field camera the Dance and Acting gigs hand it,
// as main for the others.
using UnityEngine;

/// <summary>
/// 三消小遊戲的操作輔助: 記錄遊戲鏡頭, 以 main 供其他程式取用
/// </summary>
public class ControlAssistant : MonoBehaviour
{
    public static ControlAssistant main;

    Camera m_Camera;

    void Awake()
    {
        main = this;
    }

    // 設置鏡頭
    public void SetCamera(Camera camera)
    {
        m_Camera = camera;
    }
}
