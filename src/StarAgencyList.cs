/*
 * Builds the agency list from every star agency except the player's own and drives the detail area
 * beside it. On each enable the detail widgets are cleared and the clones of the listItem template
 * are rebuilt. A click on a clone comes back through SetSelectCompanyID, which stores the agency
 * ID and decides whether the join button shows. JoinAgency then passes that stored ID to the
 * confirmation window.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarAgencyList : MonoBehaviour
{
    public GameObject listItem;
    public Vector2 itemOffset;
    public UILabel agencyName;
    public UILabel agencySlogan;
    public UISprite leaderPortrait;
    public GameObject joinAgencyButton;
    public UIScrollBar scrollbar;

    List<GameObject> itemCloneList = new List<GameObject>();

    public int selectAgencyID
    {
        get;
        set;
    }

    void OnEnable()
    {
        agencyName.text = string.Empty;
        agencySlogan.gameObject.SetActive(false);
        agencySlogan.text = string.Empty;
        leaderPortrait.spriteName = string.Empty;
        joinAgencyButton.SetActive(false);

        SetupList();
    }

    void SetupList()
    {
        // Destroy takes effect at the end of the frame, while the list itself is cleared at once
        // so it can hold the new clones.
        for (int iLoop = 0; iLoop < itemCloneList.Count; iLoop++)
        {
            Destroy(itemCloneList[iLoop]);
        }
        itemCloneList.Clear();

        SortedDictionary<string, S_StarAgency_Tmp> pList = GameDataDB.StarAgencyDB.GetDataDictionary();
        int iNowAdd = 0;
        foreach (KeyValuePair<string, S_StarAgency_Tmp> pIterator in pList)
        {
            // The agency the player already belongs to is skipped, so it never appears as a
            // choice.
            if (SWDApplication.instance.roleSystem.GetStarAgency() == pIterator.Value.GetGUID())
            {
                continue;
            }
            GameObject agencyItem = Object.Instantiate(listItem) as GameObject;
            agencyItem.transform.parent = this.listItem.transform.parent;
            agencyItem.transform.localScale = new Vector3(1, 1, 1);
            // Only added clones advance the position. With a template y of 0 and an itemOffset.y
            // of -80, the first three added items sit at 0, -80 and -160, whatever entries were
            // skipped between them.
            agencyItem.transform.localPosition = new Vector3(listItem.transform.localPosition.x, listItem.transform.localPosition.y + iNowAdd * itemOffset.y, listItem.transform.localPosition.z);
            iNowAdd = iNowAdd + 1;            
            StarAgencyListItemInfo agencyItemInfo = agencyItem.GetComponent<StarAgencyListItemInfo>();
            if (agencyItemInfo != null)
            {
                agencyItemInfo.SetItemInfo(pIterator.Value.GetGUID(), this);
            }
            agencyItem.SetActive(true);
            itemCloneList.Add(agencyItem);
        }
        if (scrollbar != null)
        {
            // Resets the scroll position so the rebuilt list starts at the scrollbar's zero end.
            scrollbar.value = 0;
        }  
    }

    public void SetSelectCompanyID(int agencyID)
    {
        selectAgencyID = agencyID;
        // The join button appears only when the player's current agency ID finds no data, that is,
        // when the player belongs to no agency.
        if(GameDataDB.StarAgencyDB.GetData(SWDApplication.instance.roleSystem.GetStarAgency()) != null)
        {
            joinAgencyButton.SetActive(false);
        }
        else
        {
            joinAgencyButton.SetActive(true);
        }
    }

    public void JoinAgency()
    {
        // selectAgencyID is set only by an item click, and OnEnable hides the join button until
        // such a click.
        SWDApplication.instance.ShowCheckWindow(CheckWindowType.JoinStarAgency, selectAgencyID);
    }
  
}
