/*
 * Reads the chosen month and day from their labels and clamps the day label every frame to the
 * month's length.
 */
using UnityEngine;

public class DateSelector : MonoBehaviour
{
    public UILabel monthLabel;
    public UILabel dayLabel;

    private int month = 1;
    private int day = 1;

    int[] Days = new int[] { 31, 29, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Example: month 2 with day 31 rewrites the day label to 29.
        if (GetDay() > Days[GetMonth() - 1])
        {
            dayLabel.text = Days[GetMonth() - 1].ToString();
        }
	}

    public int GetMonth()
    {
        // With no label, the last parsed value is returned, which starts at 1.
        if (monthLabel != null)
        {
            month = int.Parse(monthLabel.text);
        }

        return month;
    }

    public int GetDay()
    {
        if (dayLabel != null)
        {
            day = int.Parse(dayLabel.text);
        }

        return day;
    }
}
