/*
 * Confirmation page for dye making. OpenUI sets the text and fades in with iCallback. OK or cancel
 * fade the page out with an action that passes true or false once to the delegate set by
 * SetDeleget and then clears it; passing null to SetDeleget keeps the previous delegate.
 */
using System;
using UnityEngine;

public class DyeMakeCheck : IDye_Page
{
    // Fields
    [SerializeField]
    private UILabel m_Content;
    private Action<bool> m_ClickCallback;

    // Methods
    private void ClickCancelExecute()
    {
        if (this.m_ClickCallback != null)
        {
            this.m_ClickCallback(false);
            this.m_ClickCallback = null;
        }
    }

    private void ClickOKExecute()
    {
        if (this.m_ClickCallback != null)
        {
            this.m_ClickCallback(true);
            this.m_ClickCallback = null;
        }
    }

    public void OnClickCancel()
    {
        // Only an active page fades on cancel, so the manager can cancel both pages together.
        if (base.gameObject.activeSelf)
        {
            base.FadeOut(base.gameObject, new Action(this.ClickCancelExecute));
        }
    }

    public void OnClickOK()
    {
        base.FadeOut(base.gameObject, new Action(this.ClickOKExecute));
    }

    public void OpenUI(string iContent, Action iCallback)
    {
        if (this.m_Content != null)
        {
            this.m_Content.text = iContent;
        }
        base.FadeIn(base.gameObject, iCallback);
    }

    public void SetDeleget(Action<bool> iOnClickCallback)
    {
        if (iOnClickCallback != null)
        {
            this.m_ClickCallback = iOnClickCallback;
        }
    }
}
