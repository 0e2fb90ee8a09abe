/*
 * Shows a dated incident result panel and stages the player's avatar while it is open, optionally
 * beside a visited friend's avatar. OpenUI records a regain amount, then either requests visit
 * data for the unlocked role or fades the panel in at once. OnReceiveFriendData builds the friend
 * avatar from that data before fading in. OnEnable saves the avatar's position, scale and camera
 * depth and freezes the avatar system, and OnFadeInFinished moves both avatars into view.
 * OnClickReturn restores the saved values and destroys the friend avatar, after which the next
 * fade completion reports any regain.
 */
using UnityEngine;

public class Incident_SolveTable : MonoBehaviour
{
    [SerializeField] private UILabel uiLabDate;
    [SerializeField] private UILabel uiLabDescription;

    private Camera m_AvatarCamera;
    /// <summary>
    /// Avatar position and scale are captured in OnEnable so that OnClickReturn can put them back.
    /// </summary>
    private Vector3 initPos;
    private Vector3 initSca;
    private float m_AvatarCameraDepth;
    /// <summary>
    /// Amount passed to OpenUI; it is shown in a confirm window after the return fade and then
    /// reset to 0.
    /// </summary>
    private int m_Regain;
    /// <summary>
    /// True from OnEnable until OnClickReturn; it selects which branch OnFadeInFinished runs.
    /// </summary>
    private bool isFadeIn;

    /// <summary>
    /// Added at runtime only when friend visit data arrives and null otherwise, so callers check it
    /// before touching the friend avatar.
    /// </summary>
    private Avatar_PartSelector m_PartSelector;

    private void OnDisable()
    {
        SWDApplication.instance.incidentSystem.OnSolveTableBrowsed();
    }

    public void SetData(int year, int month, int day, System.DayOfWeek dayOfWeek)
    {
        string dayOfWeekInfo = string.Empty;
        // A value outside the seven days leaves the day name empty.
        switch (dayOfWeek)
        {
            case System.DayOfWeek.Monday: dayOfWeekInfo = SentenceManager.GetSystemSentence(36359); break;
            case System.DayOfWeek.Tuesday: dayOfWeekInfo = SentenceManager.GetSystemSentence(36360); break;
            case System.DayOfWeek.Wednesday: dayOfWeekInfo = SentenceManager.GetSystemSentence(36361); break;
            case System.DayOfWeek.Thursday: dayOfWeekInfo = SentenceManager.GetSystemSentence(36362); break;
            case System.DayOfWeek.Friday: dayOfWeekInfo = SentenceManager.GetSystemSentence(36363); break;
            case System.DayOfWeek.Saturday: dayOfWeekInfo = SentenceManager.GetSystemSentence(36364); break;
            case System.DayOfWeek.Sunday: dayOfWeekInfo = SentenceManager.GetSystemSentence(36365); break;
        }

        //月日年
        string month_str = month + SentenceManager.GetSystemSentence(36366);
        // The day is padded to two digits and the year to four, so day 7 becomes "07".
        string day_str = day.ToString("00");
        string year_str = year.ToString("0000");

        //将日期信息和当前时空标签信息结合起来
        if (uiLabDate != null)
        {
            // Reads as day name, comma, the month with its suffix directly followed by the day,
            // comma, year.
            uiLabDate.text = dayOfWeekInfo + ", " + month_str + string.Empty + day_str + ", " + year_str;
        }
    }

    public void SetDescription(string description)
    {
        if (uiLabDescription != null)
        {
            uiLabDescription.text = description;
        }
    }

    public void OnClickReturn()
    {
        // Clearing the flag makes the next OnFadeInFinished show the regain message instead of
        // staging the avatars.
        isFadeIn = false;

        SWDApplication.instance.avatarSystem.SetAvatarPosition(initPos);
        SWDApplication.instance.avatarSystem.SetAvatarScale(initSca);
        if (m_AvatarCamera != null)
            m_AvatarCamera.depth = m_AvatarCameraDepth;


        SWDApplication.instance.avatarSystem.FreezeSwitch(false);
        if (m_PartSelector != null)
        {
            if (m_PartSelector.avatarGirl != null)
            {
                // The friend avatar is its own GameObject, so it is destroyed before the selector
                // component that references it.
                Destroy(m_PartSelector.avatarGirl);
            }
            Destroy(m_PartSelector);
        }
    }

    private void Awake()
    {
        // The camera is looked up once here; OnEnable and OnClickReturn reuse it on every opening.
        m_AvatarCamera = SWDApplication.instance.avatarSystem.PartSelector.avaterMainCamera;
    }

