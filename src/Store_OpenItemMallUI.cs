/// <summary>
/// Handles buttons that open or close the store. A DiamondStore button opens the payment screen and
/// stops there. A CloseStoreUI button either returns to the main buttons when the store came from
/// the activity bulletin or restores the saved active states. Other types replace any existing
/// "StoreMenu" with a new StoreMenuRoot instance, hide this button's UIObjects while saving their
/// states, and open the matching page. The saved states live in static lists shared by all
/// instances, so a close button restores whatever the last open button hid.
/// </summary>
public class Store_OpenItemMallUI : UnityEngine.MonoBehaviour {


		/// <summary>
		/// Paired by index: enableTmp[i] is objectTmp[i]'s active state before it was hidden.
		/// </summary>
		public static System.Collections.Generic.List<UnityEngine.GameObject> objectTmp = new System.Collections.Generic.List<UnityEngine.GameObject>();
		public static System.Collections.Generic.List<System.Boolean> enableTmp = new System.Collections.Generic.List<System.Boolean>();

	public enum OpenStoreType{
		DiamondStore, MoneyStore, StrengthItemStore, ActionPointStore, CloseStoreUI, LimitedStore
	}

	public OpenStoreType openType;
		public UnityEngine.GameObject[] UIObjects;

		/// <summary>
		/// The LimitedStore button hides itself when its function switch is 0 or no limited-store
		/// GUID exists.
		/// </summary>
		void Start () {
			// 若功能未開啟 或 沒有限時商店
			if(GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_37) == 0 || SWDApplication.instance.shoppingMallSystem.GetLimitedStoreGUID() == 0)
			{
				if(openType == OpenStoreType.LimitedStore)
				{
					this.gameObject.SetActive(false); // 一開始把特賣清單按鈕給隱藏
				}
			}
		}
	
	public void OnClick() {
		if(openType == OpenStoreType.DiamondStore){	//載入遊戲內儲值畫面
			SWDApplication.instance.tempDataSystem.callPayment();
			UnityEngine.Debug.LogWarning ("Warning:開啟遊戲儲值頁面!");
			return ;
		}

                if (openType == OpenStoreType.CloseStoreUI)	// 直接關閉商店
                {
			if(SWDApplication.instance.shoppingMallSystem.openByActBulletin)
			{
				SWDApplication.instance.shoppingMallSystem.openByActBulletin = false;
				UI_MainButtonControl.instance.Switch_1(true);
				return;
			}

                        LoadObjectEnableStatus();
                        return;
                }

		UnityEngine.GameObject closeStoreMenu = UnityEngine.GameObject.Find("StoreMenu");
		if(closeStoreMenu != null) {
			UnityEngine.Object.DestroyObject(closeStoreMenu);
		}

		UnityEngine.GameObject storeMenuPrefab = ResourceManager.Instance.GetGameObjectPrefab("StoreMenuRoot");
		if (storeMenuPrefab == null) {
			return ;
		}
		UnityEngine.GameObject storeMenu = UnityEngine.Object.Instantiate(storeMenuPrefab) as UnityEngine.GameObject;
		storeMenu.name = "StoreMenu";
		Store_Manager storeManager = storeMenu.GetComponent<Store_Manager>();
		if(storeManager != null) {
			switch(openType) {
				case OpenStoreType.DiamondStore:
						SaveObjectEnableStatus();
					storeManager.OpenDiamondPage();
					break;
				case OpenStoreType.MoneyStore:
						SaveObjectEnableStatus();
					storeManager.OpenMoneyPage();
					break;
				case OpenStoreType.StrengthItemStore:
						SaveObjectEnableStatus();
					storeManager.OpenStrengthItemPage();
					break;
				case OpenStoreType.ActionPointStore:
						SaveObjectEnableStatus();
					storeManager.OpenActionPointPage();
					break;
				case OpenStoreType.LimitedStore:
					SaveObjectEnableStatus();
					storeManager.OpenLimitedStorePage();
					break;
				case OpenStoreType.CloseStoreUI:
					break;
			}
		}
	}
	/// <summary>
	/// Replaces both lists, so only the most recently saved set can be restored.
	/// </summary>
	private void SaveObjectEnableStatus()
	{
		objectTmp = new System.Collections.Generic.List<UnityEngine.GameObject>();
		enableTmp = new System.Collections.Generic.List<System.Boolean>();
		if(UIObjects != null)
			foreach(UnityEngine.GameObject obj_tmp in UIObjects)
			{
				if(obj_tmp != null)
				{
					objectTmp.Add(obj_tmp);
					enableTmp.Add(obj_tmp.activeSelf);
					obj_tmp.SetActive(false);
				}
			}
	}

	/// <summary>
	/// Restores each saved state and skips destroyed objects; the lists aren't cleared, so a second
	/// close applies the same states again.
	/// </summary>
	private void LoadObjectEnableStatus()
	{
		for( int i =0;i< objectTmp.Count;i++)
		{
			if (null != objectTmp[i])
				objectTmp[i].SetActive( enableTmp[i] ) ;
		}
	}
}
