/*
 * Controls the first-pay reward screen created from the FirstPayReward prefab. OpenUI sets up the
 * page and fades the screen in, and once the fade ends the avatar is laid out and shown. BackLobby
 * hides the avatar and fades out, then after a 0.1 second delay brings back the entrance buttons
 * and destroys the screen. OnDestroy puts the original avatar back.
 */
using UnityEngine;

public class FirstPayRewardUIManage : MonoBehaviour
{
    [SerializeField]
    FirstPayRewardPage m_Pages;
    [SerializeField]
    GameObject m_FadeObj;

    [SerializeField]
    Vector3 m_AvartaScale;
    [SerializeField]
    Vector3 m_AvartaPosition;
    [SerializeField]
    float m_AvartaDepth;

    bool m_IsCanInput;

    public Vector3 m_BoxPosInterval = new Vector3(138.0f, -190.0f, 0.0f);

    void OnDestroy()
    {
        // Runs whenever this screen is destroyed, including by Delay.
        ActivityTool.ResetOriginalAvatar(true);
    }

    public void OpenUI()
    {
        if (m_Pages == null)
        {
            return;
        }
        m_Pages.Initial(this);

        UIFade.FadeInFadeOut(m_FadeObj, null, new UIFade.OnFadeEndHandler(FadeInFinish));
    }

    void FadeInFinish(object iObj)
    {
        // The avatar is set up and shown only after the fade-in has ended.
        FirstPayRewardSys.instance.InitialAvarta(m_AvartaPosition, m_AvartaScale, m_AvartaDepth, true);
        m_IsCanInput = true;
    }

    public void BackLobby()
    {
        ActivityTool.EnableAvarta(false);
        UIFade.FadeOutFadeIn(m_FadeObj, null, new UIFade.OnFadeEndHandler(FadeOutFinish));
    }

    public void FadeOutFinish(object iObj)
    {
        // Invoke finds the method by its name string, so renaming Delay breaks this call without a
        // compile error.
        Invoke("Delay", 0.1f);
    }

    void Delay()
    {
        if (SWDApplication.instance.activitySystem != null)
        {
            // Brings back the entrance buttons that CreateActivityScene faded out.
            UIFade.FadeOutFadeIn(null, SWDApplication.instance.activitySystem.entranceButton.DisableGOs, null, null, 0.25f);
        }
        Destroy(gameObject);
        // Destroy takes effect at the end of the frame, so this line still runs.
        SWDApplication.instance.userGuideSystem.AdjustMainButtons();
    }

    public void EnableUI(bool iEnable)
    {
        gameObject.SetActive(iEnable);
    }

    public void SendRewardDataToServer()
    {
        JsonSlot_Store.GetFirstPayReward();
    }

    public void OnGetRewardSuccess()
    {
        // Swaps the claim content for the claimed content.
        m_Pages.m_GetRewardContent.gameObject.SetActive(false);
        m_Pages.m_BeRewardContent.gameObject.SetActive(true);
    }
}
