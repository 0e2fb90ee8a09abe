/*
 * Builds the daily quest list each time the panel is enabled, after passing itself to the quest
 * system's InitialMainDailyList. CreateDailyQuestList clones listItem once per daily template,
 * sorts the clones into three groups by reward state and lays them out from the template's
 * position, so listItem serves as the pattern and the anchor.
 */
using UnityEngine;
using System.Collections.Generic;

public class Quest_SetDailyList : MonoBehaviour
{
	public GameObject listPanel;
	public GameObject listItem;
	public Vector2 itemOffset;
	public UIProgressBar listProgressBar;
	
	/// <summary>
	/// Clones from the last build; they are destroyed before the next one.
	/// </summary>
	private List<GameObject> itemObjectList = new List<GameObject>();
	
	void Start()
	{
	}
	
	void OnEnable()
	{
		SWDApplication.instance.questSystem.InitialMainDailyList(this);
	}
	
	/// <summary>
	/// Rebuilds the list from GameDataDB.QuestDailyDB. Clones are ordered by reward state: finished
	/// but unclaimed first, then unfinished, then claimed last; within a group the dictionary's
	/// sorted key order holds.
	/// </summary>
	public void CreateDailyQuestList()
	{
		// destroy old
		for(int i = 0; i < itemObjectList.Count; i++)
		{
			GameObject.DestroyObject(itemObjectList[i]);
		}
		itemObjectList.Clear();
		
		// check is finish?
		SortedDictionary<string, S_QuestDaily_Tmp> dailyDict = GameDataDB.QuestDailyDB.GetDataDictionary();
		List<GameObject> finishGameObjList = new List<GameObject>();
		List<GameObject> gotGameObjList = new List<GameObject>();
		List<GameObject> notFinishGameObjList = new List<GameObject>();
		foreach(var daily in dailyDict)
		{
			// skip this daily quest type while its function switch is off
			if(GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_23) == 0 && daily.Value.Type == ENUM_QuestDailyType.ENUM_QuestDailyType_8)
				continue;
			
			GameObject newDaily = Instantiate(listItem) as GameObject;
			if(newDaily != null)
			{
				Quest_DailyContent dailyContent = newDaily.GetComponent<Quest_DailyContent>();
				if(dailyContent != null)
				{
					dailyContent.SetDailyQuestInfo(daily.Value.GUID);
				}
				// Claimed is checked before finished, so a claimed quest is never listed as
				// finished.
				if(dailyContent.CheckGotReward())
				{
					gotGameObjList.Add(newDaily);
				}
				else if(dailyContent.CheckFinishReward())
				{
					finishGameObjList.Add(newDaily);
				}
				else
				{
					notFinishGameObjList.Add(newDaily);
				}
			}
		}
		// sort, not finish ones are show after finish, show all ones after reward get
		for(int i = 0; i < finishGameObjList.Count; i++)
		{
			itemObjectList.Add(finishGameObjList[i]);
		}
		for(int j = 0; j < notFinishGameObjList.Count; j++)
		{
			itemObjectList.Add(notFinishGameObjList[j]);
		}
		for(int k = 0; k < gotGameObjList.Count; k++)
		{
			itemObjectList.Add(gotGameObjList[k]);
		}
		
		// name and parent (location)
		for(int i = 0; i < itemObjectList.Count; i++)
		{
			itemObjectList[i].name = "Daily_" + i;
			itemObjectList[i].transform.parent = listItem.transform.parent;
			itemObjectList[i].transform.localScale = Vector3.one;
			// Each clone is shifted from the template by itemOffset.y times its index; with
			// itemOffset.y of -80 the clone at index 2 sits at template y minus 160.
			itemObjectList[i].transform.localPosition = new Vector3(listItem.transform.localPosition.x, listItem.transform.localPosition.y + itemOffset.y * i, listItem.transform.localPosition.z);
			itemObjectList[i].SetActive(true);
		}
		
		// The progress bar is reset to 0 after each rebuild.
		listProgressBar.value = 0.0f;
	}
}
