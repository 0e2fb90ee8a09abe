/*
 * Connects server responses to the result panel. Awake registers the Work_WorkExcuteInfo found on
 * excuteInfoObject as the notice system's scoreUI, and SetExcuteToUpdate stores which kind of run
 * was started. Update polls the static success flags of JsonSlot_Schedule and JsonSlot_Notice,
 * calls the panel once per success and then clears the flag. The class also exposes the serialized
 * training levels through a static property backed by the last awoken instance, and toggles two
 * object lists a short delay after the return button is clicked.
 */
using UnityEngine;

public class Work_ShowResult : MonoBehaviour
{
    public GameObject excuteInfoObject;

    Work_ExcuteWorkOnClick.ExcuteType type;

    Work_WorkExcuteInfo excuteInfo;

    void Awake()
    {
        instance = this;
        if (excuteInfoObject != null)
        {
            excuteInfo = excuteInfoObject.GetComponent<Work_WorkExcuteInfo>();
        }
        if (excuteInfo != null)
            SWDApplication.instance.noticeSystem.scoreUI = excuteInfo;
    }

    void Update()
    {
        // For work runs, the panel gets true for enforced or quick runs and for Train or Leisurely
        // work types. It gets false only for a plain Excute of any other work type.
        if (((type == Work_ExcuteWorkOnClick.ExcuteType.Excute) 
            || (type == Work_ExcuteWorkOnClick.ExcuteType.EnforceExcute) 
            || (type == Work_ExcuteWorkOnClick.ExcuteType.QuickExcute))
            )
        {
			if (JsonSlot_Schedule.scheduleSuccess)
            {
                if ((excuteInfo != null)
                    && ((type == Work_ExcuteWorkOnClick.ExcuteType.EnforceExcute)
                        || (type == Work_ExcuteWorkOnClick.ExcuteType.QuickExcute)
                        || (GameDataDB.WageEarnersDB.GetData(SWDApplication.instance.tempDataSystem.selectedWorkGUID).Type == ENUM_WageEarnersType.ENUM_WageEarnersType_Train)
                        || (GameDataDB.WageEarnersDB.GetData(SWDApplication.instance.tempDataSystem.selectedWorkGUID).Type == ENUM_WageEarnersType.ENUM_WageEarnersType_Leisurely)))
                {
                    excuteInfo.SetWorkExcuteInfo(true);
                }
                else if (excuteInfo != null && type == Work_ExcuteWorkOnClick.ExcuteType.Excute )
                {
                    excuteInfo.SetWorkExcuteInfo(false);
                }
				// Clearing the flag makes the panel update once per server success; without it
				// every frame would call the panel again.
				JsonSlot_Schedule.scheduleSuccess = false;
                SWDApplication.UniDebug("Excute Work GUID : " + SWDApplication.instance.tempDataSystem.selectedWorkGUID);
			}
		}
        // Notice runs follow the same pattern, with true for enforced or quick notices and false
        // for a plain ExcuteNotice.
        if ((type == Work_ExcuteWorkOnClick.ExcuteType.ExcuteNotice)
            || (type == Work_ExcuteWorkOnClick.ExcuteType.EnforceExcuteNotice)
            || (type == Work_ExcuteWorkOnClick.ExcuteType.QuickExcuteNotice))
        {
            if (JsonSlot_Notice.noticeGameSuccess)
            {
                if (excuteInfo != null)
                {
                    if ((type == Work_ExcuteWorkOnClick.ExcuteType.EnforceExcuteNotice)
                        || (type == Work_ExcuteWorkOnClick.ExcuteType.QuickExcuteNotice))
                    {
                        excuteInfo.SetNoticeExcuteInfo(true);
                    }
                    else if (type == Work_ExcuteWorkOnClick.ExcuteType.ExcuteNotice)
                    {
                        excuteInfo.SetNoticeExcuteInfo(false);
                    }
                }
                JsonSlot_Notice.noticeGameSuccess = false;
                SWDApplication.UniDebug("Run Notice GUID : " + SWDApplication.instance.tempDataSystem.selectedNoticeGUID);
            }
        }
    }

    public void SetExcuteToUpdate(Work_ExcuteWorkOnClick.ExcuteType itype)
    {
        type = itype;
        Debug.LogWarning("ExcuteType : " + type);
    }
	
	#region Training levels
	
	/// <summary>
	/// Reads through the static instance set in Awake, so it only works after an instance has
	/// awoken.
	/// </summary>
	public static AccuracyData[]	trainingLevels
	{
		get { return instance.m_TrainingLevels; }
	}
	
	[SerializeField] private AccuracyData[]	m_TrainingLevels = null;
	
	private static Work_ShowResult instance = null;
	
	#endregion
	#region Return button
	
	[SerializeField] private GameObject[]	m_EnabledGOs = null;
	[SerializeField] private GameObject[]	m_DisabledGOs = null;
	
	public void OnClickReturn()
	{
		// Invoke looks the method up by its name string, so renaming DelayExecute silently stops
		// the return action.
		Invoke("DelayExecute", 0.2f);
	}
	
	void DelayExecute()
	{
		if (m_EnabledGOs != null)
		{
			for (int i = 0; i < m_EnabledGOs.Length; ++i)
			{
				m_EnabledGOs[i].SetActive(true);
			}
		}
		if (m_DisabledGOs != null)
		{
			for (int i = 0; i < m_DisabledGOs.Length; ++i)
			{
				m_DisabledGOs[i].SetActive(false);
			}
		}
	}
	
	#endregion
}
