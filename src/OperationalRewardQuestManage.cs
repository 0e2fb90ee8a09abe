/*
 * Shows a multi-day quest reward panel. OpenUI keeps the progress record and the first template,
 * builds one row per day (Flag rows) and one icon per reward by cloning two source objects from
 * the scene, fills the header labels and then fades the panel in. m_IsCanClick is false until the
 * fade-in callback sets it, and it goes false again when closing starts. Closing fades the panel
 * out, hands the activity entrance objects back to UIFade and destroys the panel. Each source
 * object is reused as entry 0 of its list, so Clear hides that entry and destroys only the clones.
 */
using UnityEngine;
using System.Collections.Generic;

public class OperationalRewardQuestManage : MonoBehaviour 
{
    /// <summary>
    /// Gates OnClickReturn: it is set only by FadeInFinish and FadeoutFinish, and cleared when
    /// opening or closing starts.
    /// </summary>
    private bool m_IsCanClick = false;
    [SerializeField]private GameObject m_FadeObject;
    [SerializeField]private UILabel LabelTitle;
    [SerializeField]private UILabel LabelContext;
    [SerializeField]private UILabel LabelTimeNote;
    [SerializeField]private UILabel LabelNowCount;
    [SerializeField]private UISprite m_Avatar;

    [SerializeField]private GameObject m_ContentItemSource;
    [SerializeField]private GameObject m_RewardSource;
    /// <summary>
    /// Local-space spacing between clones: content rows step downward by this amount and reward
    /// icons step to the right by m_RewardInterval.
    /// </summary>
    [SerializeField]private int m_ContentInterval;
    [SerializeField]private int m_RewardInterval;

    private ENUM_OperationalRewardType nowType;
    private S_OperationalReward m_RewardData;
    private S_OperationalReward_Tmp m_Tmp;
    /// <summary>
    /// Element 0 of each list is the scene source component itself, not a clone.
    /// </summary>
    private List<OperationRewardQuest_Reward> m_RewardLists = new List<OperationRewardQuest_Reward>();
    private List<OperationalRewardQuest_Item> m_ContentItemList = new List<OperationalRewardQuest_Item>();

    private void Clear()
    {
        if(m_ContentItemList != null)
        {
            for(int i=0; i<m_ContentItemList.Count; i++)
            {
                // The source must survive, because it is the template that the next rebuild
                // clones; destroying it would leave CreateNewObjcet nothing to instantiate.
                if(i == 0) m_ContentItemList[i].gameObject.SetActive(false);
                else GameObject.Destroy(m_ContentItemList[i].gameObject);
            }

            m_ContentItemList.Clear();
        }

        if(m_RewardLists != null)
        {
            for(int i=0; i<m_RewardLists.Count; i++)
            {
                if(i == 0) m_RewardLists[i].gameObject.SetActive(false);
                else GameObject.Destroy(m_RewardLists[i].gameObject);
            }

            m_RewardLists.Clear();
        }
    }

    public void OpenUI(S_OperationalReward iRewardData,List<S_OperationalReward_Tmp> iTmpList)
    {
        if(iTmpList == null || iTmpList.Count == 0 || iRewardData == null)
        {
            OnClickReturn();
            return;
        }

        m_RewardData = iRewardData;
        // Only the first template is displayed; any further entries in the list are ignored.
        m_Tmp = iTmpList[0];
        m_IsCanClick = false;

        CreateContentAndReward();
        SetInformation();
        // FadeInFinish runs when the fade ends and unlocks clicks, so Return does nothing during
        // the fade-in.
        UIFade.FadeInFadeOut(m_FadeObject,(GameObject)null,new UIFade.OnFadeEndHandler(FadeInFinish),null,true);
    }

    public void FadeInFinish(System.Object iObj){ m_IsCanClick = true;}

    private void SetInformation()
    {
        if(m_Tmp == null || m_RewardData == null) return;

        LabelTitle.text = m_Tmp.Name;
        LabelContext.text = m_Tmp.Note;
        LabelTimeNote.text = m_Tmp.TimeNote;

        var iNowSign = m_RewardData.iValue;
        // Clamps the shown progress to the goal, e.g. iValue 9 with Flag 7 is shown as 7 of 7.
        if(m_RewardData.iValue >= m_Tmp.Flag) iNowSign = m_Tmp.Flag;

        LabelNowCount.text = string.Format(SentenceManager.GetSystemSentence(32004), iNowSign,m_Tmp.Flag);

        m_Avatar.atlas = ResourceManager.Instance.GetUI(m_Tmp.ADAtlas);
        m_Avatar.spriteName = m_Tmp.ADSprite;
    }

