/*
 * Lays out announcements vertically by cloning the announcementItem template. Server announcements
 * from tempDataSystem come first, then every entry of the announcement table, each placed below
 * the last according to its measured text height. Start builds the list; later enables rebuild it,
 * destroying the old clones and resetting the offset first. After each build the "UIEanble_Up"
 * animation plays if an Animation component is present.
 */
using System.Collections.Generic;

using UnityEngine;

public class AnnouncementManager : MonoBehaviour
{
    public GameObject announcementItem;

    /// <summary>
    /// Vertical offset for the next entry relative to the template; it only decreases while a list
    /// is built.
    /// </summary>
    private float offset;

    private readonly List<GameObject> announceList = new List<GameObject>();

    private void Start()
    {
        CreateAnnouncementList();
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, so on the first activation the list is still empty and
        // building is left to Start.
        if (announceList.Count > 0)
        {
            CreateAnnouncementList();
        }
    }

    private void CreateAnnouncementList()
    {
        if (announceList.Count > 0)
        {
            for (int i = 0; i < announceList.Count; i++)
            {
                DestroyObject(announceList[i]);
            }

            announceList.Clear();

            offset = 0;
        }

        var _dataDictionary = GameDataDB.AnnouncementDB.GetDataDictionary();

        foreach (S_Announcement data in SWDApplication.instance.tempDataSystem.serverAnnouncement)
        {
            var announcement = Instantiate(announcementItem) as GameObject;

            announcement.transform.parent = announcementItem.transform.parent;

            announcement.transform.localScale = new Vector3(1, 1, 1);

            announcement.transform.localPosition = new Vector3(
                announcementItem.transform.localPosition.x,
                announcementItem.transform.localPosition.y + offset,
                announcementItem.transform.localPosition.z);

            var content = announcement.GetComponent<AnnouncementContent>();

            if (content != null)
            {
                content.SetAnnouncementContent(data.strSubject, data.strContent, data.strWebUrl);

                // The entry's height is the absolute sum of the title's and body's drawn heights,
                // and the next entry starts 26 units further down. A title of 30 and a body of 100
                // lower the offset by 156.
                var height = Mathf.Abs(content.title.drawingDimensions.y + content.content.drawingDimensions.y);

                offset -= height + 26f;

                var col = announcement.GetComponent<BoxCollider>();

                if (col != null)
                {
                    // The collider is 640 wide and as tall as the text, centered half its height
                    // below the pivot so it extends downward over the text.
                    col.size = new Vector3(640f, height, 1f);

                    col.center = new Vector3(0f, -(col.size.y / 2), 0f);
                }
            }

            announcement.SetActive(true);

            announceList.Add(announcement);
        }

        // Table entries are placed below all server entries, in the dictionary's enumeration
        // order.
        foreach (KeyValuePair<string, S_Announcement_Tmp> data in _dataDictionary)
        {
            var announcement = Instantiate(announcementItem) as GameObject;

            announcement.transform.parent = announcementItem.transform.parent;

            announcement.transform.localScale = new Vector3(1, 1, 1);

            announcement.transform.localPosition = new Vector3(
                announcementItem.transform.localPosition.x,
                announcementItem.transform.localPosition.y + offset,
                announcementItem.transform.localPosition.z);

            var content = announcement.GetComponent<AnnouncementContent>();

            if (content != null)
            {
                content.SetAnnouncementContent(data.Value.Name, data.Value.Content, data.Value.WebUrl);

                var height = Mathf.Abs(content.title.drawingDimensions.y + content.content.drawingDimensions.y);

                offset -= height + 26f;

                var col = announcement.GetComponent<BoxCollider>();

                if (col != null)
                {
                    col.size = new Vector3(640f, height, 1f);

                    col.center = new Vector3(0f, -(col.size.y / 2), 0f);
                }
            }

            announcement.SetActive(true);

            announceList.Add(announcement);
        }

        var anim = GetComponent<Animation>();

        if (anim != null)
        {
            anim.Play("UIEanble_Up");
        }
    }
}
