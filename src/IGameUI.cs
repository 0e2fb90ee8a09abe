/*
 * Base game UI that fades its four edge panels in and out and runs the start sequence together
 * with the game system. When the fade-in ends, it immediately pauses through the system, which
 * opens the rule book. Closing the rule book resumes the system and, the first time only, starts a
 * 3-2-1 countdown built from cloned prefab labels. Each countdown object reports back through
 * OnCountdownFinished until play begins. Closing waits four seconds, fades the panels out and then
 * runs the caller's callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class IGameUI : MonoBehaviour
{
    [SerializeField]
    protected UI_CollectTool m_CollectTool;

    //連擊物件
    [SerializeField]
    protected UISprite m_ComboObj;
    //開始物件
    [SerializeField]
    protected UISprite m_StartObj;
    //分數contorl
    [SerializeField]
    protected UISprite m_ScoreObj;

    /// <summary>
    /// system物件
    /// </summary>
    protected IGameSystem m_GameSystem;

    /// <summary>
    /// 該規則書編號
    /// </summary>
    protected int ruleGUID;

    [SerializeField]
    protected GameObject m_UIManagerTop;
    [SerializeField]
    protected GameObject m_UIManagerBottom;
    [SerializeField]
    protected GameObject m_UIManagerRight;
    [SerializeField]
    protected GameObject m_UIManagerLeft;

    [SerializeField]
    protected GameObject m_CountdownPrefab;
    protected GameObject m_CountdownGO;

    //Finished
    [SerializeField]
    GameObject m_FinishedGO_Failure;
    [SerializeField]
    GameObject m_FinishedGO_Success;

    //countdown
    protected int m_CountdownSecond = 3;
    /// <summary>
    /// Stays true until the first countdown starts, so later rule-book closes during play resume
    /// without a new countdown.
    /// </summary>
    bool m_IsInit = true;

    public void SetSystemInstance(IGameSystem system)
    {
        m_GameSystem = system;
    }

    public abstract void Initialize(int noticeGUID);

    /// <summary>
    /// 開始遊戲
    /// </summary>
    public abstract void Play();

    public virtual void OpenUI(int noticeGUID)
    {
        UIFade.FadeInFadeOut(new GameObject[] { m_UIManagerTop, m_UIManagerBottom, m_UIManagerRight, m_UIManagerLeft }, null, OnUIFadeFinished, true, true);
    }

    public virtual void CloseUI(Callback callback)
    {
        SWDApplication.instance.StartCoroutine(YieldClose(callback));
    }

    IEnumerator YieldClose(Callback callback)
    {
        // During this four-second wait, the end banner that GameFinished showed just before stays
        // on screen with the panels still in place.
        yield return new WaitForSeconds(4.0f);
        UIFade.FadeOutFadeIn(new GameObject[] { m_UIManagerTop, m_UIManagerBottom, m_UIManagerRight, m_UIManagerLeft }, null, OnCloseFinished, callback, 0.0f, true);
    }

    void OnCloseFinished(object obj)
    {
        // The argument is cast back to the Callback that YieldClose passed along; a null callback
        // is skipped.
        Callback callback = (Callback)obj;
        if (callback != null)
            callback();
    }
    

    protected void OnUIFadeFinished(object obj)
    {
        bool isShow = (bool)obj;

        // False means the panels finished hiding and the system is notified. True means they
        // finished showing, which starts the opening pause.
        if (isShow == false)     //縮小
        {   //*CALL
            if (m_GameSystem != null)
                m_GameSystem.UICloseFinished();
            return;
        }
        else if (isShow == true)
        {
            bool isFirst = true;
            ReadyCountdown(isFirst);
        }
    }

    /// <summary>
    /// 遊戲中結束
    /// </summary>
    protected void Unload()
    {
        ObjectPool.Unload();
    }

    void ReadyCountdown(bool isFirst)
    {
        if (isFirst == true)
        {
            // The first call pauses the game, which opens the rule book. The countdown waits until
            // OnRuleClose calls this again with false.
            OnClickQuit();
            return;
        }

        m_IsInit = false;
        Countdown();
    }

    void Countdown()
    {
        m_CountdownGO = Instantiate(m_CountdownPrefab) as GameObject;
        m_CountdownGO.transform.parent = m_CountdownPrefab.transform.parent;
        m_CountdownGO.transform.localPosition = m_CountdownPrefab.transform.localPosition;
        m_CountdownGO.transform.localScale = Vector3.one;
        m_CountdownGO.SetActive(true);

        UILabel label = m_CountdownGO.GetComponent<UILabel>();
        // With the default of 3, this shows 3 and leaves 2 for NewCountdown.
        if (m_CountdownSecond > 0)
            label.text = m_CountdownSecond.ToString();
        else
            label.text = "Go!";

        //倒數時間減少
        m_CountdownSecond--;
    }

    void NewCountdown()
    {
        // Trace from 2: it shows 2, then 1. At 0 it shows the start picture instead of a label,
        // and the counter drops to -1.
        if (m_CountdownSecond > 0)
        {
            m_CountdownGO = Instantiate(m_CountdownPrefab) as GameObject;
            m_CountdownGO.transform.parent = m_CountdownPrefab.transform.parent;
            m_CountdownGO.transform.localPosition = m_CountdownPrefab.transform.localPosition;
            m_CountdownGO.transform.localScale = Vector3.one;
            m_CountdownGO.SetActive(true);

            UILabel label = m_CountdownGO.GetComponent<UILabel>();
            label.text = m_CountdownSecond.ToString();
        }
        else//start
            OpenStartGamePic();

        //倒數時間減少
        m_CountdownSecond--;
    }

    //停止倒數並顯示GO
    void OpenStartGamePic()
    {
        m_StartObj.cachedGameObject.SetActive(true);
    }

    //*CALL倒數GO之後遊戲開始 呼叫此函式
    public void StartGameShowFinish()
    {
        m_StartObj.cachedGameObject.SetActive(false);

        //倒數結束可以正式開始遊戲
        if (m_GameSystem != null)
            m_GameSystem.ReadyPlay();
    }

    /// <summary>
    /// 由countdown物件結束時呼叫(毀滅自己的物件)
    /// </summary>
    public void OnCountdownFinished()
    {
        Destroy(m_CountdownGO);

        //再檢查遊戲次數是否有開始過
        if (m_CountdownSecond < 0)
        {
            if (m_GameSystem != null)
                m_GameSystem.ReadyPlay();
        }
        else
            NewCountdown();
    }

    public virtual void Pause()
    {
        if (m_CountdownGO != null)
        {
            // Freezes the countdown object's fade and scale tweens while the rule book is open;
            // Resume re-enables them.
            m_CountdownGO.GetComponentInChildren<TweenAlpha>().enabled = false;
            m_CountdownGO.GetComponentInChildren<TweenScale>().enabled = false;
        }

        //規則書開啟
        HelperManager.OpenHelper(ruleGUID, OnRuleClose, null);
    }

    public virtual void Resume()
    {
        if (m_CountdownGO != null)
        {
            m_CountdownGO.GetComponentInChildren<TweenAlpha>().enabled = true;
            m_CountdownGO.GetComponentInChildren<TweenScale>().enabled = true;
        }
    }

    public virtual void SystemUpdate()
    { }

    /// <summary>
    /// 暫停
    /// </summary>
    public virtual void OnClickQuit()
    {
        if (m_GameSystem != null)
            m_GameSystem.OnPause();
    }

    protected void OnRuleClose(bool isExecute, bool isCost)
    {
        if (m_GameSystem != null)
            m_GameSystem.OnResume();

        if (m_IsInit == true)
            ReadyCountdown(false);
    }

    protected void CloseUI()
    {
        UIFade.FadeOutFadeIn(new GameObject[] { m_UIManagerTop, m_UIManagerBottom, m_UIManagerRight, m_UIManagerLeft }, null, OnUIFadeFinished, false, 0.0f, true);
    }

    public void PlayEndUI(bool isSuccess)
    {
        if (isSuccess == false)
            m_FinishedGO_Failure.SetActive(true);
        else if (isSuccess == true)
            m_FinishedGO_Success.SetActive(true);
    }

    public abstract ENUM_GameEvaluation GetEvaluation();

    public virtual int[] GetLevelData()
    {
        return null;
    }
}
