/*
 * Stage in which the avatar demonstrates each subject in turn. Execute hides the pause button,
 * builds the subject list and stores the finish callback. Each SystemUpdate then waits out a timer
 * and shows the next subject: it plays a change sound, switches the avatar animation, shows the
 * 1-based title and picks the normal or reverse box. Once the index has passed the last subject,
 * the stored callback is invoked.
 */
using UnityEngine;

public class Charm_ExecuteStage_TeacterPlaying : ICharm_ExecuteStage
{
    float timer;

    int m_CurrIndex;

    Callback m_OnFinished;
    
    [SerializeField]
    private UILabel m_UILabTitle;

    [SerializeField]
    private GameObject m_NormalBoxGO;
    [SerializeField]
    private GameObject m_ReverseBoxGO;

    [SerializeField]
    private GameObject m_PauseButtonGO;

    private GameObject m_TitleEffectGO;

    public Charm_ExecuteStage_TeacterPlaying()
    {
        stageTtype = CharmUIManager.EStage_Playing.Teacter_Playing;
    }

    void PauseButtonSwitch(bool sw)
    {
        if (m_PauseButtonGO != null)
            m_PauseButtonGO.SetActive(sw);
    }

    public override void Execute(Callback onExecuted)
    {
        if (uiManager == null)
            return;

        PauseButtonSwitch(false);
        uiManager.SetSubject();
        m_OnFinished = onExecuted;
    }

    public override void SystemUpdate()
    {
        base.SystemUpdate();

        // The timer counts down in frame time and starts at zero, so the first subject appears on
        // the first update that has subjects available.
        if (timer > 0.0f)
        {
            timer -= Time.deltaTime;
            return;
        }

        if (uiManager.subjects == null ||
            uiManager.subjects.Count == 0)
            return;

        if (m_CurrIndex >= uiManager.subjects.Count)
        {
            if (m_OnFinished != null)
                m_OnFinished();
            return;
        }

        // The next wait is PlaySpeed seconds from the level data. If that data is missing, the
        // timer stays at or below zero and subjects advance every frame.
        ResetTimer();

        SetAction(uiManager.subjects[m_CurrIndex]);
        m_CurrIndex++;
    }

    void ResetTimer()
    {
        if (uiManager != null && uiManager.noticeGame3LevelDataTmp != null)
            timer = uiManager.noticeGame3LevelDataTmp.PlaySpeed;
    }

    void SetAction(CharmUIManager.Subject _s)
    {
        uiManager.PlaySound(CharmUIManager.EClipType.Change);
        SWDApplication.instance.avatarSystem.ChangeAnimation(_s.action);

        if (m_UILabTitle != null)
            m_UILabTitle.text = (_s.title + 1).ToString();

        if (m_NormalBoxGO != null)
            m_NormalBoxGO.SetActive(!_s.reverse);
        if (m_ReverseBoxGO != null)
            m_ReverseBoxGO.SetActive(_s.reverse);

        if (m_UILabTitle != null)
        {
            if (m_TitleEffectGO != null)
                Destroy(m_TitleEffectGO);
            // Duplicates the title label under the same parent, at the same spot, as an effect
            // copy. The previous copy is destroyed first, so only one exists.
            m_TitleEffectGO = Instantiate(m_UILabTitle.gameObject) as GameObject;
            m_TitleEffectGO.transform.parent = m_UILabTitle.transform.parent;
            m_TitleEffectGO.transform.localScale = Vector3.one;
            m_TitleEffectGO.transform.localPosition = m_UILabTitle.transform.localPosition;
            m_TitleEffectGO.SetActive(true);
        }
    }
}
