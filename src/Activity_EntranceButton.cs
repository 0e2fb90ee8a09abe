/*
 * Runs the activity entrance button. Opening it gathers announcement entries from the activity
 * system type by type and asks each activity, one after another, to load its information. It then
 * builds one Activity_InformationBox per entry in a chained layout and fades the panel in. Loading
 * is a callback chain: SetAnnoData picks the next type with entries, StartLoadDataToServer posts
 * one entry and LoadDataFinish advances, so the list is only built once every PostGetInformation
 * has invoked its callback. Notify flags live in m_NotifyDatas: EnableBoxNotify writes them and
 * the boxes read them through GetNotifyData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Activity_EntranceButton : MonoBehaviour
{
	/// <summary>
	/// One stored notify flag. Type and GUID are kept again so that GetNotifyData can compare them
	/// with the request.
	/// </summary>
	public class NotifyData
	{
		public bool iEnable;

		public ENUM_ActivityType ie_Type;

		public int iGUID;
	}

	[SerializeField]
	private GameObject[] disableGOs;

	[SerializeField]
	private GameObject maskGO;

	[SerializeField]
	private Transform uiManagerParent;

	[SerializeField]
	private GameObject informationGO;

	[SerializeField]
	private Activity_InformationBox m_BoxPrefab;

	private List<Activity_InformationBox> m_AllBoxs;

	private bool m_IsOpenPerant;

	private ENUM_ActivityType m_ActivityType;

	[SerializeField]
	private GameObject m_NotifyObj;

	private int m_ServerIndex;

	private int m_AnooIndex;

	/// <summary>
	/// Entries of the type currently being loaded. m_AnooIndex indexes into it, and m_ServerIndex
	/// is that type's enum index.
	/// </summary>
	private List<ActivityAnno> m_TempAnnos;

	public Dictionary<string, NotifyData> m_NotifyDatas;

	private bool m_IsClose;

	private List<ActivityAnno> m_AllAnnos;

	/// <summary>
	/// Bulletin types that NewSortAnno matches by GUID as well as type; defaults to type 3.
	/// </summary>
	[SerializeField]
	private int[] m_IsPluralTypes = new int[1] { 3 };

	public GameObject[] DisableGOs
	{
		get
		{
			return disableGOs;
		}
	}

	public GameObject penterGO
	{
		get
		{
			if (uiManagerParent != null)
			{
				return uiManagerParent.gameObject;
			}
			return null;
		}
	}

	public bool haveAnyActivity { get; set; }

	private void Awake()
	{
		m_NotifyDatas = new Dictionary<string, NotifyData>();
		EnableNotify(SWDApplication.instance.activitySystem.IsOpenEntranceNotify());
		// Below role level 2 the first child UISprite is hidden, and the button never registers
		// itself with the activity system.
		if (SWDApplication.instance.roleSystem.GetRole_Level() < 2)
		{
			GetComponentInChildren<UISprite>().gameObject.SetActive(false);
			return;
		}
		SWDApplication.instance.activitySystem.SetEntranceButton(this);
		// m_IsClose takes the sw value in InformationSwitch, so it is true while the list is open.
		// ArrayAnno hides disableGOs when it is true.
		m_IsClose = true;
		int typeCount = (int)ENUM_ActivityType.ENUM_ActivityType_Max;
		for (int i = 0; i < typeCount; i++)
		{
			List<ActivityAnno> annoData = SWDApplication.instance.activitySystem.GetAnnoData((ENUM_ActivityType)i);
			if (annoData != null && annoData.Count != 0)
			{
				haveAnyActivity = true;
				break;
			}
		}
	}

	public void OnClickActiveButton()
	{
		if (maskGO != null)
		{
			maskGO.SetActive(true);
		}
		if (penterGO != null)
		{
			penterGO.SetActive(true);
		}
		InformationSwitch(true);
	}

	public void OnClickReturn()
	{
		InformationSwitch(false);
	}

	/// <summary>
	/// sw true rebuilds the list. sw false fades informationGO out and passes isReturn on to
	/// OnInformationFadeOut: true from the return button, false from OnGetInformation.
	/// </summary>
	private void InformationSwitch(bool sw, bool isReturn = true)
	{
		m_IsClose = sw;
		if (sw)
		{
			if (sw)
			{
				CreateInformationBox();
			}
		}
		else
		{
			UIFade.FadeInFadeOut(null, new GameObject[1] { informationGO }, OnInformationFadeOut, isReturn, true);
		}
	}

	private void OnInformationFadeOut(object isReturn)
	{
		if (maskGO != null)
		{
			maskGO.SetActive(false);
		}
		// false means an activity was chosen, so the scene for the m_ActivityType stored in
		// OnClickActivity is created. true hides the panel, shows disableGOs again and raises
		// onMessageFinished.
		bool plainReturn = (bool)isReturn;
		if (!plainReturn)
		{
			SWDApplication.instance.activitySystem.CreateActivityScene(m_ActivityType);
		}
		else if (plainReturn)
		{
			if (uiManagerParent != null)
			{
				uiManagerParent.gameObject.SetActive(false);
			}
			DisableGOSwitch(true);
			if (SWDApplication.instance.activitySystem.onMessageFinished != null)
			{
				SWDApplication.instance.activitySystem.onMessageFinished(null);
			}
		}
	}

	private void DisableGOSwitch(bool sw)
	{
		if (disableGOs != null)
		{
			// Every entry in disableGOs is toggled here.
			for (int i = 0; i < disableGOs.Length; i++)
			{
				if (disableGOs[i] != null)
				{
					disableGOs[i].SetActive(sw);
				}
			}
		}
	}

	private void CreateInformationBox()
	{
		// ClearBoxs also empties m_NotifyDatas, so this round's PostGetInformation calls rebuild
		// the flags from nothing.
		ClearBoxs();
		EnableNotify(false);
		m_AllBoxs = new List<Activity_InformationBox>();
		if (m_BoxPrefab == null)
		{
			SWDApplication.UniErrorDebug("ERROR:未設置公告內容預製物。");
			return;
		}
		if (m_AllAnnos != null)
		{
			m_AllAnnos.Clear();
		}
		m_AllAnnos = new List<ActivityAnno>();
		m_ServerIndex = 0;
		m_AnooIndex = 0;
		SetAnnoData();
	}

	/// <summary>
	/// Resets the entry index and looks up the type at m_ServerIndex. Empty types are skipped by
	/// recursing with the next index, and once the index passes the &gt;21 or &gt;20 bound the
	/// gathered list goes to ArrayAnno. A type with entries sets haveAnyActivity and starts
	/// posting.
	/// </summary>
	public void SetAnnoData()
	{
		m_AnooIndex = 0;
		if (m_ServerIndex > 21)
		{
			ArrayAnno(m_AllAnnos);
			return;
		}
		m_TempAnnos = SWDApplication.instance.activitySystem.GetAnnoData((ENUM_ActivityType)m_ServerIndex);
		if (m_TempAnnos == null || m_TempAnnos.Count == 0)
		{
			m_ServerIndex++;
			if (m_ServerIndex > 20)
			{
				ArrayAnno(m_AllAnnos);
			}
			else
			{
				SetAnnoData();
			}
		}
		else
		{
			haveAnyActivity = true;
			StartLoadDataToServer();
		}
	}

	private void StartLoadDataToServer()
	{
		if (m_TempAnnos != null)
		{
			// The type comes from the first entry and the GUID from the current one.
			// LoadDataFinish is the callback that moves on.
			SWDApplication.instance.activitySystem.PostGetInformation(m_TempAnnos[0].activityType, m_TempAnnos[m_AnooIndex].guid, LoadDataFinish);
		}
	}

	public void LoadDataFinish()
	{
		// With two entries: after the first callback the index is 1, not past Count-1 = 1, so the
		// second entry is posted. After its callback the index is 2, so the entries are appended
		// and the next type is looked up.
		m_AnooIndex++;
		if (m_TempAnnos == null || m_AnooIndex > m_TempAnnos.Count - 1)
		{
			m_ServerIndex++;
			m_AllAnnos.AddRange(m_TempAnnos);
			SetAnnoData();
		}
		else
		{
			StartLoadDataToServer();
		}
	}

	private void ArrayAnno(List<ActivityAnno> allAnnos)
	{
		if (allAnnos == null)
		{
			SWDApplication.UniWarningDebug("Warning:目前沒有任何活動");
			return;
		}
		// When function switch 41 is 0, the list is sorted here. Any other value hands the
		// ordering to NewSortAnno.
		if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_41) == 0)
		{
			// Different beginData sorts the latest first, so 9 comes before 5. Equal beginData
			// falls back to ascending guid.
			allAnnos.Sort(delegate(ActivityAnno x, ActivityAnno y)
			{
				int beginCompare = x.beginData.CompareTo(y.beginData);
				return (beginCompare != 0) ? y.beginData.CompareTo(x.beginData) : x.guid.CompareTo(y.guid);
			});
			List<ActivityAnno> list = new List<ActivityAnno>();
			list = allAnnos.FindAll((ActivityAnno _Anno) => _Anno.activityType == ENUM_ActivityType.ENUM_ActivityType_3);
			if (list != null && list.Count != 0)
			{
				for (int i = 0; i < list.Count; i++)
				{
					allAnnos.Remove(list[i]);
				}
				list.Sort(delegate(ActivityAnno x, ActivityAnno y)
				{
					int beginCompare = x.beginData.CompareTo(y.beginData);
					return (beginCompare != 0) ? y.beginData.CompareTo(x.beginData) : x.guid.CompareTo(y.guid);
				});
				// Type-3 entries, sorted the same way, are moved to the front. Inserting at index
				// 0 from the back keeps their order, so [A, B] ends up as A, B ahead of the rest.
				for (int i = list.Count - 1; i >= 0; i--)
				{
					allAnnos.Insert(0, list[i]);
				}
			}
		}
		else
		{
			allAnnos = NewSortAnno(allAnnos);
		}
		for (int j = 0; j < allAnnos.Count; j++)
		{
			// Each clone sits under the prefab's parent at the prefab's local position. From the
			// second clone on, SetAnchorTarget ties it to the previous box so the boxes stack.
			GameObject gameObject = UnityEngine.Object.Instantiate(m_BoxPrefab.gameObject) as GameObject;
			gameObject.transform.parent = m_BoxPrefab.transform.parent;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = m_BoxPrefab.transform.localPosition;
			Activity_InformationBox component = gameObject.GetComponent<Activity_InformationBox>();
			component.SetActivityType(j, allAnnos[j].guid, allAnnos[j].activityType, allAnnos[j].acURL);
			component.SetBanner(allAnnos[j].uiAt, allAnnos[j].sprName);
			gameObject.SetActive(true);
			component.SetText(allAnnos[j].note);
			component.SetContent(allAnnos[j].note_2);
			component.onClick = OnClickActivity;
			if (m_AllBoxs == null)
			{
				break;
			}
			if (j > 0)
			{
				component.SetAnchorTarget(m_AllBoxs[m_AllBoxs.Count - 1].gameObject);
			}
			m_AllBoxs.Add(component);
		}
		// The last box's divider line is hidden, then the entrance dot is recomputed from the
		// boxes.
		if (m_AllBoxs != null && m_AllBoxs.Count > 0)
		{
			Activity_InformationBox activity_InformationBox = m_AllBoxs[m_AllBoxs.Count - 1];
			if (activity_InformationBox.lineGO != null)
			{
				activity_InformationBox.lineGO.SetActive(false);
			}
			IsEntranceBtnNotify();
		}
		UIFade.FadeInFadeOut(new GameObject[3] { maskGO, uiManagerParent.gameObject, informationGO }, null, null, null, true);
		// m_IsClose is true after opening, so disableGOs are hidden while the list is shown.
		DisableGOSwitch(!m_IsClose);
	}

	/// <summary>
	/// Orders entries by ascending bulletin GUID taken from ActBulletinDB. For each bulletin it
	/// keeps the first matching entry and gives it the bulletin's ActURL; entries that match no
	/// bulletin are left out. Plural types match on ActBulletin_GUID, skipping rows where it is not
	/// positive. Type 17 inside that branch matches on the bulletin's own GUID, and all other types
	/// match on type alone.
	/// </summary>
	private List<ActivityAnno> NewSortAnno(List<ActivityAnno> allAnnos)
	{
		List<ActivityAnno> sortedAnnos = new List<ActivityAnno>();
		List<ActivityAnno> matches = new List<ActivityAnno>();
		SortedDictionary<string, S_ActBulletin_Tmp> dataDictionary = GameDataDB.ActBulletinDB.GetDataDictionary();
		List<int> bulletinGUIDs = new List<int>();
		foreach (KeyValuePair<string, S_ActBulletin_Tmp> pair in dataDictionary)
		{
			bulletinGUIDs.Add(pair.Value.GUID);
		}
		bulletinGUIDs.Sort(delegate(int x, int y)
		{
			return x.CompareTo(y);
		});
		for (int i = 0; i < bulletinGUIDs.Count; i++)
		{
			S_ActBulletin_Tmp item = GameDataDB.ActBulletinDB.GetData(bulletinGUIDs[i]);
			if (item == null)
			{
				continue;
			}
			matches.Clear();
			if (IsPluralType(item.ActBulletin_Type))
			{
				if (item.ActBulletin_Type.Equals(17))
				{
					matches.Clear();
					matches = allAnnos.FindAll((ActivityAnno _Data) => item.ActBulletin_Type.Equals((int)_Data.activityType) && _Data.guid.Equals(item.GUID));
				}
				else
				{
					if (item.ActBulletin_GUID <= 0)
					{
						continue;
					}
					matches = allAnnos.FindAll((ActivityAnno _Data) => _Data.guid == item.ActBulletin_GUID && (int)_Data.activityType == item.ActBulletin_Type);
				}
			}
			else
			{
				matches = allAnnos.FindAll((ActivityAnno _Data) => (int)_Data.activityType == item.ActBulletin_Type);
			}
			if (matches != null && matches.Count != 0)
			{
				matches[0].acURL = item.ActURL;
				sortedAnnos.Add(matches[0]);
			}
		}
		return sortedAnnos;
	}

	public bool IsPluralType(int iType)
	{
		if (m_IsPluralTypes == null || m_IsPluralTypes.Length == 0)
		{
			return false;
		}
		for (int i = 0; i < m_IsPluralTypes.Length; i++)
		{
			if (iType.Equals(m_IsPluralTypes[i]))
			{
				return true;
			}
		}
		return false;
	}

	private void ClearBoxs()
	{
		m_NotifyDatas.Clear();
		if (m_AllBoxs != null)
		{
			for (int i = 0; i < m_AllBoxs.Count; i++)
			{
				if (m_AllBoxs[i] != null)
				{
					UnityEngine.Object.Destroy(m_AllBoxs[i].gameObject);
				}
			}
			m_AllBoxs = null;
		}
	}

	public void OnGetInformation()
	{
		InformationSwitch(false, false);
	}

	/// <summary>
	/// m_ActivityType is what OnInformationFadeOut opens once the list closes through
	/// OnGetInformation.
	/// </summary>
	private void OnClickActivity(Activity_InformationBox box)
	{
		if (!(box == null))
		{
			m_ActivityType = box.activityType;
			SWDApplication.instance.activitySystem.BeforeOpenUI(m_ActivityType, box.guid);
		}
	}

	private void Update()
	{
		// Every frame, a hidden entrance dot is turned back on while
		// rewardSystem.DisplayButtonByProvideAP returns true.
		if (!m_NotifyObj.activeSelf && SWDApplication.instance.rewardSystem.DisplayButtonByProvideAP())
		{
			EnableNotify(true);
		}
	}

	/// <summary>
	/// Both the entrance dot and the activity system's flag are turned on if any box shows its dot.
	/// </summary>
	public void IsEntranceBtnNotify()
	{
		if (m_AllBoxs != null)
		{
			bool anyNotify = false;
			for (int i = 0; i < m_AllBoxs.Count; i++)
			{
				if (m_AllBoxs[i].IsNotify())
				{
					anyNotify = true;
					break;
				}
			}
			SWDApplication.instance.activitySystem.EntranceNotifyEnable(anyNotify);
			EnableNotify(anyNotify);
		}
	}

	public void EnableNotify(bool iEnable)
	{
		if (m_NotifyObj != null)
		{
			m_NotifyObj.SetActive(iEnable);
		}
	}

	public void EnableBoxNotify(bool iEnable, ENUM_ActivityType ie_Type, int iGUID)
	{
		// The key is the enum name followed by the GUID: type ENUM_ActivityType_10 with GUID 5
		// gives "ENUM_ActivityType_105". An existing key is updated in place, then all boxes are
		// refreshed.
		string key = ie_Type.ToString() + iGUID;
		if (m_NotifyDatas == null)
		{
			m_NotifyDatas = new Dictionary<string, NotifyData>();
		}
		if (m_NotifyDatas.ContainsKey(key))
		{
			m_NotifyDatas[key].ie_Type = ie_Type;
			m_NotifyDatas[key].iEnable = iEnable;
			m_NotifyDatas[key].iGUID = iGUID;
		}
		else
		{
			NotifyData notifyData = new NotifyData();
			notifyData.ie_Type = ie_Type;
			notifyData.iEnable = iEnable;
			notifyData.iGUID = iGUID;
			m_NotifyDatas.Add(key, notifyData);
		}
		BoxNotify();
	}

	private void BoxNotify()
	{
		if (m_AllBoxs != null)
		{
			for (int i = 0; i < m_AllBoxs.Count; i++)
			{
				m_AllBoxs[i].EnableBoxNotify();
			}
			IsEntranceBtnNotify();
		}
	}

	/// <summary>
	/// Returns true whenever the key exists, but copies the flag only if the stored type and GUID
	/// equal the request. A missing key sets the flag to false and returns false.
	/// </summary>
	public bool GetNotifyData(ref bool iIsEnable, ENUM_ActivityType ie_Type, int iGUID)
	{
		if (m_NotifyDatas == null)
		{
			return false;
		}
		string key = ie_Type.ToString() + iGUID;
		if (m_NotifyDatas.ContainsKey(key))
		{
			if (ie_Type == m_NotifyDatas[key].ie_Type && m_NotifyDatas[key].iGUID.Equals(iGUID))
			{
				iIsEnable = m_NotifyDatas[key].iEnable;
			}
			return true;
		}
		iIsEnable = false;
		return false;
	}

	public void IsOpenPerant(bool iIsOpen)
	{
		m_IsOpenPerant = iIsOpen;
	}

	/// <summary>
	/// A prior IsOpenPerant(true) is used up by the next call. That call toggles the mask, leaves
	/// penterGO alone and clears the flag.
	/// </summary>
	public void MaskSwitch(bool sw)
	{
		if (maskGO != null)
		{
			maskGO.SetActive(sw);
		}
		if (m_IsOpenPerant)
		{
			m_IsOpenPerant = false;
		}
		else if (penterGO != null)
		{
			penterGO.SetActive(sw);
		}
	}
}
