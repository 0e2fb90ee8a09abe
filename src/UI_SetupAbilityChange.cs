/*
 * Shows a message box that fades in. On confirm it fades the box out, destroys it and passes the
 * stored object to the stored callback.
 */
using UnityEngine;

public class UI_SetupAbilityChange : MonoBehaviour {
    [SerializeField]
    private UILabel m_UILabMessage;
    [SerializeField]
    private UnityEngine.GameObject m_UIGO;

    private SWDApplication.OnFinishedHandler m_OnFinished;
    private object m_Obj;

    public void SetupAbilityChange(string text, SWDApplication.OnFinishedHandler onFinished = null, object obj = null)
    {
        m_OnFinished = onFinished;
        m_Obj = obj;
        

        if (m_UILabMessage != null)
        {
            m_UILabMessage.text = text;
        }

        // 開啟Object
        UIFade.FadeInFadeOut(m_UIGO, null, null, null);
    }

    public void OnClickConfirm()
    {
        // 關閉Object
        UIFade.FadeOutFadeIn(m_UIGO, null, new UIFade.OnFadeEndHandler(OnFadeOutFinished));
    }

    private void OnFadeOutFinished(object obj)
    {
        // Unity's null check is false once the object is destroyed. Destroy takes effect at the
        // end of the frame, so the callback below still runs.
        if (this != null)
        {
            if (gameObject != null)
            {
                Destroy(gameObject);
            }

            if (m_OnFinished != null)
            {
                m_OnFinished(m_Obj);
            }
        }

        // Runs even when the component was already destroyed.
        SWDApplication.instance.dialogueSystem.CheckGetEventNotice();
    }
}
