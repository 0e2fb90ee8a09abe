/*
 * Switches between the month list and the day list when clicked, showing one and hiding the other.
 * Before it shows the day list, it trims that list to the month currently shown on the month
 * button's label.
 */
using UnityEngine;

public class DateOpenListOnClick : MonoBehaviour
{
    public GameObject monthButton;
    public GameObject dayButton;

    public GameObject monthItem;
    public GameObject dayItem;

    public enum DateType
    {
        Month,
        Day
    }

    public DateType type = DateType.Day;

    UILabel label;

    DateItemInfo dayItemInfo;

    void Start()
    {
        if (type == DateType.Day)
        {
            // The label is only looked up for the Day type, which is the only branch that reads
            // it.
            label = monthButton.GetComponentInChildren<UILabel>();
        }

        dayItemInfo = dayItem.GetComponent<DateItemInfo>();
    }

    void OnClick()
    {
        switch (type)
        {
            case DateType.Day:

                monthItem.SetActive(false);
                dayItem.SetActive(true);

                // The day list's Start may not have run yet, so trimming waits for initialDone;
                // int.Parse throws if the label is not a number.
                if (dayItemInfo != null && dayItemInfo.initialDone)
                {
                    dayItemInfo.SetupDateForm(int.Parse(label.text));
                }

                break;
            case DateType.Month:

                monthItem.SetActive(true);
                dayItem.SetActive(false);

                break;
        }
    }
}
