/*
 * A button that opens the authorization text or the privacy policy through ConnectingDisplay,
 * depending on openType.
 */
using UnityEngine;

public class AuthorizeButtonEvent : MonoBehaviour
{
    public enum AuthorizeOpenType
    {
        Authorize,

        PrivacyPolicy
    }

    public AuthorizeOpenType openType;

    public GameObject[] eventObjects;

    private void OnEnable()
    {
        FixDynamicLabel();
    }

    private void OnClick()
    {
        switch (openType)

        {
            case AuthorizeOpenType.Authorize:

                OpenAuthorize();

                break;
            case AuthorizeOpenType.PrivacyPolicy:

                OpenPrivacyPolicy();

                break;
        }
    }

    public void OpenAuthorize()
    {
        SWDApplication.instance.connectDisplay.GetComponent<ConnectingDisplay>().OpenAuthorize(false);

        FixDynamicLabel();
    }

    public void OpenPrivacyPolicy()
    {
        SWDApplication.instance.connectDisplay.GetComponent<ConnectingDisplay>().OpenPrivacyPolicy();

        FixDynamicLabel();
    }

    /// <summary>
    /// Turns every assigned object off and then back on, so each one that was active gets a disable
    /// followed by an enable, and all of them end up active. The off loop must finish before the on
    /// loop; null entries are skipped.
    /// </summary>
    private void FixDynamicLabel()
    {
        for (int i = 0; i < eventObjects.Length; i++)
        {
            if (eventObjects[i] != null)
            {
                eventObjects[i].SetActive(false);
            }
        }

        for (int i = 0; i < eventObjects.Length; i++)
        {
            if (eventObjects[i] != null)
            {
                eventObjects[i].SetActive(true);
            }
        }
    }
}
