/*
 * Fills one course card. It sets a group icon, adds one row per nonzero notice-target count cloned
 * from the courseType template, and adds rows for unlocked special notices cloned from
 * courseSpecial below them. Rows stack downward by itemYOffset from their templates, and
 * SetCourseType returns a card height based on the number of rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CourseItemInfo : MonoBehaviour
{
    public UISprite courseGroupIcon;
    public GameObject courseType;
    public GameObject courseSpecialTitle;
    public GameObject courseSpecial;
    public float itemYOffset;

    void Start()
    {

    }

    public void SetCourseGroupIcon(int groupType)
    {
        // Always prefixes "0", e.g. 3 gives "Course_Title_03" and 12 gives "Course_Title_012".
        string spriteName = "Course_Title_0" + groupType.ToString();
        courseGroupIcon.spriteName = spriteName;
    }

    public float SetCourseType(Dictionary<ENUM_NoticeTargetType, int> typeDic, List<int> specialList)
    {
        int count = 0;
        int itemAmount = 0;
        // Row order follows the dictionary's enumeration order. count is the number of rows made
        // so far and sets how far each row drops.
        foreach (KeyValuePair<ENUM_NoticeTargetType, int> data in typeDic)
        {
            if (data.Value == 0)
                continue;

            GameObject item = UnityEngine.Object.Instantiate(courseType) as GameObject;
            item.transform.parent = courseType.transform.parent;
            item.transform.localScale = new Vector3(1f, 1f, 1f);
            item.transform.localPosition = new Vector3(courseType.transform.localPosition.x, courseType.transform.localPosition.y - count * itemYOffset, courseType.transform.localPosition.z);
            item.SetActive(true);

            UILabel label = item.GetComponent<UILabel>();
            label.text = GameDataDB.NoticeTargetDB.GetData((int)data.Key).TargetName;

            Transform[] transforms = item.GetComponentsInChildren<Transform>();
            foreach (Transform tr in transforms)
            {
                // Only children whose name contains "Count" and that carry a UILabel get the count
                // text.
                if (!tr.name.Contains("Count"))
                    continue;

                UILabel count_label = tr.GetComponent<UILabel>();
                if (count_label != null)
                {
                    string iCount = data.Value.ToString();
                    // Pads the count to two digits, e.g. 7 shows as "07" and 12 as "12", between
                    // system sentences 36311 and 36312.
                    if (data.Value < 10)
                    {
                        iCount = "0" + iCount;
                    }

                    count_label.text = SentenceManager.GetSystemSentence(36311) + iCount + SentenceManager.GetSystemSentence(36312);
                }
            }

            count++;
        }

        // With no nonzero counts, special notices are not checked and a fixed 180 is returned.
        if (count > 0)
        {
            int specialCount = SetSpecialCourse(specialList, count);

            itemAmount = count + specialCount;
            int fixYPos = 20;
            if (specialCount > 0)
            {
                fixYPos = 40;
            }
            // The height is 60, plus 60 per row, plus 20, or 40 when special rows exist. For
            // example, 2 type rows and 1 special row give 60 + 180 + 40 = 280.
            return 60f + itemAmount * 60f + fixYPos;
        }
        else
            return 180f;
    }

    /// <summary>
    /// Shows only notices whose OpenEventFlag is set, placing the title and rows below the
    /// titleOffset type rows, and returns how many rows it made.
    /// </summary>
    private int SetSpecialCourse(List<int> specialList, int titleOffset)
    {
        List<S_Notice_Tmp> showList = new List<S_Notice_Tmp>();

        for (int i = 0; i < specialList.Count; i++)
        {
            S_Notice_Tmp data = GameDataDB.NoticeDB.GetData(specialList[i]);
            if (SWDApplication.instance.roleSystem.GetRole_EventFlag(data.OpenEventFlag))
            {
                showList.Add(data);
            }
        }

        if (showList.Count > 0)
        {
            // Moves the title from its current local position, not from a saved origin, so each
            // call shifts it again.
            courseSpecialTitle.transform.localPosition = new Vector3(courseSpecialTitle.transform.localPosition.x, courseSpecialTitle.transform.localPosition.y - titleOffset * itemYOffset, courseSpecialTitle.transform.localPosition.z);
            courseSpecialTitle.SetActive(true);

            int count = 0;

            for (int i = 0; i < showList.Count; i++)
            {
                GameObject item = UnityEngine.Object.Instantiate(courseSpecial) as GameObject;
                item.transform.parent = courseSpecial.transform.parent;
                item.transform.localScale = new Vector3(1f, 1f, 1f);
                // Special row i starts at the same titleOffset as the title and drops i more
                // steps, measured from the courseSpecial template.
                item.transform.localPosition = new Vector3(courseSpecial.transform.localPosition.x, courseSpecial.transform.localPosition.y - (titleOffset + i) * itemYOffset, courseSpecial.transform.localPosition.z);
                if (item != null)
                {
                    UILabel label = item.GetComponent<UILabel>();
                    if (label != null)
                    {
                        label.text = showList[i].Name;
                    }

                    item.SetActive(true);
                    count++;
                }
            }
            return count;
        }

        return 0;
    }
}