    public void CreateContentAndReward()
    {
        Clear();
        if(m_Tmp == null) return;
        // Flag is used as the row count, one row per day; a Flag of 0 builds no rows.
        for(int i=0; i<m_Tmp.Flag; i++)
        {
            OperationalRewardQuest_Item mContentItem = null;
            if(i == 0)
                mContentItem = m_ContentItemSource.GetComponent<OperationalRewardQuest_Item>();
            else
            {
                // Row i sits i * m_ContentInterval below the source, e.g. an interval of 60 puts
                // row 2 at y - 120.
                var tObj = CreateNewObjcet(m_ContentItemSource, -new Vector3(0,m_ContentInterval*i,0));
                if(tObj != null)
                    mContentItem = tObj.GetComponent<OperationalRewardQuest_Item>();
            }
                
            if(mContentItem != null)
            {
                mContentItem.gameObject.SetActive(true);
                
                // With no progress record every row is shown unfinished and without a count.
                if(m_RewardData == null) mContentItem.Initial(m_Tmp,i+1,false,false);
                else
                {
                    // Rows below iValue are done. The row equal to iValue is today's row: it
                    // counts as done only once the daily quest count reaches Cost, and only this
                    // row is asked to show the count. Example: iValue 2, Cost 5, count 3 makes
                    // rows 0 and 1 done and row 2 open with "(3/5)".
                    bool iIsFinish = false;
                    if(m_RewardData.iValue == i)
                    {
                        if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iQuestDailyCount >= m_Tmp.Cost)
                            iIsFinish = true;
                    }
                    else if(m_RewardData.iValue > i) iIsFinish = true;

                    mContentItem.Initial(m_Tmp,i+1,iIsFinish,(m_RewardData.iValue == i)? true:false);
                }
                
                m_ContentItemList.Add(mContentItem);
            }
        }

        // Hides the template when no rows were built, so the unused source does not appear.
        if(m_ContentItemList.Count == 0) m_ContentItemSource.gameObject.SetActive(false);

        for(int i=0; i<m_Tmp.m_AllReward.Count; i++)
        {
            OperationRewardQuest_Reward mRewardItem = null;
            if(i == 0)
                mRewardItem = m_RewardSource.GetComponent<OperationRewardQuest_Reward>();
            else 
            {
                var tObj = CreateNewObjcet(m_RewardSource, new Vector3(m_RewardInterval*i,0,0));
                if(tObj != null)
                    mRewardItem = tObj.GetComponent<OperationRewardQuest_Reward>();
            }
                

            if(mRewardItem != null)
            {
                // Resolves icon, name and type from the reward's GUID and type before the entry is
                // filled.
                var mData = ActivityTool.GetIconData(m_Tmp.m_AllReward[i].RewardGUID,m_Tmp.m_AllReward[i].RewardType);
                mRewardItem.gameObject.SetActive(true);
                mRewardItem.Initial(mData, m_Tmp.m_AllReward[i].RewardCount);
                m_RewardLists.Add(mRewardItem);
            }
                
        }

        if(m_RewardLists.Count == 0) 
            m_RewardSource.gameObject.SetActive(false);
    }

    /// <summary>
    /// The clone is parented next to the source, so the offset is applied in the same local space;
    /// scale is reset to one after reparenting.
    /// </summary>
    public GameObject CreateNewObjcet(GameObject iSource, Vector3 iOffset)
    {
        var obj = GameObject.Instantiate(iSource) as GameObject;
        if(obj != null)
        {
            obj.transform.SetParent(iSource.transform.parent);
            obj.transform.localPosition = iSource.transform.localPosition + iOffset;
            obj.transform.localScale = Vector3.one;
        }

        return obj;
    }

    public void OnClickReturn()
    {
        // Ignores clicks before the fade-in ends, and ignores repeat clicks while the fade-out is
        // running.
        if(!m_IsCanClick) return;
        m_IsCanClick = false;
        UIFade.FadeInFadeOut((GameObject)null,m_FadeObject,new UIFade.OnFadeEndHandler(FadeoutFinish),null,true);
    }

    public void FadeoutFinish(System.Object iObj)
    {
        if(SWDApplication.instance.activitySystem != null)
        {
            // Only when an activity system exists, passes the entrance button's DisableGOs to
            // UIFade.FadeOutFadeIn, then destroys the panel.
            UIFade.FadeOutFadeIn((GameObject[])null,SWDApplication.instance.activitySystem.entranceButton.DisableGOs,null,null,0f,true);
        }
        m_IsCanClick = true;
        Destroy(this.gameObject);
    }
}
