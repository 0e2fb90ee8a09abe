/*
 * Keeps a list of registered return buttons and a calendar reference, and splits integer dates
 * into year, month and day.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScheduleSystem
{
	public List<GameObject> returnButtonList = new List<GameObject>() ;
	
	private UI_SetGameCalendar m_calendar ;

	private bool isActiveReturn ;
	
	public ScheduleSystem()
	{
		
	}
	
	public void Update()
	{
		
	}


	public void AddReturnButton(GameObject button)
	{
		returnButtonList.Add(button);
	}
	
	public void ActiveReturnButton()
	{
		isActiveReturn = true ;
		// Fires ActiveOnClick on each registered button that is active in the hierarchy and has a
		// UI_ReturnButtonEvent; isActiveReturn is true only while this loop runs.
		for(int i = 0; i < returnButtonList.Count; i++)
		{
			if(returnButtonList[i].activeInHierarchy == true)
			{
				UI_ReturnButtonEvent tmpButton = returnButtonList[i].GetComponent<UI_ReturnButtonEvent>();
				if(tmpButton != null)
				{
					tmpButton.ActiveOnClick() ;
				}
			}
		}
		isActiveReturn = false ;
	}	

	public void InitialCalendar(UI_SetGameCalendar calendar)
	{
		m_calendar = calendar ;
	}
	
	public void SetCalendarDate()
	{
		
	}	

	/// <summary>
	/// Pure digit arithmetic: the value 123456 gives year 12, month 34 and day 56.
	/// </summary>
	public static int GetDateYear(int dateValue)
	{
		return dateValue / 10000;
	}

	public static int GetDateMonth(int dateValue)
	{
		return dateValue % 10000 / 100;
	}

	public static int GetDateDay(int dateValue)
	{
		return dateValue % 10000 % 100;
	}		
}	
