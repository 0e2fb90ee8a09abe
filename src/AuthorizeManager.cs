/*
 * Shows one scrollable text panel for either the authorization agreement or the privacy policy.
 * The accept and reject buttons appear only while the agreement is not accepted. Acceptance is a
 * user pref set to 1 or 0 through gsScript by AcceptAuthorize and RejectAuthorize, each of which
 * also hides the panel. Update resizes the text collider whenever the label size differs from the
 * collider bounds. The type recorded when the panel opened decides whether CloseAuthorize reopens
 * the system settings UI in the "Star_Main" scene.
 */
using UnityEngine;

public class AuthorizeManager : MonoBehaviour
{
    public enum AuthorizeType
    {
        Authorize,

        PrivacyPolicy
    }

    public UILabel authorizeContent;

    public GameObject authorize;

    public GameObject acceptButton;

    public GameObject rejectButton;

    public GameObject closeButton;

    public UIScrollBar scrollBar;

    private AuthorizeType authorizeType;

    /// <summary>
    /// Cached in OnEnable from the label; Update reads its bounds.
    /// </summary>
    private Collider _col;

    private void OnEnable()
    {
        _col = authorizeContent.gameObject.GetComponent<Collider>();
    }

    private void Update()
    {
        if (authorize.activeSelf)
        {
            if (authorizeContent.width != _col.bounds.size.x || authorizeContent.height != _col.bounds.size.y)
            {
                authorizeContent.ResizeCollider();
            }
        }
    }

    public void OpenAuthorize(bool autoOpen)
    {
        // An automatic open shows nothing once the agreement is accepted, while a manual open
        // still shows it with only the close button.
        if (autoOpen)
        {
            if (SWDApplication.instance.gsScript.LoadUserPrefInt("AcceptStardomMobileAuthorize") == 1)
            {
                return;
            }
        }

        if (SWDApplication.instance.gsScript.LoadUserPrefInt("AcceptStardomMobileAuthorize") == 1)
        {
            acceptButton.SetActive(false);

            rejectButton.SetActive(false);

            closeButton.SetActive(true);
        }
        else
        {
            acceptButton.SetActive(true);

            rejectButton.SetActive(true);

            closeButton.SetActive(false);
        }

        authorizeType = AuthorizeType.Authorize;

        authorizeContent.text = GameDataDB.SentenceUserDB.GetData(1).Sentence;

        authorize.SetActive(true);

        // Each open starts the text scrolled back to the start.
        if (scrollBar != null)
        {
            scrollBar.value = 0;
        }

        SWDApplication.instance.tempDataSystem.fixLabels.Fix();
    }


    /// <summary>
    ///     開啟隱私權政策
    /// </summary>
    public void OpenPrivacyPolicy()
    {
        acceptButton.SetActive(false);

        rejectButton.SetActive(false);

        closeButton.SetActive(true);

        authorizeType = AuthorizeType.PrivacyPolicy;

        authorizeContent.text = GameDataDB.SentenceUserDB.GetData(2).Sentence;
        
        authorize.SetActive(true);

        if (scrollBar != null)
        {
            scrollBar.value = 0;
        }
    }

    public void AcceptAuthorize()
    {
        SWDApplication.instance.gsScript.SaveUserPrefInt("AcceptStardomMobileAuthorize", 1);

        authorize.SetActive(false);
    }

    public void RejectAuthorize()
    {
        SWDApplication.instance.gsScript.SaveUserPrefInt("AcceptStardomMobileAuthorize", 0);

        authorize.SetActive(false);
    }

    /// <summary>
    ///     關閉隱私權
    /// </summary>
    public void CloseAuthorize()
    {
        if (authorizeType == AuthorizeType.PrivacyPolicy && Application.loadedLevelName.Equals("Star_Main"))
        {
            SWDApplication.instance.userGuideSystem.OpenSystemSetUI();
        }

        authorize.SetActive(false);

        SWDApplication.instance.tempDataSystem.fixLabels.Fix();
    }
}
