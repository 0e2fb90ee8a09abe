/*
 * A UI cell for one reward, holding a name label, a remark label, an icon, a mail icon and an
 * array of button objects. SetRewardData attaches the data. SetRewardState and
 * DeleteSerialCodeReward then choose which buttons show, depending on whether that data counts as
 * a normal reward. OnCollect and OpenRewardSerialCodePage hand this cell to whichever delegates a
 * caller assigned. SetIsRewardOrMail and SetGotSerialCodeReward swap the icon and name for the
 * mail icon and record the result that IsHaveReward returns.
 */
using UnityEngine;

public class RewardBox : MonoBehaviour
{
    public delegate void HandleOpenRewardSerialEvent(RewardBox rb);
    public delegate void HandleRewardEvent(RewardBox rb);

    public int id { get; set; }
    public int index {get; set;}
    public long ui64Serial { get; set; }
    public ENUM_RewardItemType emItemType { get; set; }
    public int itemGUID { get; set;}
    public int itemCount { get; set; }
    public bool collected { get; private set; }

    [SerializeField]
    private UISprite m_MailIcon;
    [SerializeField]
    private UISprite uiSprICON;
    [SerializeField]
    private UILabel uiLabName;
    [SerializeField]
    private UILabel uiLabRemark;
    [SerializeField]
    private GameObject[] collectButtonGOs;

    private S_RewardData m_RewardData;
    public HandleRewardEvent rewardEvent;
    public HandleOpenRewardSerialEvent m_OpenRewardSerial;

    /// <summary>
    /// Becomes false in SetGotSerialCodeReward, or in SetIsRewardOrMail when the item count is zero
    /// or less.
    /// </summary>
    private bool m_IsHaveReward = true; //初始值为true有奖励

    public void SetRewardNameCount(string name)
    {
        if(uiLabName != null)
        {
            uiLabName.text = name;
        }
    }

	public void SetRewardData(S_RewardData iData)
	{
		m_RewardData = iData;
	}

    public void SetRewardNameCount(string name, int count)
    {
        // With zero or a negative count, the name-only overload shows the plain name with no
        // suffix; ("Gold", 5) shows "Gold x 5".
        if (count <= 0)
        {
            this.SetRewardNameCount(name);
            return;
        }
        uiLabName.text = name + " x " + count;
    }

    public void SetRewardRemark(string remark)
    {
        if (uiLabRemark != null)
        {
            uiLabRemark.text = remark;
        }
    }

    public void SetRewardState(bool got)
    {
        // The flag is stored before the guards, so it updates even when no buttons change.
        this.collected = got;
        if (collectButtonGOs == null)
        {
            return;
        }
        // Index 3 is used below, so an array with fewer than four entries leaves every button as
        // it was.
        if (collectButtonGOs.Length < 4)
        {
            return;
        }
        //是否是邮箱中的奖励
        if (m_RewardData != null && ! m_RewardData.IsNormalReward())
        {
            collectButtonGOs[3].SetActive(true);
            collectButtonGOs[0].SetActive(false);
            collectButtonGOs[1].SetActive(false);
        }
        else
        {
            collectButtonGOs[0].SetActive(got);
            collectButtonGOs[1].SetActive(! got);
        }
        
    }

    public void DeleteSerialCodeReward()
    {
        // For non-normal data, replaces button 3 with button 2; unlike SetRewardState, the array
        // length is not checked first.
        if(m_RewardData != null && ! m_RewardData.IsNormalReward())
        {
            collectButtonGOs[2].SetActive(true);
            collectButtonGOs[3].SetActive(false);
        }
    }

    public void SetRewardIcon(string sName)
    {
        if (uiSprICON != null)
        {
            uiSprICON.spriteName = sName;
        }
    }

    public void SetRewardIcon(UIAtlas uiAtlas, string sName)
    {
        uiSprICON.atlas = uiAtlas;
        uiSprICON.spriteName = sName;
    }

    public void OnCollect()
    {
        // Nothing happens when no handler is assigned.
        if (this.rewardEvent != null)
        {
            this.rewardEvent(this);
        }
    }

    public void SetIsRewardOrMail()
    {
        // Reads the attached data, so SetRewardData must come first; a count of zero or less shows
        // only the mail icon.
        if (m_RewardData.iItemCount <= 0)
        {
            uiSprICON.cachedGameObject.SetActive(false);
            uiLabName.cachedGameObject.SetActive(false);
            m_MailIcon.cachedGameObject.SetActive(true);
            m_IsHaveReward = false;
        }
        else
        {
            uiLabName.cachedGameObject.SetActive(true);
            uiSprICON.cachedGameObject.SetActive(true);
            m_MailIcon.cachedGameObject.SetActive(false);
            m_IsHaveReward = true;
        }

    }

    /// <summary>
    /// 将内容设置为领取过得序列号奖励
    /// </summary>
    public void SetGotSerialCodeReward()
    {
        uiSprICON.cachedGameObject.SetActive(false);
        uiLabName.cachedGameObject.SetActive(false);
        m_MailIcon.cachedGameObject.SetActive(true);
        m_IsHaveReward = false;
    }

    public void OpenRewardSerialCodePage()
    {
        if(m_OpenRewardSerial != null)
        {
            m_OpenRewardSerial(this);
        }
    }

    public string GetRewardIcon()
    {
        if(uiSprICON != null)
        {
            return uiSprICON.spriteName;
        }

        return null;
    }

    public UIAtlas GetRewardIconAtlas()
    {
        if(uiSprICON != null)
        {
            return uiSprICON.atlas;
        }

        return null;
    }

    /// <summary>
    /// 奖励数据
    /// </summary>
    public S_RewardData GetRewardData()
    {
        return m_RewardData;
    }

    /// <summary>
    /// 得到奖励名称
    /// </summary>
    public string GetRewardCount()
    {
        // Gives the name label text, which carries the " x count" suffix whenever a positive count
        // was set.
        if(uiLabName != null)
        {
            return uiLabName.text;
        }
        return null;
    }

    public string GetRemark()
    {
        if(uiLabRemark != null)
        {
            return uiLabRemark.text;
        }

        return null;
    }

    /// <summary>
    /// 是否存在奖励
    /// </summary>
    public bool IsHaveReward()
    {
        return m_IsHaveReward;
    }
}
