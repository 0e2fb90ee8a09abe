/*
 * Builds the notice list from the player's company data by cloning a template row per notice, and
 * shows a no-content object when no rows exist. OnEnable asks the notice system to initialise the
 * list with this component, then writes the next refresh time into every label.
 * SetupNoticeItemList, also reached through RefreshNoticeList, destroys the previous rows and
 * rebuilds them. While quest 104 is in the player's quest data, it shows only notice 104801 in a
 * reused object instead of the company notices. A row whose ID matches the notice system's
 * contacting notice has its details opened once the list is built.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Notice_SetupNoticeList.cs
/// 通告清單設定
/// </summary>
public class Notice_SetupNoticeList : MonoBehaviour {

    /// <summary>
    /// Template row. Clones take its parent and are stacked from its local position by itemOffset.y
    /// per slot index.
    /// </summary>
    public GameObject noticeItem;
    public Vector2 itemOffset;
    public GameObject listGroup;
    public GameObject noContent;

    public UILabel[] nextRefreshTime;

    /// <summary>
    /// Holds only rows from the company branch. The quest row lives in questNoticeObj instead, so
    /// the clean-up loop leaves it alone and it can be reused.
    /// </summary>
    private List<GameObject> itemList = new List<GameObject>();                 //通告物件清單
    private Notice_NoticeItemInfo returnToNotice = null;                        //快取一個通告物件為了回應接觸通告
    private GameObject questNoticeObj = null;                                   //快取任務通告物件

    void Start()
    {
    }
    void OnEnable()
    {
        //取得遊戲通告
        SWDApplication.instance.noticeSystem.InitialNoticeList(this);
        
        // In scene 0, every label gets sentence 25013 and no refresh time is worked out.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSceneID == 0)
        {
            for (int i = 0; i < nextRefreshTime.Length; i++)
            {
                nextRefreshTime[i].text = SentenceManager.GetSystemSentence(25013);
            }
            
            return;
        }

        string time = string.Empty;
        // The server hour is compared with defines 605 and 606. Before 605, the labels show 605
        // through sentence 10140. From 605 up to 606, they show 606 through 10140. From 606 on,
        // they show 605 through 10141. For example, with 605 at 12, 606 at 18 and hour 15, the
        // text is 10140 formatted with 18.
        int hour = S_Tools.GetServerDateTime().Hour;
        if (hour < SentenceManager.GetDefineValueInt(605))
        {
            time = string.Format(SentenceManager.GetSystemSentence(10140), SentenceManager.GetDefineValueInt(605));
        }
        else if (hour >= SentenceManager.GetDefineValueInt(605) && hour < SentenceManager.GetDefineValueInt(606))
        {
            time = string.Format(SentenceManager.GetSystemSentence(10140), SentenceManager.GetDefineValueInt(606));
        }
        else if (hour >= SentenceManager.GetDefineValueInt(606))
        {
            time = string.Format(SentenceManager.GetSystemSentence(10141), SentenceManager.GetDefineValueInt(605));
        }

        for (int i = 0; i < nextRefreshTime.Length; i++)
        {
            nextRefreshTime[i].text = time;
        }
    }
    /// <summary>
    /// 設定通告細項
    /// </summary>
    public void SetupNoticeItemList()
    {
        // Rows from the previous build are removed first, so calling this again never doubles the
        // company rows.
        foreach (GameObject item in itemList)
        {
            DestroyObject(item);
        }
        itemList.Clear();

        S_CompanyData companyData = SWDApplication.instance.noticeSystem.GetCompanyData();
        // A null company data returns before the list or no-content switch, leaving both as they
        // were.
        if (companyData == null)
        {
            SWDApplication.UniWarningDebug("無通告資訊"); return;
        }

        int noticeID = 0;
        //尋找通告數量
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(104))
        {            
            int i = 0;        
            noticeID = 104801;

            GameObject newItem = null;
            // The quest row object is created once and reused on later builds. It always sits at
            // slot 0 because i stays 0.
            if (questNoticeObj != null)
            {
                newItem = questNoticeObj;
            }
            else 
            {
                newItem = Instantiate(noticeItem) as GameObject;
            }
            
            newItem.transform.parent = noticeItem.transform.parent;
            newItem.transform.localScale = new Vector3(1f, 1f, 1f);
            newItem.transform.localPosition = new Vector3(noticeItem.transform.localPosition.x,
                                                           noticeItem.transform.localPosition.y + itemOffset.y * i,
                                                           noticeItem.transform.localPosition.z);

            Notice_NoticeItemInfo infoTemp = newItem.GetComponent<Notice_NoticeItemInfo>();
            if (infoTemp != null)
            {
                // The ID must be set before SetTakeOut, which looks it up.
                infoTemp.SetNoticeID(noticeID);

                //已排入通告但尚未接收任務
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData.ContainsKey(noticeID))
                {
                    // Indexing sQuestData[104] is safe because of the ContainsKey check above.
                    // When the notice is already in the player's notice data and the quest is in
                    // progress, the quest is set to accomplished here.
                    if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[104].emState == ENUM_QuestState.ENUM_QuestState_InProgress)
                    {
                        JsonSlot_Quest.SetQuest(104, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);
                    }                    
                    infoTemp.SetTakeOut();
                }

                SWDApplication.instance.noticeSystem.SetupNoticeItemInfo(noticeID, infoTemp);

                //是否為由連絡事連結而來
                if (SWDApplication.instance.noticeSystem.ConatctingNotice != 0 && SWDApplication.instance.noticeSystem.ConatctingNotice == noticeID)
                {
                    // Kept until the whole list is built, then opened through SetInfo below.
                    returnToNotice = infoTemp;
                }

            }
            //加入通告列表
            newItem.SetActive(true);

            questNoticeObj = newItem;
        }
        else 
        {
            //強制刪除特例通告
            if (questNoticeObj != null) 
            {
                // The quest row is destroyed when quest 104 is no longer in the quest data.
                DestroyObject(questNoticeObj);
            }

            for (int i = 0; i < companyData.sNotice.Length; i++)
            {
                noticeID = companyData.sNotice[i];
                // Empty slots are skipped but keep their index, so each row sits at its slot's
                // position. For sNotice {5, 0, 7}, rows land at slots 0 and 2, leaving a gap.
                if (noticeID <= 0) { continue; }

                GameObject newItem = Instantiate(noticeItem) as GameObject;
                newItem.transform.parent = noticeItem.transform.parent;
                newItem.transform.localScale = new Vector3(1f, 1f, 1f);
                newItem.transform.localPosition = new Vector3(noticeItem.transform.localPosition.x,
                                                               noticeItem.transform.localPosition.y + itemOffset.y * i,
                                                               noticeItem.transform.localPosition.z);
                Notice_NoticeItemInfo infoTemp = newItem.GetComponent<Notice_NoticeItemInfo>();
                if (infoTemp != null)
                {
                    infoTemp.SetNoticeID(noticeID);

                    //已排入通告但尚未接收任務
                    if (companyData.CheckTakeOut(i))
                    {
                        // CheckTakeOut is asked by slot index i, not by notice ID.
                        infoTemp.SetTakeOut();
                    }

                    SWDApplication.instance.noticeSystem.SetupNoticeItemInfo(noticeID, infoTemp);

                    //是否為由連絡事連結而來
                    if (SWDApplication.instance.noticeSystem.ConatctingNotice != 0 && SWDApplication.instance.noticeSystem.ConatctingNotice == noticeID)
                    {
                        returnToNotice = infoTemp;
                    }

                }
                //加入通告列表
                newItem.SetActive(true);
                itemList.Add(newItem);
            }
        }
        //是否存有通告項目
        if (itemList.Count == 0 && questNoticeObj == null)
        {
            // The quest row counts as content even though it is not in itemList.
            listGroup.SetActive(false);
            noContent.SetActive(true);
        }
        else if (itemList.Count > 0 || questNoticeObj != null)
        {
            listGroup.SetActive(true);
            noContent.SetActive(false);
        }

        //是否由連絡事項而至
        if (returnToNotice != null)
        {
            // SetInfo returns early for rows marked by SetTakeOut, so a contacted notice that is
            // already taken out is not opened. The cache is cleared so the next rebuild starts
            // without a pending row.
            returnToNotice.SetInfo();
            returnToNotice = null;
        }
    }

    /// <summary>
    /// 刷新初始化狀態
    /// </summary>
    public void RefreshNoticeList()
    {
        SetupNoticeItemList();
    }
}
