/*
 * Builds a vertical list of course entries, one for each group of notice target types in which the
 * player has finished at least one notice. Start fills the fixed group table and does the first
 * build. Later enables rebuild from scratch after destroying the previous clones.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_SetRoleCourse : MonoBehaviour
{
	
	public GameObject courseGrid;
	public GameObject courseItem;
	public float yOffset = 0.0f;
	/// <summary>
	/// Stays true until Start's build. Unity calls OnEnable before Start, so this keeps the first
	/// enable from building while typeGroupList is still empty.
	/// </summary>
	private bool firstOpen = true;
	
	/// <summary>
	/// Seven groups filled in Start: types 0-1, 2-3, 4-5, 6-8, 9-10, 11-12 and 13. A group's index
	/// plus one is its icon number.
	/// </summary>
	List<List<ENUM_NoticeTargetType>> typeGroupList = new List<List<ENUM_NoticeTargetType>>();
	List<GameObject> itemObjectList = new List<GameObject>();

	// Use this for initialization
	void Start ()
	{
		List<ENUM_NoticeTargetType> typeList1 = new List<ENUM_NoticeTargetType>();
		typeList1.Add(ENUM_NoticeTargetType.ENUM_NoticeTargetType_0);
		typeList1.Add(ENUM_NoticeTargetType.ENUM_NoticeTargetType_1);
		List<ENUM_NoticeTargetType> typeList2 = new List<ENUM_NoticeTargetType>();
		typeList2.Add(ENUM_NoticeTargetType.ENUM_NoticeTargetType_2);
		typeList2.Add(ENUM_NoticeTargetType.ENUM_NoticeTargetType_3);
		List<ENUM_NoticeTargetType> typeList3 = new List<ENUM_NoticeTargetType>();
		typeList3.Add(ENUM_NoticeTargetType.ENUM_NoticeTargetType_4);
		typeList3.Add(ENUM_NoticeTargetType.ENUM_NoticeTargetType_5);
		List<ENUM_NoticeTargetType> typeList4 = new List<ENUM_NoticeTargetType>();
		typeList4.Add(ENUM_NoticeTargetType.ENUM_NoticeTargetType_6);
		typeList4.Add(ENUM_NoticeTargetType.ENUM_NoticeTargetType_7);
		typeList4.Add(ENUM_NoticeTargetType.ENUM_NoticeTargetType_8);
		List<ENUM_NoticeTargetType> typeList5 = new List<ENUM_NoticeTargetType>();
		typeList5.Add(ENUM_NoticeTargetType.ENUM_NoticeTargetType_9);
		typeList5.Add(ENUM_NoticeTargetType.ENUM_NoticeTargetType_10);
		List<ENUM_NoticeTargetType> typeList6 = new List<ENUM_NoticeTargetType>();
		typeList6.Add(ENUM_NoticeTargetType.ENUM_NoticeTargetType_11);
		typeList6.Add(ENUM_NoticeTargetType.ENUM_NoticeTargetType_12);
		List<ENUM_NoticeTargetType> typeList7 = new List<ENUM_NoticeTargetType>();
		typeList7.Add(ENUM_NoticeTargetType.ENUM_NoticeTargetType_13);
		typeGroupList.Add(typeList1);
		typeGroupList.Add(typeList2);
		typeGroupList.Add(typeList3);
		typeGroupList.Add(typeList4);
		typeGroupList.Add(typeList5);
		typeGroupList.Add(typeList6);
		typeGroupList.Add(typeList7);
		CreateCourseList();
		firstOpen = false;
	}
	
	/// <summary>
	/// Start does the first build. Later enables rebuild only once firstOpen has been cleared,
	/// which happens once Start has done the first build.
	/// </summary>
	void OnEnable()
	{
		if(!firstOpen)
		{
			CreateCourseList();
		}
	}

	void CreateCourseList ()
	{
		for(int j=0; j<itemObjectList.Count; j++)
		{
			NGUITools.Destroy(itemObjectList[j]);
		}
		itemObjectList.Clear();
		SortedDictionary<string,S_Notice_Tmp> allNoticeDicData = GameDataDB.NoticeDB.GetDataDictionary();
		float offset = 0.0f;
		for(int i=0; i<typeGroupList.Count; i++)
		{
			int finishedCountTotal = 0;
			List<int> finishedIDList = new List<int>();
			List<ENUM_NoticeTargetType> groupTypeList = typeGroupList[i];
			Dictionary<ENUM_NoticeTargetType, int> finishCountDic = new Dictionary<ENUM_NoticeTargetType, int>();
			for(int j=0; j<groupTypeList.Count; j++)
			{
				// Gathers every notice whose NoteObject is one of the group's types, finished or
				// not, and records the player's finish count per type. Repeating a type within a
				// group would make finishCountDic.Add throw.
				foreach(KeyValuePair<string, S_Notice_Tmp> kvp in allNoticeDicData)
				{
					if(kvp.Value.NoteObject == groupTypeList[j])
					{
						finishedIDList.Add(kvp.Value.GetGUID());
					}
				}
				finishCountDic.Add(groupTypeList[j], SWDApplication.instance.roleSystem.m_PlayerRoleData.GetNoticeFinishCount(groupTypeList[j]));
				finishedCountTotal += SWDApplication.instance.roleSystem.m_PlayerRoleData.GetNoticeFinishCount(groupTypeList[j]);
			}
			List<int> openEventList = new List<int>();
			// Keeps the notices from that set whose OpenEventFlag is above zero, re-reading each
			// from NoticeDB by GUID.
			for(int j=0; j<finishedIDList.Count; j++)
			{
				S_Notice_Tmp tmp = GameDataDB.NoticeDB.GetData(finishedIDList[j]);
				if(tmp != null && tmp.OpenEventFlag > 0)
				{
					openEventList.Add(finishedIDList[j]);
				}
			}
			Debug.LogWarning("finishedCount : " + finishedCountTotal);
			// Groups with no finished notices get no entry and add no height, so later groups move
			// up.
			if(finishedCountTotal > 0)
			{
				GameObject itemClone = Instantiate(courseItem) as GameObject;
				if(itemClone!=null)
				{
					itemClone.transform.parent = courseItem.transform.parent;
					itemClone.transform.localScale = new Vector3(1, 1, 1);
					itemClone.name = "Course_" + i.ToString();
					// Each entry sits offset below the template, and offset grows by the height
					// SetCourseType returns. Returns of 80 and 120 put the third shown entry 200
					// below.
					itemClone.transform.localPosition = new Vector3(courseItem.transform.localPosition.x, courseItem.transform.localPosition.y - offset, courseItem.transform.localPosition.z);
					itemClone.SetActive(true);
					CourseItemInfo courseInfo = itemClone.GetComponent<CourseItemInfo>();
					if(courseInfo != null)
					{
						courseInfo.SetCourseGroupIcon(i + 1);
						offset += courseInfo.SetCourseType(finishCountDic, openEventList);
					}
					itemObjectList.Add(itemClone);
				}
				firstOpen = false;
			}
		}
	}
}
