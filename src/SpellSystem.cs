using UnityEngine;

/// <summary>
/// Runs a session through three stages: Countdown by default, Playing after ReadyPlay, and Timeout
/// after GameFinished. Frames reach the UI manager's SystemUpdate only while Playing and unpaused,
/// and pausing is ignored after the finish.
/// </summary>
public class SpellSystem : IGameSystem
{
    private enum EStage
    {
        Countdown,
        Playing,
        Timeout,
    }

    private EStage m_CurrStage;
    private bool m_IsSuccess;

    public override bool IsOperating()
    {
        return m_CurrStage == EStage.Playing && !m_IsPause;
    }

    public override void ReadyPlay()
    {
        m_CurrStage = EStage.Playing;
        m_UIManager.Play();
    }

    public override void OnPause()
    {
        if (m_CurrStage == EStage.Timeout)
            return;

        m_IsPause = true;
        if (m_UIManager != null)
        {
            m_UIManager.Pause();
        }
    }

    public override void Update()
    {
        if (m_IsPause)
            return;

        if (m_CurrStage != EStage.Playing)
            return;

        if (m_UIManager != null)
        {
            m_UIManager.SystemUpdate();
        }
    }

    public override void GameFinished(bool isSuccess)
    {
        m_IsSuccess = isSuccess;
        // Setting Timeout first stops Update and makes later OnPause calls return early.
        m_CurrStage = EStage.Timeout;
        m_UIManager.PlayEndUI(isSuccess);
        m_UIManager.CloseUI(new Callback(OnCloseUIFinished));
    }

    void OnCloseUIFinished()
    {
        // Reports evaluation, score and level data before Destroy removes this object.
        if (m_OnFinished != null)
            m_OnFinished(m_UIManager.GetEvaluation(), playerScore, m_IsSuccess, m_UIManager.GetLevelData());
        Destroy(gameObject);
    }
}
