/*
 * Builds a grid of date buttons from one template when the component starts. It makes 31 buttons
 * for days or 12 for months, each numbered 1 to N through DateSetDateOnClick.InitialButton, and
 * keeps them in itemList. The initialDone flag tells callers such as DateOpenListOnClick when the
 * list is filled. SetupDateForm then takes a month number and hides the day buttons past that
 * month's length.
 */
using UnityEngine;
using System.Collections.Generic;

public class DateItemInfo : MonoBehaviour
{
    public bool initialDone { set; get; }

    /// <summary>
    /// Despite its name, this is the number of buttons per row, because it is the divisor for both
    /// row and column; it must be non-zero.
    /// </summary>
    public int MaxRow = 1;

    public enum DateType
    {
        Month,
        Day
    }

    public DateType type;

    public GameObject target;

    private int dateValue;

    public Vector2 Padding;

    /// <summary>
    /// February is listed as 29 days, so the 29th is always offered.
    /// </summary>
    int[] Days = new int[] { 31, 29, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

    private List<GameObject> itemList = new List<GameObject>();

    void Start()
    {
        initialDone = false;

        if (type == DateType.Day)
        {
            int row = 0;
            int colummn = 0;

            for (int i = 0; i < 31; i++)
            {
                // Example with MaxRow 7 and i 10: row 1, column 3, so the clone sits 3 Padding.x
                // right of and 1 Padding.y below the template.
                row = i / MaxRow;
                colummn = i % MaxRow;

                GameObject item = Instantiate(target) as GameObject;

                // Clones share the template's container, so they lay out beside it.
                item.transform.parent = target.transform.parent;
                item.transform.localPosition = new Vector3(target.transform.localPosition.x + Padding.x * colummn, target.transform.localPosition.y - Padding.y * row, target.transform.localPosition.z);
                // Scale is reset to 1 after reparenting so every clone shows at its local size.
                item.transform.localScale = new Vector3(1, 1, 1);

                int dateValue = i + 1;

                DateSetDateOnClick dateOnClick = item.GetComponent<DateSetDateOnClick>();
                dateOnClick.InitialButton(dateValue);

                // Each clone is activated explicitly, so the template itself may stay hidden.
                item.SetActive(true);

                itemList.Add(item);
            }
        }
        else if (type == DateType.Month)
        {
            int row = 0;
            int column = 0;
            for (int i = 0; i < 12; i++)
            {
                row = i / MaxRow;
                column = i % MaxRow;

                GameObject item = Instantiate(target) as GameObject;

                item.transform.parent = target.transform.parent;
                item.transform.localPosition = new Vector3(target.transform.localPosition.x + Padding.x * column, target.transform.localPosition.y - Padding.y * row, target.transform.localPosition.z);
                item.transform.localScale = new Vector3(1, 1, 1);

                int dateValue = i + 1;

                DateSetDateOnClick dateOnClick = item.GetComponent<DateSetDateOnClick>();
                dateOnClick.InitialButton(dateValue);

                item.SetActive(true);

                itemList.Add(item);
            }
        }

        initialDone = true;
    }

    void SetUpDateSelectorButtons()
    {
        switch (type)
        {
            case DateType.Month:
                break;
            case DateType.Day:
                break;
        }
    }

    public int GetDateValue()
    {
        return dateValue;
    }

    /// <summary>
    /// Takes a month from 1 to 12. Example: 2 gives 29, so days 1 to 29 stay shown and buttons 30
    /// and 31 are hidden. The loop expects all 31 day buttons, so it needs the Day type after Start
    /// has run.
    /// </summary>
    public void SetupDateForm(int days)
    {
        int item = Days[days - 1];

        for (int i = 0; i < 31; i++)
        {
            if (i < item)
            {
                itemList[i].SetActive(true);
            }
            else
            {
                itemList[i].SetActive(false);
            }
        }
    }
}
