/*
 * Connects the buy-to-win system to the activity framework as one activity type. FindTmp and
 * GetAnnoData turn matching ActBulletin rows into an announcement entry for the entrance list.
 * IsOpenNotify sets that entry's notify dot from the system's open count. BeforeOpenUI,
 * CreateActivityScene and RoomBtnEntrance carry a click through to OpenSystem. m_GUID is set while
 * the announcement is built and is later used to key the notify flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityBuyToWinSys : ActivityBase
{
	/// <summary>
	/// Set by GetAnnoData to the GUID of the last bulletin it read. Until that has run with data,
	/// IsOpenNotify keys its flag with the default 0.
	/// </summary>
	private int m_GUID;

	public ActivityBuyToWinSys()
	{
		activityType = ENUM_ActivityType.ENUM_ActivityType_10;
	}

	private event Callback m_RoomEntrCallback;

	public override void CreateActivityScene()
	{
		if (SWDApplication.instance != null && SWDApplication.instance.buyToWinSystem != null)
		{
			SWDApplication.instance.buyToWinSystem.OpenSystem(null);
			if (m_RoomEntrCallback != null)
			{
				m_RoomEntrCallback();
			}
		}
		else
		{
			// With no system instance nothing is opened and no room callback fires. The entrance's
			// DisableGOs are passed back to UIFade instead.
			SWDApplication.UniWarningDebug("沒有buyToWinSystem實例");
			if (SWDApplication.instance.activitySystem != null)
			{
				UIFade.FadeOutFadeIn((GameObject[])null, SWDApplication.instance.activitySystem.entranceButton.DisableGOs, null, null, 0f, true);
			}
		}
	}

	protected override List<I_BaseDBF> FindTmp()
	{
		if (SWDApplication.instance != null && SWDApplication.instance.buyToWinSystem != null)
		{
			if (!SWDApplication.instance.buyToWinSystem.IsEnableEntryButton(false))
			{
				return null;
			}
		}
		else
		{
			return null;
		}
		int dataSize = GameDataDB.ActBulletinDB.GetDataSize();
		// ResetByOrder rewinds the table's ordered cursor, so the dataSize calls to GetDataByOrder
		// below read each row once from the start.
		GameDataDB.ActBulletinDB.ResetByOrder();
		List<I_BaseDBF> bulletins = new List<I_BaseDBF>();
		for (int i = 0; i < dataSize; i++)
		{
			S_ActBulletin_Tmp dataByOrder = GameDataDB.ActBulletinDB.GetDataByOrder();
			if (dataByOrder == null || !dataByOrder.ActBulletin_Type.Equals((int)activityType))
			{
				continue;
			}
			bulletins.Add(dataByOrder);
		}
		return bulletins;
	}

	public override void PostGetInformation(int GUID, Callback iCallback)
	{
		// iCallback runs before IsOpenNotify, so the caller's continuation goes ahead first and
		// the flag is recorded afterwards. EnableBoxNotify then refreshes any boxes that already
		// exist.
		if (iCallback != null)
		{
			iCallback();
		}
		IsOpenNotify(null);
	}

	public override List<ActivityAnno> GetAnnoData()
	{
		List<S_ActBulletin_Tmp> bulletins = FindActivityTmp<S_ActBulletin_Tmp>();
		if (bulletins == null || bulletins.Count == 0)
		{
			return null;
		}
		List<ActivityAnno> annos = new List<ActivityAnno>();
		// One ActivityAnno is refilled on every pass and added only once, after the loop. With
		// bulletins GUID 4 and 7, the single entry and m_GUID both end as 7. Begin and end data
		// stay 0 for the entrance list's sort.
		ActivityAnno item = new ActivityAnno();
		for (int i = 0; i < bulletins.Count; i++)
		{
			item.activityType = activityType;
			item.guid = bulletins[i].GUID;
			item.uiAt = ResourceManager.Instance.GetUI(bulletins[i].ActBulletin_Atlas);
			item.sprName = bulletins[i].ActBulletin_Pic;
			item.note = bulletins[i].ActBulletin_Note;
			item.note_2 = string.Empty;
			item.beginData = 0;
			item.endData = 0;
			item.acURL = bulletins[i].ActURL;
			m_GUID = bulletins[i].GUID;
		}
		annos.Add(item);
		return annos;
	}

	public override void IsOpenNotify(int[] parameters)
	{
		if (SWDApplication.instance.buyToWinSystem.OpenTimes == 0)
		{
			SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(true, activityType, m_GUID);
		}
		else
		{
			SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(false, activityType, m_GUID);
		}
	}

	public override void BeforeOpenUI(int iGUID)
	{
		// Returns early only when the system exists and its check fails. Otherwise it always calls
		// OnGetInformation, which fades the list out and opens the stored type.
		if (SWDApplication.instance != null && SWDApplication.instance.buyToWinSystem != null && !SWDApplication.instance.buyToWinSystem.IsEnableEntryButton(true))
		{
			return;
		}
		SWDApplication.instance.activitySystem.entranceButton.OnGetInformation();
	}

	private void BeforeFadeInd()
	{
		if (SWDApplication.instance.activitySystem != null)
		{
			UIFade.FadeOutFadeIn(SWDApplication.instance.activitySystem.entranceButton.DisableGOs, (GameObject[])null, null, null, 0f, true);
		}
	}

	public override bool IsActivityOpen(int iGUID)
	{
		return SWDApplication.instance.buyToWinSystem.IsEnableEntryButton(false);
	}

	public override void RoomBtnEntrance(int iGUID, Callback iCallback)
	{
		if (iCallback != null)
		{
			// The callback is stored before CreateActivityScene runs, so it fires on this entry
			// only.
			m_RoomEntrCallback = iCallback;
		}
		CreateActivityScene();
		m_RoomEntrCallback = null;
	}
}
