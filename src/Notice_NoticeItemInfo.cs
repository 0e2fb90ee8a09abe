/*
 * One row of the notice list. It holds a notice ID and the widgets that show the notice's type,
 * title, place, time, reward, difficulty stars and status. The list builder calls SetNoticeID
 * first, then SetTakeOut where needed, and then hands the row to the notice system's
 * SetupNoticeItemInfo. SetTakeOut and SetInfo share the enabled state of noticeTakeOut: once a row
 * is marked this way, SetInfo no longer opens its detail panel. SetAllow swaps two objects to show
 * whether the row can be picked.
 */
using UnityEngine;

/// <summary>
/// Notice_NoticeItemInfo.cs
/// 通告事項簡要介紹
/// </summary>
public class Notice_NoticeItemInfo : MonoBehaviour
{   
    /// <summary>
    /// Detail panel that SetInfo passes to the notice system. When it is unassigned, SetInfo only
    /// logs an error and leaves the row's objects as they are.
    /// </summary>
    public Notice_NoticeContent m_NoticeContent;
    
    public UILabel noticeType;                      //類型 t:通告
    public UILabel noticeTitle;                     //標題
    public UILabel noticeTarget;                    //目標地點
    public UILabel noticeTime;                      //時間
    public UILabel noticeReward;                    //報酬

    public UISprite noticeStar;                     //難度

    public UISprite noticeTakeOut;                  //是否已進行通告
    public UISprite specialNotice;                  //是否為特殊事項

    /// <summary>
    /// SetInfo deactivates every object in disableObject and then activates every object in
    /// enableObject.
    /// </summary>
    public GameObject[] enableObject;
    public GameObject[] disableObject;

    [SerializeField] private GameObject m_AllowGO;
    [SerializeField] private GameObject m_NotAllowGO;

    /// <summary>
    /// Set by SetNoticeID and read by SetTakeOut and SetInfo. It must be set before either of them
    /// runs, or they work with ID 0.
    /// </summary>
    private int noticeGUID;                         //通告ID


    void Start()
    {
    }

    /// <summary>
    /// 設定通告ID
    /// </summary>
    /// <param name="noticeID"></param>
    public void SetNoticeID(int noticeID)
    {
        noticeGUID = noticeID;
    }

    /// <summary>
    /// 設定是否為特殊通告
    /// </summary>
    /// <param name="isSpecial"></param>
    public void SetSpecialNotice(bool isSpecial)
    {
        if (specialNotice == null) { return; }
        //是否啟動
        if (isSpecial)
        {
            specialNotice.enabled = true;
        }
        else 
        {
            specialNotice.enabled = false;
        }
    }

    /// <summary>
    /// 設定已有通告內容
    /// </summary>
    public void SetTakeOut() 
    {
        // The marker is shown before the database check. A notice ID missing from NoticeDB still
        // shows the marker, with whatever sprite it already had.
        noticeTakeOut.enabled = true;

        S_Notice_Tmp notice = GameDataDB.NoticeDB.GetData(noticeGUID);
        if(notice == null){return;}

        //完成狀態
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData.ContainsKey(noticeGUID))
        {
            // This sprite is used when the player's notice data holds this ID; otherwise the row
            // gets the second sprite.
            noticeTakeOut.spriteName = "Title_NoticeGot";
        }
        else 
        {
            noticeTakeOut.spriteName = "Company_Finished";
        }
        
    }

    /// <summary>
    /// 設定該通告的詳細內容
    /// </summary>
    public void SetInfo()
    {
        //是否已經被處理    
        if (noticeTakeOut.enabled) { return; }

        // Only rows not marked by SetTakeOut reach this point. The notice system fills the detail
        // panel for this ID, and then the row swaps its enable and disable objects.
        if (m_NoticeContent != null)
        {
            SWDApplication.instance.noticeSystem.SetupNoticeContent(noticeGUID, m_NoticeContent);
            foreach (GameObject go in disableObject)
            {
                go.SetActive(false);
            }
            foreach (GameObject go in enableObject)
            {
                go.SetActive(true);
            }
            
        }
        else 
        {
            Debug.LogError("noticeContent == null");
        }
    }

    /// <summary>
    /// 設定通告類型
    /// </summary>
    /// <param name="sType"></param>
    public void SetNoticeType(string sType)
    {
        if (noticeType == null) { return; }
        noticeType.text = sType;
    }

    /// <summary>
    /// 設定通告標題
    /// </summary>
    /// <param name="sTitle"></param>
    public void SetNoticeTitle(string sTitle)
    {
        if (noticeTitle == null) { return; }
        noticeTitle.text = sTitle;
    }

    /// <summary>
    /// 設定目標地點
    /// </summary>
    /// <param name="sTarget"></param>
    public void SetNoticeTarget(string sTarget)
    {
        if (noticeTarget == null) { return; }
        noticeTarget.text = sTarget;
    }

    /// <summary>
    /// 設定時間
    /// </summary>
    /// <param name="sTime"></param>
    public void SetNoticeTime(string sTime)
    {
        if (noticeTime == null) { return; }
        // System sentence 10122 is a format string whose placeholder receives sTime.
        noticeTime.text = string.Format(SentenceManager.GetSystemSentence(10122), sTime);
    }

    /// <summary>
    /// 設定獎勵
    /// </summary>
    /// <param name="sReward"></param>
    public void SetNoticeReward(string sReward)
    {
        if (noticeReward == null) { return; }
        // Same pattern as the time label, using sentence 10123 for the reward text.
        noticeReward.text = string.Format(SentenceManager.GetSystemSentence(10123), sReward);
    }
    
    /// <summary>
    /// 設定難度
    /// </summary>
    /// <param name="iLevel"></param>
    public void SetNoticeLevel(int iLevel)
    {
        //顯示星等
        int iNum = 0;
        GameObject newStar;
        // The template star is cloned iLevel times beside itself and is only read, never moved.
        // Each step adds the template width plus 2·i pixels to the gap, and each clone grows by
        // 4·i pixels. With a 20-pixel template and iLevel 3, the clones sit 36, 58 and 82 pixels
        // to the right, at sizes 20, 24 and 28. An iLevel of 0 or less adds no stars.
        float width = noticeStar.width;
        float distance = 16f;
        for (int i = 0; i < iLevel; i++)
        {        
            //漸高星等Pixel
            distance += width + i * 2;

            newStar = Instantiate(noticeStar.gameObject) as GameObject;
            // Parenting to the template's parent keeps the clone in the same local space, so the x
            // offset is measured from the template's own position.
            newStar.transform.parent = noticeStar.gameObject.transform.parent;
            newStar.transform.localScale = new Vector3(1f, 1f, 1f);
            newStar.transform.localPosition = new Vector3(noticeStar.gameObject.transform.localPosition.x + distance,
                                                           noticeStar.gameObject.transform.localPosition.y,
                                                           noticeStar.gameObject.transform.localPosition.z);

            //設定星等漸高
            UISprite star = newStar.GetComponent<UISprite>();
            if (star != null)
            {
                star.width += i * 4;
                star.height += i * 4;
            }   
            newStar.SetActive(true);
            iNum++;
        }
    }

    /// <summary>
    /// 設定可否被點選
    /// </summary>
    /// <param name="allow"></param>
    public void SetAllow(bool allow)
    {
        // Either object may be unassigned; whichever one is present still follows allow.
        if (m_AllowGO != null)
        {
            m_AllowGO.SetActive(allow);
        }

        if (m_NotAllowGO != null)
        {
            m_NotAllowGO.SetActive(!allow);
        }
    }
}
