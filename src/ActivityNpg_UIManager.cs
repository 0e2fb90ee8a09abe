/*
 * A Unity panel for the NPG activity: it shows the remaining plays, the cost of the next play, the
 * player's diamonds, the activity period and a log of past results. Awake publishes the component
 * as the static instance, and Show fills every label from ActivityNpgSys state and the activity
 * row looked up by its GUID. The panel closes itself when that row is missing. Update scrolls the
 * log view a little every frame. UIWrapContentEX calls back into AssignLogResult to refill
 * recycled log rows. OnNPGOK refreshes the labels after a play, or leaves for the main UI once no
 * plays remain.
 */
using UnityEngine;

public class ActivityNpg_UIManager : MonoBehaviour {
	[SerializeField]
	Collider m_GetButton;

	[SerializeField]
	UILabel labelTime;

	#region 取得多少钻的UILabel
	[SerializeField]
	UILabel labelNowDiamond;
	[SerializeField]
	UILabel labelSpendCount;
	[SerializeField]
	UILabel labelPlayTimes;
	#endregion

	#region NPG LOG UILabel
	[SerializeField, Header("NPG Log UI")]
	GameObject historyPanel;
	[SerializeField]
	UIScrollView SVhistory;
	[SerializeField]
	GameObject historyslot;
	public UIWrapContentEX wcNPGLogList;
	public UILabel[] NPGLogObjectArray;
	S_ActivityNpgReport[] reports;
	#endregion

	#region 兌獎結果UI
	[SerializeField, Header("NPGSuccess UI")]
	public GameObject checkBoxGO;
	public GameObject NPGSuccess;
	public UILabel labelDiamond;
	public	Animation	NPGAnim;
	public GameObject NPGAnimPanel;

	[SerializeField]
	TweenScale tScale;
	#endregion

	public int iRewardDiamond;
	[SerializeField]
	Vector3 m_BoxPosInterval = new Vector3(0, -42, 0);
	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened panel.
	/// </summary>
	public static ActivityNpg_UIManager instance { get; private set; }
	/// <summary>
	/// Scroll step added to the log view each frame; it is not scaled by Time.deltaTime, so the
	/// speed follows the frame rate.
	/// </summary>
	public float offset_y = 0.001f;
	void Awake() {
		instance = this;
	}