    private void OnEnable()
    {
        isFadeIn = true;
        // Saved before OnFadeInFinished overrides the depth with 8, so that OnClickReturn can
        // restore it.
        if (m_AvatarCamera != null)
            m_AvatarCameraDepth = m_AvatarCamera.depth;
        initPos = SWDApplication.instance.avatarSystem.GetAvatarPostion();
        initSca = SWDApplication.instance.avatarSystem.GetAvatarSize();
        SWDApplication.instance.avatarSystem.FreezeSwitch(true);

    }

    public void OnFadeInFinished()
    {
        const bool fadeInFinished = true;
        if (isFadeIn == false)
        {
            if (m_Regain > 0)
            {
                SWDApplication.instance.ShowConfirmWindow(string.Format(SentenceManager.GetSystemSentence(5028), m_Regain));
            }
            m_Regain = 0;
        }
        else if (isFadeIn == fadeInFinished)
        {
            if (m_PartSelector != null)
            {
                m_PartSelector.avatarGirl.SetActive(true);
                // The friend is placed 0.2 units to the right of the player avatar (0.44 against
                // 0.24), and both are scaled to 0.8.
                m_PartSelector.SetAvatarPosition(new Vector3(0.44f, -1.12f, 1f));
                m_PartSelector.SetAvatarScale(new Vector3(0.8f, 0.8f, 1f));
            }
            SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(0.24f, -1.12f, 1f));
            SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(0.8f, 0.8f, 1f));

            if (m_AvatarCamera != null)
                m_AvatarCamera.depth = 8f;
        }
    }

    public void OpenUI(EIncidentType type, int regain = 0)
    {
        m_Regain = regain;

        int roleID = SWDApplication.instance.incidentSystem.incidentMager.unlockRoleID;
        // With an unlocked role, a support visit is requested instead of fading here;
        // OnReceiveFriendData performs the fade once it has visit data.
        if (roleID > 0)
        {
            JsonSlot_Social.Visit(ENUM_VisitType.ENUM_VisitType_Support, roleID, 0);
        }
        else
        {
            UIFade.FadeOutFadeIn(null, gameObject, null, null, 0f, true);
        }
    }

    public void OnReceiveFriendData(S_VisitData visitData)
    {
        if (visitData != null)
        {
            GetSecondAvatar(visitData);
        }
        // This fades even when visitData is null, so the panel still opens without a friend
        // avatar.
        UIFade.FadeOutFadeIn(null, gameObject, null, null, 0f, true);
    }
    private void GetSecondAvatar(S_VisitData visitData)
    {
        m_PartSelector = gameObject.AddComponent<Avatar_PartSelector>();
        // The selector stays disabled while it is pointed at the new avatar and reads its parts,
        // then it is re-enabled.
        m_PartSelector.enabled = false;
        GameObject female = SWDApplication.instance.avatarSystem.PartSelector.CreateFriendAvatar();
        m_PartSelector.avatarGirl = female;
        m_PartSelector.GetAvatarPart();
        m_PartSelector.enabled = true;
        // Freezing disables the avatar's own behaviours, and the avatar stays hidden until
        // OnFadeInFinished activates it.
        FreezeSwitch(true);
        female.SetActive(false);
        if (visitData != null)
        {
            // Existing wear is cleared first, so that only the visitor's wear IDs, hair colour and
            // salon IDs apply, in that order.
            m_PartSelector.RemoveAllWear();
            if (visitData.sWearID != null)
            {
                for (int i = 0; i < visitData.sWearID.Length; ++i)
                {
                    m_PartSelector.SetPartTexture(visitData.sWearID[i], false);
                }
            }
            m_PartSelector.SetHairColor(visitData.iHairColor);
            if (visitData.sSalonID != null)
            {
                for (int i = 0; i < visitData.sSalonID.Length; ++i)
                {
                    m_PartSelector.SetPartTexture(visitData.sSalonID[i], false);
                }
            }
        }
    }
    public void FreezeSwitch(bool sw)
    {
        if (m_PartSelector == null)
            return;
        // The wink component is searched for among the children, while ExecuteFreeze touches only
        // components on the root object.
        Avatar_TimingWink wink = m_PartSelector.avatarGirl.GetComponentInChildren<Avatar_TimingWink>();
        if (wink != null)
            wink.Freeze(sw);
        if (sw == true)
        {
            // The pose is reset only when freezing, so the frozen avatar holds its initial pose.
            Avatar_Controller controller = m_PartSelector.avatarGirl.GetComponent<Avatar_Controller>();
            if (controller != null)
                controller.SetInitPose();
        }
        ExecuteFreeze(sw);

    }
    private void ExecuteFreeze(bool sw)
    {
        var scripts = m_PartSelector.avatarGirl.GetComponents<Behaviour>();
        for (int i = 0; i < scripts.Length; ++i)
        {
            // Freezing disables every Behaviour on the root, and unfreezing enables all of them,
            // including any that were disabled before.
            scripts[i].enabled = !sw;
        }
    }
}
