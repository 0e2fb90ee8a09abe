/*
 * Shows a single reward's detail page and handles its buttons. Initial fills the page from a
 * RewardBox and its optional reward-message template, then fades the page in. The page shows a
 * title, content text, an optional serial code and an optional browser button. Clicks share a lock
 * flag: each button sets the flag and resets m_Time, and Update releases the lock after a short
 * delay. Update also resizes the browser button every frame.
 */
using UnityEngine;

public class RewardSerialCodePage : MonoBehaviour
{
    [SerializeField]
    GameObject m_FadeObj;
    [SerializeField]
    GameObject m_ToBrowserBtn;    
    [SerializeField]
    GameObject m_SerialCodeCopyBtn;
    [SerializeField]
    UILabel m_ContentLabel;
    [SerializeField]
    UILabel m_TitleLabel;
    [SerializeField]
    UILabel m_BrowserBtnLabel;
    [SerializeField]
    UISprite m_BrowserBtnSprite;
    [SerializeField]
    UISprite m_RewardIcon;
    [SerializeField]
    UILabel m_RewardNameLabel;
    [SerializeField]
    UILabel m_RewardBtnLabel;


    [SerializeField]
    int m_ConnectBtnBoundary = 20;

    /// <summary>
    /// Baseline button size, taken from the label in Awake. BrowserBtnSetting never makes the
    /// sprite smaller than this.
    /// </summary>
    int m_BrowserBtnWidth;
    int m_BrowserBtnHeight;

    string m_URLString;
    string m_SerialString;

    bool m_IsHaveReward;

    /// <summary>
    /// Starts true, so clicks are ignored until Initial clears it. OnGetReward, OnCopySerialCode
    /// and OnConnectToBrowser set it again and zero m_Time.
    /// </summary>
    bool m_IsBtnLock = true;
    RewardBox m_ThisPageRewardBox;

    float m_Time;
    /// <summary>
    /// Set only by the fade-in callback, and cleared at the start of CloseUI, before the fade-out
    /// runs.
    /// </summary>
    public bool m_IsPageOpen;

    void Awake()
    {
        m_BrowserBtnWidth = m_BrowserBtnLabel.width;
        m_BrowserBtnHeight = m_BrowserBtnLabel.height;          
    }

    public void Initial(RewardBox iRewardBox)
    {        
        m_ThisPageRewardBox = iRewardBox;
        // Both early returns leave the page inactive and the lock still set. A null box or null
        // reward data therefore gives no usable page.
        if (m_ThisPageRewardBox == null)
            return;
        S_RewardData rSReward =  m_ThisPageRewardBox.GetRewardData();
        if (rSReward == null)
            return;
        S_RewardMessage_Tmp rSRewardMessageTmp = GameDataDB.RewardMessageDB.GetData(rSReward.iRewardMessageGUID);
        m_IsHaveReward = false;

        m_IsBtnLock = false;
        
        gameObject.SetActive(true);
        // This flag decides what OnGetReward does: collect the reward, or ask whether to delete
        // the message.
        m_IsHaveReward = m_ThisPageRewardBox.IsHaveReward();
        GetRewardButtonSetting(m_IsHaveReward);
        RewardIconSetting(m_IsHaveReward);
        m_SerialString = rSReward.strActivationCode;
        // An empty code hides the copy button. Initial itself never shows the button again.
        if (string.IsNullOrEmpty(m_SerialString) == true)
            m_SerialCodeCopyBtn.SetActive(false);          
        if (rSRewardMessageTmp != null)
        {       
            m_URLString = rSRewardMessageTmp.URL;
            m_BrowserBtnLabel.text = rSRewardMessageTmp.UrlButtonName;
            BrowserBtnSetting();            
            m_TitleLabel.text = m_ThisPageRewardBox.GetRemark();
            // Content set on the reward overrides the template content. The formatted serial-code
            // line is added after a newline only when a code exists.
            string ContentString = string.IsNullOrEmpty(rSReward.strContent) ? rSRewardMessageTmp.Content : rSReward.strContent;
            if (string.IsNullOrEmpty(m_SerialString) == false)
                ContentString += '\n' + string.Format(SentenceManager.GetSystemSentence(36152), m_SerialString);
            m_ContentLabel.text = ContentString;
        }
        else
        {
            m_TitleLabel.text = m_ThisPageRewardBox.GetRemark();
            m_ToBrowserBtn.SetActive(false);
            // Without a template, there is no URL or browser button, and the content comes only
            // from the reward.
            string ContentString = rSReward.strContent;
            if (string.IsNullOrEmpty(m_SerialString) == false)
                ContentString += '\n' + string.Format(SentenceManager.GetSystemSentence(36152), m_SerialString);
            m_ContentLabel.text = ContentString;
        }

        // FadeInFinish runs when the fade ends and marks the page as open.
        UIFade.FadeInFadeOut(m_FadeObj, null, FadeInFinish, null, true);
    }

