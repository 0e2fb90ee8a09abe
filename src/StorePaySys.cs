/*
 * Runs the store-pay reward as activity type 19, which is shown only while function switch 26 is
 * nonzero. GetAnnoData reloads the template rows for the player's StorePay record and picks the
 * current template from the date-filtered ones. PostGetInformation requests the reward data, and
 * OnGetInformation handles the reply to that request. IsActivityOpen and IsOpenNotify compare the
 * rows' flag bits with the record. CreateActivityScene builds the reward panel once and keeps it
 * in uiManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class StorePaySys : ActivityBase
{
    /// <summary>
    /// Every construction replaces the static instance.
    /// </summary>
    public StorePaySys()
    {
        activityType = ENUM_ActivityType.ENUM_ActivityType_19;
        instance = this;
    }
	/// <summary>
	/// First current template, set by GetAnnoData; PostGetInformation does nothing while it is
	/// null.
	/// </summary>
	S_OperationalReward_Tmp	m_OperationalRewardTmp;
	public static StorePaySys instance { get; private set; }
	/// <summary>
	/// Filled by GetAnnoData; FindTmp filters only what is in this list.
	/// </summary>
	public List<S_OperationalReward_Tmp> OperatoinalRewardList = new List<S_OperationalReward_Tmp>();

    //系統類型
    private ENUM_OperationalRewardType operationalRewardType = ENUM_OperationalRewardType.ENUM_OperationalRewardType_StorePay;	
	/// <summary>
	/// The request in progress. OnGetInformation acts only on Bulletin and then resets it to None.
	/// </summary>
	private ENUM_ORRequestType nowType = ENUM_ORRequestType.ENUM_ORRequestType_None;
	event Callback m_GetInfoCallback;
	event Callback m_RoomEntrCallback;
	
    public OperationalRewardUIManage uiManager { get; private set; }

	/// <summary>
	/// Returns null when switch 26 is off; otherwise it returns the rows whose date range includes
	/// today's server date.
	/// </summary>
	protected override List<I_BaseDBF> FindTmp()
    {
        //開關判斷
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_26) == 0)
            return null;
		System.DateTime serverTime = S_Tools.GetServerDateTime();
        long nowDateTime = 0;
        // Writes the date as year, two-digit month and two-digit day; for example, month 3 becomes
        // "03". Numeric order of the result then matches date order.
        long.TryParse(serverTime.Year.ToString("0000") + serverTime.Month.ToString("00") + serverTime.Day.ToString("00"), out nowDateTime);
        List<I_BaseDBF> tmps = new List<I_BaseDBF>();
		for(int i=0;i<OperatoinalRewardList.Count;++i)
		{
			// Start and end are compared as numbers in the same form, and both ends count as
			// current.
			long endTime = long.Parse(OperatoinalRewardList[i].EndTime.ToString());
			long startTime = long.Parse(OperatoinalRewardList[i].StartTime.ToString());
			if (endTime >= nowDateTime && startTime <= nowDateTime)
				tmps.Add(OperatoinalRewardList[i]);
		}
        return tmps;
    }

    public override List<ActivityAnno> GetAnnoData()
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_26) == 0)
            return null;
	
		S_OperationalReward sOperationalReward = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];
		OperatoinalRewardList.Clear();
        OperatoinalRewardList = S_OperationalReward_Tmp.GetOperationalRewardTmp(sOperationalReward.emType, sOperationalReward.iGroup);

		// Both the full row list and the date-filtered list must be non-empty, otherwise no
		// announcement is made.
		List<S_OperationalReward_Tmp> tmps = FindActivityTmp<S_OperationalReward_Tmp>();
        if (null == tmps) return null;
		if( OperatoinalRewardList.Count == 0)
			return null;
		if( tmps.Count == 0)
			return null;
        //取得當前活動
        m_OperationalRewardTmp = tmps[0];
		if(m_OperationalRewardTmp == null)
			return null;
        List<ActivityAnno> annos = new List<ActivityAnno>();
            ActivityAnno anno = new ActivityAnno();
            anno.activityType = ENUM_ActivityType.ENUM_ActivityType_19;
            anno.guid = m_OperationalRewardTmp.GUID;
            anno.uiAt = ResourceManager.Instance.GetUI(m_OperationalRewardTmp.BulletinAtlas);
            anno.sprName = m_OperationalRewardTmp.BulletinPic;
            anno.note = m_OperationalRewardTmp.Note;
            // The announcement carries no begin or end date.
            anno.beginData = 0;
            anno.endData = 0;
            annos.Add(anno);
			return annos;
    }
    #region 通知伺服器與通知觀察者

    /// <summary>
    /// A null callback leaves an earlier stored one in place. The request is sent with the StorePay
    /// type value as its index.
    /// </summary>
    public override void PostGetInformation(int iGUID, Callback iCallback = null)
    {
        if (m_OperationalRewardTmp == null)
        {
            SWDApplication.UniDebug("樣版資料不正確");
            return;
        }
        if (iCallback != null)
        {
            m_GetInfoCallback = iCallback;
        }
		nowType = ENUM_ORRequestType.ENUM_ORRequestType_Bulletin;	
        JsonSlot_Reward.GetOperationalRewardData((int)operationalRewardType);
    }

    /// <summary>
    /// After the bulletin reply, it updates the notify badge for the current template and then runs
    /// and clears the stored callback once.
    /// </summary>
    public override void OnGetInformation(int[] iParameters)
    {
		if( nowType== ENUM_ORRequestType.ENUM_ORRequestType_Bulletin)
		{
       		IsOpenNotify(new int[] { m_OperationalRewardTmp.GUID });
			
        	if (m_GetInfoCallback != null)
	        {
    	        m_GetInfoCallback.Invoke();
        	    m_GetInfoCallback = null;
	        }
			nowType = ENUM_ORRequestType.ENUM_ORRequestType_None;
        }
    }
    #endregion
    /// <summary>
    /// Asks the entrance to refresh its activity information before the panel opens.
    /// </summary>
    public override void BeforeOpenUI(int iGUID)
    {
        #region 重新取得所有已開起的資訊
        if (null != SWDApplication.instance.activitySystem.entranceButton)
        {
            SWDApplication.instance.activitySystem.entranceButton.OnGetInformation();
        }
        #endregion
    }

    /// <summary>
    /// isOpen becomes true when a row's flag is not yet set in sFlag but the same bit is set in
    /// iValue read as a 32-bit mask. For example, flag 2 unset and iValue 4 gives a badge.
    /// </summary>
    public override void IsOpenNotify(int[] parameters)
    {
        bool isOpen = false;

		S_OperationalReward sOperationalReward = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];

		if (sOperationalReward == null)
        {
            return;
        }
		List<S_OperationalReward_Tmp> OperatoinalRewardList = S_OperationalReward_Tmp.GetOperationalRewardTmp(sOperationalReward.emType, sOperationalReward.iGroup);
        if (null == OperatoinalRewardList || OperatoinalRewardList.Count == 0)
        {
            return;
        }
		for( int i = 0 ; i < OperatoinalRewardList.Count ; ++i )
		{
	        if (!sOperationalReward.sFlag.GetFlag( OperatoinalRewardList[i].Flag ))
	        {
				S_Flag_32 tFlag = new S_Flag_32();
                tFlag.Init();
                tFlag.flagData = System.Convert.ToUInt32(sOperationalReward.iValue);
	            if (tFlag.GetFlag(OperatoinalRewardList[i].Flag))
		            isOpen = true;
	        }
		}

        // parameters[0] is the GUID passed by the caller, here the current template's GUID.
        SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(isOpen, activityType, parameters[0]);
    }

    /// <summary>
    /// Open while at least one row's flag is still unset in the record's sFlag.
    /// </summary>
    public override bool IsActivityOpen(int iGUID)
    {
        //開關判斷
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_26) == 0)
            return false;

        S_OperationalReward sOperationalReward = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];
        if (sOperationalReward == null)
        {
            return false;
        }
        List<S_OperationalReward_Tmp> OperatoinalRewardList = S_OperationalReward_Tmp.GetOperationalRewardTmp(sOperationalReward.emType, sOperationalReward.iGroup);
        if (null == OperatoinalRewardList || OperatoinalRewardList.Count == 0)
        {
            return false;
        }
        for (int i = 0; i < OperatoinalRewardList.Count; ++i)
        {
            if (!sOperationalReward.sFlag.GetFlag(OperatoinalRewardList[i].Flag))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stores the callback before building, so CreateActivityScene can run it once the panel
    /// exists.
    /// </summary>
    public override void RoomBtnEntrance(int iGUID, Callback iCallback)
    {
        if (iCallback != null)
            m_RoomEntrCallback = iCallback;
        CreateActivityScene();
    }

    public override void CreateActivityScene()
    {
        if (SWDApplication.instance.activitySystem != null)
        {
            // The entrance objects are hidden even if the method then returns early.
            UIFade.FadeOutFadeIn(SWDApplication.instance.activitySystem.entranceButton.DisableGOs, null, null, null, 0f);
        }

        // Unity's equality treats a destroyed panel as null, so after BackLobby a new panel is
        // built.
        if (null != uiManager)
        {
            return;
        }

        GameObject uiPrefab = ResourceManager.Instance.GetGameObjectPrefab("OperationalRewardUI");
        if (null == uiPrefab)
        {
            SWDApplication.UniWarningDebug("Error:找不到營運獎勵預製物!");
            return;
        }

        GameObject inventoryGameObject = GameObject.Instantiate(uiPrefab) as GameObject;
        OperationalRewardUIManage inventory = inventoryGameObject.GetComponent<OperationalRewardUIManage>();
        if (null != inventory)
        {
            S_OperationalReward sOperationalReward = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];
            inventory.OpenUI(sOperationalReward);
        }

        // Stored even when the prefab has no OperationalRewardUIManage component, in which case
        // the value is null.
        uiManager = inventory;

        // The callback is stored by RoomBtnEntrance before CreateActivityScene runs, so it is
        // invoked once the panel is built and then cleared.
        if (m_RoomEntrCallback != null)
        {
            m_RoomEntrCallback.Invoke();
            m_RoomEntrCallback = null;
        }

    }

    /// <summary>
    /// Passes the reward reply on to the open panel, so CreateActivityScene must have built one.
    /// </summary>
    public void OnGetLoginRewardSuccess()
    {
        uiManager.OnGetRewardSuccess();
    }

}
