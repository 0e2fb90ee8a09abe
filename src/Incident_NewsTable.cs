/*
 * Fills the date and description labels of the news panel and routes its return button to
 * incidentMager. The date text joins a localized weekday sentence, the month number with a
 * localized suffix sentence, the two-digit day and the four-digit year.
 */
using System;
using UnityEngine;

public class Incident_NewsTable : MonoBehaviour {

    [SerializeField] UILabel uiLabDate;
    [SerializeField] UILabel uiLabDescription;

	public void NewsSwitch(bool sw)
    {
        gameObject.SetActive(sw);
    }

    public void SetData(int year, int month, int day, DayOfWeek dayOfWeek)
    {
        string dayOfWeekStr = string.Empty;
        // All seven DayOfWeek values are mapped, so the weekday text is always a looked-up
        // sentence.
        switch(dayOfWeek)
        {
            case DayOfWeek.Monday:
                dayOfWeekStr = SentenceManager.GetSystemSentence(36359); break;
            case DayOfWeek.Tuesday:
                dayOfWeekStr = SentenceManager.GetSystemSentence(36360); break;
            case DayOfWeek.Wednesday:
                dayOfWeekStr = SentenceManager.GetSystemSentence(36361); break;
            case DayOfWeek.Thursday:
                dayOfWeekStr = SentenceManager.GetSystemSentence(36362); break;
            case DayOfWeek.Friday:
                dayOfWeekStr = SentenceManager.GetSystemSentence(36363); break;
            case DayOfWeek.Saturday:
                dayOfWeekStr = SentenceManager.GetSystemSentence(36364); break;
            case DayOfWeek.Sunday:
                dayOfWeekStr = SentenceManager.GetSystemSentence(36365); break;
        }
        // The month is not zero-padded, while the day is padded to two digits and the year to
        // four. For example, day 7 becomes 07.
        string monthStr = month + SentenceManager.GetSystemSentence(36366);
        string dayStr = day.ToString("00");
        string yearStr = year.ToString("0000");
        if (uiLabDate != null)
        {
            // The string.Empty adds nothing, so the month suffix is followed directly by the day.
            uiLabDate.text = dayOfWeekStr + ", " + monthStr + string.Empty + dayStr + ", " + yearStr;
        }
    }

    public void SetDescription(string description)
    {
        if (uiLabDescription != null)
        {
            uiLabDescription.text = description;
        }
    }

    public void OnClickReturn()
    {
        SWDApplication.instance.incidentSystem.incidentMager.OnClickNewsReturn();
    }
}
