/*
 * Drives the fans screen. It registers itself with the fans system on Awake, and Initialize fills
 * the title and current popularity labels from role data and routes each button click to
 * fansSystem.OnClickFansButton with that button's type. PlayMessage clones the breGO template
 * under the same parent and has its Fans_PopularityBar animate the gain and total. OnEnable resets
 * the scroll view position shortly after the screen appears.
 */
using UnityEngine;

public class FansUIManager : MonoBehaviour {

	[SerializeField] Fans_EventButton[]						buttons;
	[SerializeField] UILabel								uiLabTitle;
	[SerializeField] UILabel								uiLabCurrPopularity;
	[SerializeField] GameObject								breGO;
	[SerializeField] GameObject								askBoxGO;
	[SerializeField] UIScrollView							uiScrvi;

	#region Event

	void Awake ()
	{
		// Registered in Awake, before OnEnable or any Initialize call runs.
		SWDApplication.instance.fansSystem.SetUIManager(this);
	}
	#endregion


	#region Method

	// 監聽按扭
	private void ListenClick ()
	{
		if (null == buttons) {
			return;
		}

		for (int i = 0; i < buttons.Length; i++) {
			if (null != buttons[i]) {
				buttons[i].onClick = OnClickFansButton;
			}
		}
	}

	// 當點擊觸發
	private void OnClickFansButton (ENUM_FansType type)
	{
		SWDApplication.instance.fansSystem.OnClickFansButton(type);
	}

	// 設定活動介面
	public void SetButtonsUI ()
	{
		if (null == buttons) {
			return;
		}

		for (int i = 0; i < buttons.Length; i++) {

			if (null == buttons[i]) {
				continue;
			}

			// Zeroes each button's cost, gain and count labels; SetTimes also resets that button's
			// currTimes to 0.
			buttons[i].SetSpendMoney(0);
			buttons[i].SetSpendStrength(0);
			buttons[i].SetUpgradePopularity(0);
			buttons[i].SetTimes(0, 0);
		}
	}

	// 設定稱號
	public void SetTitle (string title)
	{
		if (null == uiLabTitle) {
			return;
		}

		uiLabTitle.text = title;
	}

	// 設定目前人氣
	public void SetCurrPopularity (int popularity)
	{
		if (null == uiLabCurrPopularity) {
			return;
		}

		uiLabCurrPopularity.text = popularity.ToString();
	}

	void Update ()
	{
	}

	#endregion

	#region Public Method

	// 初始化
	public void Initialize ()
	{
		// Popularity is the role's Views ability total.
		int popularity = SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Views);

		SetTitle(SWDApplication.instance.roleSystem.GetRoleTitle());

		SetCurrPopularity(popularity);

		ListenClick();
	}

	/// <summary>
	/// 播放訊息
	/// </summary>
	/// <param name="add"></param>
	/// <param name="total"></param>
	public void PlayMessage (int add, int total)
	{
		if (null == breGO) {
			return;
		}

		// Each call makes a new clone, so several messages can play at once; the bar destroys its
		// own GameObject after animating.
		GameObject go = Instantiate(breGO) as GameObject;
		
		go.transform.parent = breGO.transform.parent;
		go.transform.localScale = Vector3.one;
		go.SetActive(true);
		
		Fans_PopularityBar bre = go.GetComponentInChildren<Fans_PopularityBar>();

		if (null != bre) {

			bre.SetMessage(add, total);

			bre.Play();
		}
	}

	/// <summary>
	/// 關閉訊息盒
	/// </summary>
	public void CloseAskBox ()
	{
		if (null != askBoxGO) {
			askBoxGO.SetActive(false);
		}
	}

	/// <summary>
	/// 重整位置
	/// </summary>
	public void ResetPosition ()
	{
		if (null != uiScrvi) {
			uiScrvi.ResetPosition();
		}
	}
	
	void OnEnable ()
	{
		// Runs 0.1 s later and is called by name through Invoke, so ResetPosition must keep
		// exactly that name.
		this.Invoke("ResetPosition", 0.1f);
	}

	void OnClick ()
	{
		// NGUI sends OnClick to the object with the collider; clicking here refreshes the labels
		// and re-wires the buttons.
		Initialize();
	}
	#endregion

}
