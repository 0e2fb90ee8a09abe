/*
 * Fills a competition news view from an array of award-list IDs and a parallel array of flags. The
 * title sprite comes from the recent event. Then either finalists are shown two entries per page
 * with page buttons, or every entry is handed to a single get-award widget. SetFinalistView or
 * SetAwardView stores the arrays and drives the display, and the paging methods move page by two
 * and redraw both finalist slots. pageButtons[0] steps forward and pageButtons[1] steps back.
 */
using UnityEngine;

public class CompetitionSetFinalistView : MonoBehaviour {
    public enum ViewType
    {
        Finalist,
        GetAward
    }

    /// <summary>
    /// SetNewsContent uses this to choose between the paged finalist display and the get-award
    /// display.
    /// </summary>
    public ViewType viewType;

    public UISprite competitionTitle;
    public CompetitionFinalistInfo award_1;
    public CompetitionFinalistInfo award_2;
    public CompetitionGetAwardInfo getAward;

    public GameObject[] pageButtons;
    /// <summary>
    /// Index of the entry in the first finalist slot; it stays even, and the second slot shows page
    /// + 1.
    /// </summary>
    private int page = 0;
	
    private int[] cDBFIDs = new int[0];
    private int[] cGetAwards = new int[0];

    // Use this for initialization
    void Start () {
	
	}

    public void PageDownNewsPaper()
    {
        // A step that would leave no entry is undone. With 5 entries, pages 0 and 2 keep the
        // forward button, page 4 hides it, and a further press is refused.
        page += 2;
        if (page >= cDBFIDs.Length)
        {
            page -= 2;
            return;
        }
        if (page + 2 >= cDBFIDs.Length)
        {
            pageButtons[0].SetActive(false);
        }
        if (page - 2 >= 0)
        {
            pageButtons[1].SetActive(true);
        }

        SetFinalistContent(false);
    }

    public void PageUpNewsPaper()
    {
        // Going below zero clamps back to 0 and redraws nothing.
        page -= 2;
        if (page < 0)
        {
            page = 0;
            return;
        }
        if (page + 2 <= cDBFIDs.Length)
        {
            pageButtons[0].SetActive(true);
        }
        if (page - 2 < 0)
        {
            pageButtons[1].SetActive(false);
        }

        SetFinalistContent(false);
    }

    private void SetNewsContent()
    {
        // Reads entry 0, so the ID array must be non-empty; the title is set only when the list,
        // type and group records all resolve.
        S_ArtsAwardsList_Tmp sAwards = GameDataDB.ArtsAwardsListDB.GetData(cDBFIDs[0]);
        if (sAwards != null)
        {
            S_ArtsAwardsType_Tmp sTypes = GameDataDB.ArtsAwardsTypeDB.GetData(sAwards.AwardsType);
            if (sTypes != null)
            {
                S_ArtsAwardsGroup_Tmp sGroups = GameDataDB.ArtsAwardsGroupDB.GetData(sTypes.AwardsGroup);
                if (sGroups != null)
                {
                    S_Event_Tmp sEvents = GameDataDB.EventDB.GetData(SWDApplication.instance.eventSystem.GetRecentEventID());
                    if (sEvents != null)
                    {
                        competitionTitle.spriteName = sEvents.PicName;
                    }
                    SWDApplication.UniWarningDebug("AwardGroup : " + sGroups.AwardsGroupName);
                }
            }
        }

        if (viewType == ViewType.Finalist)
        {
            SetFinalistContent(true);
            // Page buttons change only when there is more than one page; on the first page forward
            // is shown and back is hidden.
            if (cDBFIDs.Length > 2)
            {
                pageButtons[0].SetActive(true);
                pageButtons[1].SetActive(false);
            }
        }
        else if (viewType == ViewType.GetAward)
        {
            SetGetAwardContent();
        }
    }

    public void SetFinalistView(int[] sDBFIDs, int[] sGets)
    {
        // Resets to the first page; SetAwardView leaves page as it was.
        page = 0;
        cDBFIDs = sDBFIDs;
        cGetAwards = sGets;
        SetNewsContent();
    }

    private void SetFinalistContent(bool randPos) 
    {
        if (page < cDBFIDs.Length)
        {
            S_ArtsAwardsList_Tmp sAwards = GameDataDB.ArtsAwardsListDB.GetData(cDBFIDs[page]);
            if (sAwards != null)
            {
                int[] npcList;
                // A flag of 1 blanks the first NPC to 0 and keeps the other two; cGetAwards must
                // be at least as long as cDBFIDs.
                if (cGetAwards[page] == 1)
                {
                    npcList = new int[] { 0, sAwards.NPC2, sAwards.NPC3 };
                }
                else
                {
                    npcList = new int[] { sAwards.NPC1, sAwards.NPC2, sAwards.NPC3 };
                }
                // randPos is true for the first draw from SetNewsContent and false when paging.
                award_1.SetFinalistIcon(npcList, sAwards.AwardsType, randPos);
                SWDApplication.UniWarningDebug("AwardType : " + sAwards.AwardsType);
            }
        }
        else
        {
            award_1.DisableFinalistIcon();
        }

        // When there is no second entry, as on the last page of an odd-length list, the second
        // slot is hidden.
        if (page + 1 < cDBFIDs.Length)
        {
            S_ArtsAwardsList_Tmp sAwards2 = GameDataDB.ArtsAwardsListDB.GetData(cDBFIDs[page + 1]);
            if (sAwards2 != null)
            {
                int[] npcList2;
                if (cGetAwards[page + 1] == 1)
                {
                    npcList2 = new int[] { 0, sAwards2.NPC2, sAwards2.NPC3 };
                }
                else
                {
                    npcList2 = new int[] { sAwards2.NPC1, sAwards2.NPC2, sAwards2.NPC3 };
                }
                award_2.SetFinalistIcon(npcList2, sAwards2.AwardsType, randPos);
                SWDApplication.UniWarningDebug("AwardType : " + sAwards2.AwardsType);
            }
        }
        else
        {
            award_2.DisableFinalistIcon();
        }
    }

    public void SetAwardView(int[] sDBFIDs, int[] sGets)
    {
        cDBFIDs = sDBFIDs;
        cGetAwards = sGets;
        SetNewsContent();
    }

    private void SetGetAwardContent()
    {
        for (int i = 0; i < cDBFIDs.Length; i++ )
        {
            getAward.SetGetAwardIcon(i, cDBFIDs[i], cGetAwards[i]);
        }
        // Every entry is set at once with its own index, so all page buttons are hidden.
        for (int i = 0; i < pageButtons.Length; i++)
        {
            pageButtons[i].SetActive(false);
        }
    }
}
