/*
 * Entry point for the explore screen. It registers itself with the explore system and requests a
 * scene change when the button is pressed. Only when the system reports success after that press
 * does it build or reuse the explore UI, hiding the listed scene objects while the UI is open.
 * CloseUI reverses this and destroys the UI.
 */
using UnityEngine;

public class Explore_Entrance : MonoBehaviour
{
	#region SerializeField
	[SerializeField]
	private GameObject[]  disableGOs;
	#endregion

	private Transform  rootTrans;

	private Explore_UIManager  uiManager;

	/// <summary>
	/// Set by the button press, so a success report that no press preceded opens nothing.
	/// </summary>
	private bool m_Open = false;

	void Awake(){
		SWDApplication.instance.exploreSystem.entrance = this;
		rootTrans = transform;
	}

	public void OnClickExploreButton() {
		m_Open = true;
		JsonSlot_Schedule.EntryScene(306);
	}

	public void OnOpenUISuccess(bool success) {
		if(success) {
			if (m_Open) {
				// 開啟 UI
				m_Open = false;
				OpenUI();
			}
			
		}else{
			m_Open = false;
		}

	}
	
	private void OpenUI() {
        // Returns before any UI work, including the status UI switch below, when this function is
        // not unlocked.
        if (!SWDApplication.instance.questSystem.CheckMainQuestOpenFunction(ENUM_MainQuestOpenFunction.ENUM_MainQuestOpenFunction_11, 0))
		    return;

		// After CloseUI destroys the UI, Unity's null comparison treats the destroyed component as
		// null, so the next open instantiates a new copy.
		if (uiManager == null) {
			GameObject  tUIRes = ResourceManager.Instance.GetGameObjectPrefab("UIExploreScene");
			if(tUIRes == null) return;
			
			GameObject  tNewUI = GameObject.Instantiate(tUIRes) as GameObject;
			tNewUI.transform.parent = rootTrans;
			tNewUI.transform.localScale = Vector3.one;
			
			uiManager = tNewUI.GetComponent<Explore_UIManager>();
		}

		if (uiManager != null) {
			// 開啟探索UI
			OthersGOSwitch(false);
			uiManager.OpenUI();
		}

        // Runs even if the prefab lacked an Explore_UIManager.
        MapSystem.instance.mapTableSystem.StatusUISwitch(true);
	}
	
	// 被 Explore_UIManager 呼叫，關閉本身UI
	public void CloseUI() {
		OthersGOSwitch(true);
		
		if (uiManager != null) {
			GameObject.Destroy(uiManager.gameObject);
		}
		
		// 引導開啟角色
		SWDApplication.instance.mastersSystem.newsManager.ChangeWear();

        // 釋放額外使用的記憶體
        SWDApplication.ReleaseUnusedMemory();
	}
	
	private void OthersGOSwitch(bool sw) {
		if (disableGOs == null) {
			return ;
		}
		
		for (int i=0; i<disableGOs.Length; i++) {
			if (disableGOs[i] != null) {
				disableGOs[i].SetActive(sw);
			}
		}
	}
	
	// 被 Explore_UIManager 呼叫，設定探索獲得的物品
	public void SetGetMessage(ENUM_ExploreRewardType type, int count, int changePressure) {
		if (uiManager != null) {
			uiManager.SetGetMessage(type, count, changePressure);
		}
	}
}