    public void GetRewardButtonSetting(bool iIsHaveReward)
    {
        // The stored flag is overwritten as well as the label, so an outside call also changes
        // what the reward button does.
        m_IsHaveReward = iIsHaveReward;
        if (iIsHaveReward == true)
            m_RewardBtnLabel.text = SentenceManager.GetSystemSentence(36205);
        else
            m_RewardBtnLabel.text = SentenceManager.GetSystemSentence(36154);
    }

    public void RewardIconSetting(bool iIsHaveReward)
    {
        if (m_ThisPageRewardBox == null)
            return;
        m_RewardIcon.cachedGameObject.SetActive(iIsHaveReward);
        m_RewardIcon.atlas = m_ThisPageRewardBox.GetRewardIconAtlas();
        m_RewardIcon.spriteName = m_ThisPageRewardBox.GetRewardIcon();
        m_RewardNameLabel.text = m_ThisPageRewardBox.GetRewardCount();
    }

    void BrowserBtnSetting()
    {
        // The sprite is sized to the label plus m_ConnectBtnBoundary, but never below the Awake
        // size. Example: label width 150 with boundary 20 gives 170, which is above a base of 120.
        // Label width 80 gives 100, so the base of 120 is used.
        if (m_BrowserBtnLabel.height + m_ConnectBtnBoundary > m_BrowserBtnHeight)
            m_BrowserBtnSprite.height = m_BrowserBtnLabel.height + m_ConnectBtnBoundary;
        else
            m_BrowserBtnSprite.height = m_BrowserBtnHeight;
        if (m_BrowserBtnLabel.width + m_ConnectBtnBoundary > m_BrowserBtnWidth)
            m_BrowserBtnSprite.width = m_BrowserBtnLabel.width + m_ConnectBtnBoundary;
        else
            m_BrowserBtnSprite.width = m_BrowserBtnWidth;
    }

    public void SetGotSerialCodeReward()
    {
        if (m_ThisPageRewardBox != null)
        {
            m_ThisPageRewardBox.SetGotSerialCodeReward();
        }
    }

    void FadeInFinish(object iObj)
    {
        m_IsPageOpen = true;
    }  

    public void CloseUI()
    {
        m_IsPageOpen = false;
        UIFade.FadeInFadeOut(null, m_FadeObj, FadeOutFinish, null, true);
    }

    void FadeOutFinish(object iObj)
    {
        gameObject.SetActive(false);
    }


    void Update()
    {
        // Time.deltaTime is in seconds, so the buttons stay locked until more than 0.65 seconds
        // have passed since the last press.
        if (m_IsBtnLock == true)
        {
            m_Time += Time.deltaTime;
            if (m_Time > 0.65f)
            {
                m_IsBtnLock = false;
            }
        }
        // Runs every frame so the button keeps up with any change in the label's size.
        BrowserBtnSetting();
    }


    public void OnGetReward()
    {
        // This lock stops a double press from collecting twice or opening two prompts.
        if (m_IsBtnLock == true)
            return;
        m_IsBtnLock = true;
        m_Time = 0;
        if (m_IsHaveReward == true)
        {            
            m_ThisPageRewardBox.OnCollect();
        }
        else
        {
            SWDApplication.instance.ShowCheckWindow(SentenceManager.GetSystemSentence(36153),OnDeletReward);            
        }
    }

    public void OnDeletReward(bool iIs)
    {
        JsonSlot_Reward.DeleteRewardMessage(m_ThisPageRewardBox.ui64Serial);
    }

    public void OnCopySerialCode()
    {
        m_IsBtnLock = true;
        m_Time = 0;
        SWDApplication.instance.tempDataSystem.callCopyToClipboard(m_SerialString);
    }

    public void OnConnectToBrowser()
    {
        m_IsBtnLock = true;
        m_Time = 0;
        Application.OpenURL(m_URLString);
    }

}
