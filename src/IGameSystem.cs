/*
 * Base game system that opens its UI, forwards per-frame updates to it unless paused, and keeps a
 * score that never drops below zero. OpenSystem stores the finish callback, runs the subclass
 * setup, then links, initializes and opens the UI in that order. GameFinished shows the end banner
 * and asks the UI to close. After the close, the result goes to the callback and this object is
 * destroyed.
 */
using UnityEngine;

public abstract class IGameSystem : MonoBehaviour
{
    /// <summary>
    /// 讀取並控制UI動作
    /// </summary>
    [SerializeField]
    protected IGameUI m_UIManager;

    public int playerScore
    {
        get;
        private set;
    }

    /// <summary>
    /// 是否暫停
    /// </summary>
    protected bool m_IsPause;

    /// <summary>
    /// 讀取各game的level資料做準備
    /// </summary>
    /// <param name="noticeGUID"></param>
    public void OpenSystem(int noticeGUID, GameStageSystem.OnStageFinished onFinished)
    {
        m_OnFinished = onFinished;

        // Falls back to an IGameUI on the same object when none is assigned. Without either,
        // Initial still runs but no UI is opened.
        if (m_UIManager == null)
            m_UIManager = GetComponent<IGameUI>();

        Initial(noticeGUID);

        if (m_UIManager != null)
        {
            m_UIManager.SetSystemInstance(this);
            m_UIManager.Initialize(noticeGUID);
            m_UIManager.OpenUI(noticeGUID);
        }
    }

    protected virtual void Initial(int noticeGUID)
    { }

    /// <summary>
    /// 開始遊戲
    /// </summary>
    public virtual void ReadyPlay()
    {
        if (m_UIManager != null)
            m_UIManager.Play();
    }

    /// <summary>
    /// 點下暫停鈕
    /// </summary>
    public virtual void OnPause()
    {
        //do pause logic
        m_IsPause = true;

        if (m_UIManager != null)
            m_UIManager.Pause();
    }

    public virtual void OnResume()
    {
        m_IsPause = false;

        if (m_UIManager != null)
            m_UIManager.Resume();
    }

    /// <summary>
    /// 由UI縮小結束訊號
    /// </summary>
    public void UICloseFinished()
    {
    }

    public virtual void Update()
    {
        if (m_IsPause == true)
            return;

        if (m_UIManager != null)
            m_UIManager.SystemUpdate();
    }

    /// <summary>
    /// 增減分數
    /// </summary>
    /// <param name="score"></param>
    public void AddScore(int score)
    {
        playerScore += score;
        // Example: a score of 5 plus -8 ends at 0.
        if (playerScore < 0)
            playerScore = 0;
    }

    public abstract bool IsOperating();

    protected GameStageSystem.OnStageFinished m_OnFinished;

    public virtual void GameFinished(bool isSuccess)
    {
        m_UIManager.PlayEndUI(isSuccess);

        m_UIManager.CloseUI(OnCloseUIFinished);
    }

    void OnCloseUIFinished()
    {
        if (m_OnFinished != null)
            m_OnFinished(m_UIManager.GetEvaluation(), playerScore, true, null);

        Destroy(gameObject);
    }
}
