/// <summary>
/// Runs the store menu's note panel and its action-point purchase tip. The Open*Page methods fire a
/// tab's SwitchGameobjectEnable components and then call ChangeNotePage, which rebuilds the notes
/// for the chosen store type. Note boxes are clones of m_NoteBoxPrefab, filled from consecutive
/// ItemMallNote rows starting at a per-type GUID, stacked 50 units apart and chained by UIAnchor.
/// The limited store instead shows its name, dates and note in two labels. Awake registers this
/// instance with shoppingMallSystem and caches the limited-store GUID, and Update redraws the tip
/// whenever the purchase count changes.
/// </summary>
public class Store_Manager : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject diamondPageButton;
	public UnityEngine.GameObject moneyPageButton;
	public UnityEngine.GameObject strengthItemPageButton;
	public UnityEngine.GameObject actionPointPageButton;
	public UnityEngine.GameObject limitedStoreButton;	// 限時商店
	/// <summary>
	/// Starts as CloseStoreUI, so the first request for any store type builds its notes; a repeat
	/// of the current type is ignored.
	/// </summary>
	private Store_OpenItemMallUI.OpenStoreType m_CurrType = Store_OpenItemMallUI.OpenStoreType.CloseStoreUI;

	/// <summary>
	/// [0] holds the title and date range, [1] the note text; both are cleared on non-limited
	/// pages.
	/// </summary>
	[UnityEngine.SerializeField]private UILabel[] m_LimitedStoreNoteLabels;
	[UnityEngine.SerializeField] private UnityEngine.GameObject m_NoteBoxPrefab;
	/// <summary>
	/// Clones for the current page; it is null until a non-limited page is built and again after
	/// ClearNoteBox.
	/// </summary>
	private System.Collections.Generic.List<UnityEngine.GameObject> m_AllNotes;
	private UIScrollView m_ScrVi;
        [UnityEngine.SerializeField] private UILabel m_UILabTimesTip;  // 標示購買每日體力購買次數
	/// <summary>
	/// Last seen purchase count; Update compares against it so the tip is redrawn only on a change.
	/// </summary>
	private System.Int32 m_CurrTimes = -1;

	void Awake()
	{
                SWDApplication.instance.shoppingMallSystem.m_StoreManager = this;
		m_ScrVi = GetComponentInChildren<UIScrollView>();
		m_CurrTimes = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iItemMallBuyApCount;
		int maxTimes = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxBuyApCount;
		// The tip shows remaining and maximum purchases, e.g. a maximum of 5 with 2 used gives 3
		// and 5.
		System.String sentence = string.Format( SentenceManager.GetSystemSentence (19009) , maxTimes-m_CurrTimes, maxTimes) ;
		SetTimesTip(sentence);
                // Read only here, so CreateNoteBox uses the GUID as it was when the menu woke.
                CurrentLimitedStoreGUID = SWDApplication.instance.shoppingMallSystem.GetLimitedStoreGUID();

		if( SWDApplication.instance.activitySystem.IsActivityOpen(ENUM_ActivityType.ENUM_ActivityType_16, 0) )
			limitedStoreButton.SetActive(true);
		else
			limitedStoreButton.SetActive(false);
	}

	/// <summary>
	/// Fires each SwitchGameobjectEnable on the tab button as a click would, then loads that page's
	/// notes; the other Open*Page methods follow the same steps for their tabs.
	/// </summary>
	public void OpenDiamondPage() {
		SwitchGameobjectEnable[] eventCtrl = diamondPageButton.GetComponents<SwitchGameobjectEnable>();
		for(int i = 0; i < eventCtrl.Length; i++) {
			eventCtrl[i].ActiveOnClick();
		}
		ChangeNotePage (Store_OpenItemMallUI.OpenStoreType.DiamondStore);
	}

	public void OpenMoneyPage() {
		SwitchGameobjectEnable[] eventCtrl = moneyPageButton.GetComponents<SwitchGameobjectEnable>();
		for(int i = 0; i < eventCtrl.Length; i++) {
			eventCtrl[i].ActiveOnClick();
		}
		ChangeNotePage (Store_OpenItemMallUI.OpenStoreType.MoneyStore);
	}

	public void OpenStrengthItemPage() {
		SwitchGameobjectEnable[] eventCtrl = strengthItemPageButton.GetComponents<SwitchGameobjectEnable>();
		for(int i = 0; i < eventCtrl.Length; i++) {
			eventCtrl[i].ActiveOnClick();
		}
		ChangeNotePage (Store_OpenItemMallUI.OpenStoreType.StrengthItemStore);
	}

	public void OpenActionPointPage() {
		SwitchGameobjectEnable[] eventCtrl = actionPointPageButton.GetComponents<SwitchGameobjectEnable>();
		for(int i = 0; i < eventCtrl.Length; i++) {
			eventCtrl[i].ActiveOnClick();
		}
		ChangeNotePage (Store_OpenItemMallUI.OpenStoreType.ActionPointStore);
	}

	public void OpenLimitedStorePage() {
		SwitchGameobjectEnable[] eventCtrl = limitedStoreButton.GetComponents<SwitchGameobjectEnable>();
		for(int i = 0; i < eventCtrl.Length; i++) {
			eventCtrl[i].ActiveOnClick();
		}
		ChangeNotePage (Store_OpenItemMallUI.OpenStoreType.LimitedStore);
	}

	/// <summary>
	/// The OnClick methods only rebuild the notes and fire no tab components.
	/// </summary>
	public void OnClickDiamond() {
		ChangeNotePage (Store_OpenItemMallUI.OpenStoreType.DiamondStore);
	}
	
	public void OnClickMoney() {
		ChangeNotePage (Store_OpenItemMallUI.OpenStoreType.MoneyStore);
	}
	
	public void OnClickMaterial() {
		ChangeNotePage (Store_OpenItemMallUI.OpenStoreType.StrengthItemStore);
	}
	
	public void OnClickAP() {
		ChangeNotePage (Store_OpenItemMallUI.OpenStoreType.ActionPointStore);
	}

	/// <summary>
	/// The tip shows only on the action-point page; old boxes are destroyed before new ones are
	/// made.
	/// </summary>
	private void ChangeNotePage(Store_OpenItemMallUI.OpenStoreType type) {
		if(m_CurrType == type) return;
		m_CurrType = type;
		//set times tip visible
		TimesTipSwitch(m_CurrType == Store_OpenItemMallUI.OpenStoreType.ActionPointStore);

		ClearNoteBox();
		CreateNoteBox (type);
	}
	
	/// <summary>
	/// Destroys each clone and drops the list; an entry already destroyed compares equal to null in
	/// Unity and is skipped.
	/// </summary>
	private void ClearNoteBox() {
		if(m_AllNotes == null) {
			return;
		}
		
		for(int i = 0; i < m_AllNotes.Count; i++) {
			if(m_AllNotes[i] != null) {
			UnityEngine.Object.Destroy(m_AllNotes[i]);
			}
		}
		m_AllNotes = null;
	}
	
	private void CreateNoteBox(Store_OpenItemMallUI.OpenStoreType type) {
		// The limited page builds no boxes. With GUID 0 or no table row it returns and leaves the
		// labels as they were.
		if (type == Store_OpenItemMallUI.OpenStoreType.LimitedStore) {
                        if (CurrentLimitedStoreGUID == 0) return; // 20150702 限時商店GUID，目前未設
                        S_LimtedStore_Tmp iTmp = GameDataDB.LimtedStoreDB.GetData(CurrentLimitedStoreGUID);
                        if (iTmp == null) return;
			// 轉換日期格式
			System.String start = SWDApplication.instance.activitySystem.DateConvertToString(iTmp.Begin_Date);
			System.String end = SWDApplication.instance.activitySystem.DateConvertToString(iTmp.End_Date);
			m_LimitedStoreNoteLabels[0].text = iTmp.Name + "\n" + start + "~" + end;
			m_LimitedStoreNoteLabels[1].text = iTmp.Note;
		} else {
			m_LimitedStoreNoteLabels[0].text = string.Empty;
			m_LimitedStoreNoteLabels[1].text = string.Empty;

			if(m_NoteBoxPrefab == null) {
				SWDApplication.UniWarningDebug("ERROR:未設置說明預製物參照!");
				return ;
			}

			m_AllNotes = new System.Collections.Generic.List<UnityEngine.GameObject>();
			int startGUID = 0;	// 20150702 起始guid
			// Each type reads consecutive rows from its start GUID until the first missing one,
			// e.g. 200, 201 and 202 when 203 is absent; unlisted types start at 0.
			switch (type) {	// 依商店類型決定起始guid
				case Store_OpenItemMallUI.OpenStoreType.DiamondStore:
					startGUID = 200;
					break;
				case Store_OpenItemMallUI.OpenStoreType.MoneyStore:
					startGUID = 300;
					break;
				case Store_OpenItemMallUI.OpenStoreType.StrengthItemStore:
					startGUID = 400;
					break;
				case Store_OpenItemMallUI.OpenStoreType.ActionPointStore:
					startGUID = 500;
					break;
			}
			System.Collections.Generic.List<S_ItemMallNote_Tmp> noteData = new System.Collections.Generic.List<S_ItemMallNote_Tmp>();	// 說明文字儲存容器
			while(true)	// 20150702 將表格內說明依序讀到容器内，如果guid超過表格則跳出
			{
				S_ItemMallNote_Tmp tmp = GameDataDB.ItemMallNoteDB.GetData(startGUID);
				if(tmp == null) break;
				noteData.Add(tmp);
				startGUID++;
			}
			for(int i = 0; i < noteData.Count; i++) {	// 依有資料數量來建立說明方框
				if(noteData[i] == null)
				{
					continue;
				}
				// Each clone copies the prefab's parent and position, shifted down 50 per index,
				// so the box at i = 2 sits 100 below the prefab.
				UnityEngine.GameObject newNote = UnityEngine.Object.Instantiate(m_NoteBoxPrefab) as UnityEngine.GameObject;	// 物件實體化
				newNote.transform.parent = m_NoteBoxPrefab.transform.parent;	// 設定親子関係
				newNote.transform.localScale = UnityEngine.Vector3.one;	// 重設scale
				newNote.transform.localPosition = m_NoteBoxPrefab.transform.localPosition + new UnityEngine.Vector3(0f, -50 * i, 0f);	// 依數量調整box位置
				newNote.SetActive (true);	// 啟動

				
				UISprite tmp_Sprite = newNote.GetComponentInChildren<UISprite>(); // 設定icon的sprite
				if(tmp_Sprite != null)
				{
					tmp_Sprite.spriteName = noteData[i].IconName;
				}
				
				UILabel tmp_Label = newNote.GetComponentInChildren<UILabel>(); // 設定UILabel的內容
				if(tmp_Label != null)
				{
					tmp_Label.text = noteData[i].ItemNote;
				}
				// From the second box on, the anchor is enabled with the previous box as its
				// container.
				if(m_AllNotes.Count > 0) {
					UIAnchor tmp_Anchor = newNote.GetComponentInChildren<UIAnchor>();
					if(tmp_Anchor != null)
					{
						tmp_Anchor.enabled = true;
						tmp_Anchor.container = m_AllNotes[m_AllNotes.Count-1];
					}
				}
				m_AllNotes.Add(newNote);
			}
			// The coroutine runs on SWDApplication.instance rather than on this component.
			SWDApplication.instance.StartCoroutine(ResetPosition());
		}
	}

	/// <summary>
	/// Waits one frame, then resets the scroll view and sets each box's x to 0 while keeping y and
	/// z.
	/// </summary>
	System.Collections.IEnumerator ResetPosition()
	{
		yield return 0;
		if(m_ScrVi != null)
			m_ScrVi.ResetPosition();
		for(int i = 0; i < m_AllNotes.Count; ++i)
		{
			if(m_AllNotes[i] != null)
			{
				UnityEngine.Vector3 pos = m_AllNotes[i].transform.localPosition;
				m_AllNotes [i].transform.localPosition = new UnityEngine.Vector3 (0f, pos.y, pos.z);
			}
		}
	}
	/// <summary>
	/// Polls the purchase count each frame and rebuilds the tip from the current maximum when it
	/// changes.
	/// </summary>
	void Update()
	{	
		if(m_CurrTimes!=SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iItemMallBuyApCount){
			m_CurrTimes = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iItemMallBuyApCount;
			int maxTimes = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxBuyApCount;
			System.String sentence = string.Format( SentenceManager.GetSystemSentence (19009) , maxTimes-m_CurrTimes, maxTimes) ;
			SetTimesTip(sentence);
		}
	}

	void SetTimesTip(System.String str)
	{
		if(m_UILabTimesTip != null)
			m_UILabTimesTip.text = str;
	}

	void TimesTipSwitch(System.Boolean sw)
	{
		if(m_UILabTimesTip != null)
			m_UILabTimesTip.gameObject.SetActive(sw);
	}
         /// <summary>
         /// 0 means no limited store; CreateNoteBox then skips the limited labels.
         /// </summary>
         private  int CurrentLimitedStoreGUID;
} /* Store_Manager */