	public void Show() {
		SetInfo();
	}
	void Update() {
		SVhistory.MoveAbsolute(new Vector3(0f, offset_y, 0f));
	}
	void SetInfo() {
		int iGUID = ActivityNpgSys.instance.m_GUID;
		S_ActivityNpg_Tmp npgDBF = GameDataDB.ActivityNpgDB.GetData(iGUID);
		if(npgDBF == null) {
			OnClickClose();
			return;
		}
		SetTimeNote(npgDBF);

		// Plays left are the total minus plays used: Fund_Count 5 with m_iCount 2 shows 3, and the
		// cost comes from m_FundDatas[2].
		int tmpPlayTimes = npgDBF.Fund_Count - ActivityNpgSys.instance.m_iCount;

		// m_iCount must be a valid index into m_FundDatas, or this line throws.
		labelSpendCount.text = npgDBF.m_FundDatas[ActivityNpgSys.instance.m_iCount].Fund_Pay.ToString();
		labelNowDiamond.text = string.Format(SentenceManager.GetSystemSentence(35004), SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iDiamond.ToString());
		labelPlayTimes.text = string.Format(SentenceManager.GetSystemSentence(35007), tmpPlayTimes);
		InitWrapContentObj();
	}
	/// <summary>
	/// Fund_Start and Fund_End are integers whose digits 0-3, 4-5 and 6-7 become "year/month/day";
	/// any value shorter than eight digits makes Substring throw.
	/// </summary>
	void SetTimeNote(S_ActivityNpg_Tmp NpgDBF) {
		string tempString = string.Empty;
		string beginString = NpgDBF.Fund_End.ToString().Substring(0, 4) + "/" + NpgDBF.Fund_End.ToString().Substring(4, 2) + "/" + NpgDBF.Fund_End.ToString().Substring(6, 2);
		string endString = NpgDBF.Fund_Start.ToString().Substring(0, 4) + "/" + NpgDBF.Fund_Start.ToString().Substring(4, 2) + "/" + NpgDBF.Fund_Start.ToString().Substring(6, 2);
		// The variable names are swapped (endString holds Fund_Start), so the label still reads
		// start~end.
		tempString = endString + "~" + beginString;

		labelTime.text = tempString;
	}
	public void OnActivityNpgPlay() {
		ActivityNpgSys.instance.ActivityNpgPlay();
	}
	public void OnClickClose() {
		// Resets the main button before the panel is destroyed.
		ActivityNpgSys.instance.ResetMainButton();

		// Unity's overloaded equality makes this false once the object has already been destroyed.
		if (this != null)
		Destroy(this.gameObject);

		SWDApplication.ReleaseUnusedMemory();
	}
	public void InitWrapContentObj() {
		reports = ActivityNpgSys.instance.getReport();
		// With no reports, the labels and the wrap content keep whatever they showed before.
		if(reports == null || reports.Length==0) {
			return;
		}
		int tmpReportCount = reports.Length;
		NPGLogObjectArray = wcNPGLogList.transform.GetComponentsInChildren<UILabel>();
		// Fills child labels in order until either the labels or the reports run out.
		for(int i=0; i<NPGLogObjectArray.Length; i++) {
			if(i >= tmpReportCount)
				break;
			NPGLogObjectArray[i].text = string.Format(SentenceManager.GetSystemSentence(35006), new object[] { reports[i].strRoleName, reports[i].iPayDiamond, reports[i].iRewardDiamond });
		}
		// Wires the callback before the wrap content is enabled, so its first layout already uses
		// the report data.
		wcNPGLogList.onInitializeItem = AssignLogResult;
		wcNPGLogList.maxIndex = 0;
		wcNPGLogList.enabled = true;
	}
	public void AssignLogResult(GameObject log, int wrapIndex, int realIndex) {
		// Hides rows whose index falls outside the report array, including negative indices
		// produced by scrolling.
		if(realIndex > reports.Length - 1 || realIndex < 0) {
			log.SetActive(false);
			return;
		}
		UILabel txtLabelComponent = log.GetComponent<UILabel>();
		if(txtLabelComponent == null) {
			return;
		}
		// realIndex % 20 changes the index only when there are more than 20 reports; realIndex 23
		// then shows reports[3].
		txtLabelComponent.text = string.Format(SentenceManager.GetSystemSentence(35006), new object[] { reports[realIndex % 20].strRoleName, reports[realIndex % 20].iPayDiamond, reports[realIndex % 20].iRewardDiamond });

		if(!log.activeSelf)
			log.SetActive(true);
	}
	public void OnGoPay() {
		UI_MainButtonControl.instance.Switch_1(true, .55f );
		SWDApplication.instance.userGuideSystem.OpenMainUI();
		GameObject.Destroy(this.gameObject);
	}
	public void OnCancelGoPay() {
		UIFade.FadeOutFadeIn(new GameObject[] { checkBoxGO }, null);
	}
	/// <summary>
	/// Once the stored play count reaches Fund_Count, the panel leaves for the main UI; otherwise
	/// it hides the success overlay and refreshes the same three labels that SetInfo fills.
	/// </summary>
	public	void	OnNPGOK() {
		if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iActivityNpg_LastCount >= ActivityNpgSys.instance.m_ActivityNpgDBF.Fund_Count) {
			UI_MainButtonControl.instance.Switch_1(true);
			SWDApplication.instance.userGuideSystem.OpenMainUI();
			GameObject.Destroy(this.gameObject);
		}
		else {
			// 過場物件關閉
			NPGSuccess.SetActive(false);
			int tmp = ActivityNpgSys.instance.m_GUID;
			S_ActivityNpg_Tmp npgDBF = GameDataDB.ActivityNpgDB.GetData(tmp);
			if(npgDBF == null) {
				OnClickClose();
				return;
			}
			int tmpPlayTimes = npgDBF.Fund_Count - ActivityNpgSys.instance.m_iCount;
			labelSpendCount.text = npgDBF.m_FundDatas[ActivityNpgSys.instance.m_iCount].Fund_Pay.ToString();
			labelNowDiamond.text = string.Format(SentenceManager.GetSystemSentence(35004), SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iDiamond.ToString());
			labelPlayTimes.text = string.Format(SentenceManager.GetSystemSentence(35007), tmpPlayTimes.ToString());
		}
		// Runs in both branches; Unity destroys the object only at the end of the frame, so the
		// tween reset still takes effect first.
		tScale.ResetToBeginning();
		tScale.enabled = true;
	}
	public	void	AnimPlay() {
		// The panel is activated first so that its Animation can play.
		NPGAnimPanel.SetActive(true);
		NPGAnim.Play();
	}
}
