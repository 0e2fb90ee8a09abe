/*
 * Builds the explore screen's scene list from the scene table, lets the player start an
 * exploration from a scene box, and shows the reward that comes back. OpenUI rebuilds the list
 * through CreateList, which filters and sorts the scenes, then clones scenePrefab into one
 * Explore_SceneBox per visible scene and points each box's onClick at OnClickScene. OnClickScene
 * stores the clicked box in currSceneGuid, checks level, story flag and action cost, then sends
 * the explore request. SetGetMessage fills the result panel, refreshes the stored box's progress
 * and starts ExploreShowResult to reveal the avatar and buttons in stages. OnClickAgain and
 * OnClickSure close that panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Explore_UIManager : MonoBehaviour {

	[SerializeField] GameObject listManagerGO;
	[SerializeField] GameObject getItemGO;
	[SerializeField] GameObject scenePrefab;

	List<Explore_SceneBox> scenes;

	[SerializeField] UILabel uiLabScene;
	[SerializeField] UISprite uiSprSceneBg;
	[SerializeField] UILabel uiLabPressure;
	[SerializeField] UISprite uiSprGetICON;
	[SerializeField] UILabel uiLabGetMessage;

	[SerializeField] GameObject[] enableObjects;
	[SerializeField] UIAtlas publicAt;


	/// <summary>
	/// Box of the last clicked scene, read by SetGetMessage to refresh progress and by OnClickAgain
	/// to repeat the exploration.
	/// </summary>
	Explore_SceneBox currSceneGuid;

	#region Method

	// 打開探索介面
	public void OpenUI ()
	{
		// 產生按鈕
		CreateList();

		if (null != listManagerGO) {
			listManagerGO.SetActive(true);
		}
	}

	// 關閉介面
	public void OnClickReturn ()
	{
		SWDApplication.instance.exploreSystem.CloseUI();
	}

	// 產生清單
	private void CreateList ()
	{
		// Destroys the boxes from the previous build, so reopening doesn't stack duplicates under
		// the prefab's parent.
		ClearList();

		// Without a template nothing is built, and scenes stays null after ClearList.
		if (null == scenePrefab) {
			return;
		}

		scenes = new List<Explore_SceneBox>();

		// Resets the ordered cursor before the loop pulls iDataSize records one after another with
		// GetDataByOrder.
		GameDataDB.SceneDB.ResetByOrder();
		int iDataSize = GameDataDB.SceneDB.GetDataSize();

		List<S_Scene_Tmp> sortList = new List<S_Scene_Tmp>();

		for (int i = 0; i < iDataSize; i++) {

			S_Scene_Tmp tmp = GameDataDB.SceneDB.GetDataByOrder();

			// Scenes with ExploreGUID 0 are dropped before sorting.
			if (tmp.ExploreGUID == 0) {
				continue;
			}
			sortList.Add(tmp);
		}

		sortList.Sort(delegate (S_Scene_Tmp x, S_Scene_Tmp y) {
			// Ascending by SceneLv, with ties broken by CostAP: (Lv5, AP10), (Lv3, AP20) and (Lv3,
			// AP8) come out as (3,8), (3,20), (5,10).
			return x.SceneLv.CompareTo(y.SceneLv) != 0 ? x.SceneLv.CompareTo(y.SceneLv) : x.CostAP.CompareTo(y.CostAP);
		});

		for (int j = 0; j < sortList.Count; j++) {

			S_Scene_Tmp tmp = sortList[j];

			S_SceneExplore_Tmp exploreTmp = GameDataDB.SceneExploreDB.GetData(tmp.ExploreGUID);

			if (null == exploreTmp) {
				continue;
			}

			// 等級不夠，東西放著不顯示
			if (SWDApplication.instance.roleSystem.GetRole_Level() < tmp.SceneLv) {
				continue;
			}

			if (tmp.EventFlag > 0) {
				// 劇情沒事件，東西也放著不顯示
				if (! SWDApplication.instance.roleSystem.GetRole_EventFlag(tmp.EventFlag)) {
					continue;
				}
			}

			GameObject go = Instantiate(scenePrefab) as GameObject;
			go.transform.parent = scenePrefab.transform.parent;
			// Setting parent keeps world scale, so localScale is reset to one under the new
			// parent.
			go.transform.localScale = Vector3.one;
			go.SetActive(true);

			Explore_SceneBox scene = go.GetComponent<Explore_SceneBox>();
			if (null == scene) {
				// A prefab without Explore_SceneBox ends the whole build here, so later scenes in
				// sortList get no box.
				Destroy(go);
				return;
			}

			scenes.Add(scene);

			scene.guid = tmp.GUID;

			// 第一次探索, 異常事件1
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(116)) {
				UserGuide_Trigger ugt = go.GetComponent<UserGuide_Trigger>();
				if (null != ugt) {
					ugt.TrigUserGuide(true);
				}
			}
			
			string atlasPath = "Explore_Scene";
			UIAtlas ui = ResourceManager.Instance.GetUI(atlasPath);

			// Every box uses the Explore_Scene atlas, and the sprite name comes from the scene
			// GUID: GUID 12 gives BaseMap_Scene_Small_12.
			atlasPath = "BaseMap_Scene_Small_" + scene.guid;
			scene.SetPicture(atlasPath, ui);

			scene.SetSceneName(tmp.Name);
			scene.SetCostAP(tmp.CostAP);

			// 等級不夠
			if (SWDApplication.instance.roleSystem.GetRole_Level() < tmp.SceneLv) {
				// Matches the filter above: the button is disabled when the role's level is below
				// SceneLv or a required story flag is unset.
				scene.SetButtonStatus(false);
			} else if (tmp.EventFlag > 0) {
				// 劇情沒事件
				if (! SWDApplication.instance.roleSystem.GetRole_EventFlag(tmp.EventFlag)) {
					scene.SetButtonStatus(false);
				} else {
					scene.SetButtonStatus(true);
				}
			} else {
				// 等級有達到
				scene.SetButtonStatus(true);
			}

			// Explore value 30 with MaxExploreValue 120 gives 0.25, shown as 25; values above the
			// maximum clamp to 100.
			float prop = SWDApplication.instance.roleSystem.GetExploreData(tmp.GUID) / (float)tmp.MaxExploreValue;
			prop = Mathf.Clamp01(prop) * 100f;

			scene.SetExploreProp(
				string.Format(
					SentenceManager.GetSystemSentence(9051),
					Mathf.RoundToInt(prop)));

			scene.onClick = OnClickScene;

			int[] npcGUIDs = new int[5];

			npcGUIDs[0] = tmp.NpcGUID_0;
			npcGUIDs[1] = tmp.NpcGUID_1;
			npcGUIDs[2] = tmp.NpcGUID_2;
			npcGUIDs[3] = tmp.NpcGUID_3;
			npcGUIDs[4] = tmp.NpcGUID_4;

			scene.SetNPCInformation(npcGUIDs);
		}
	}

	// 清除清單
	private void ClearList ()
	{
		if (null == scenes) {
			return;
		}

		// Destroys each box's GameObject, then drops the list; the next CreateList allocates a
		// fresh one.
		for (int i = 0; i < scenes.Count; i++) {

			if (null != scenes[i]) {
				Destroy(scenes[i].gameObject);
			}

			scenes[i] = null;
		}

		scenes = null;
	}

	// 點擊場景
	private void OnClickScene (Explore_SceneBox box)
	{
		// Stored before any check, so a box that fails a check still becomes the one OnClickAgain
		// repeats.
		currSceneGuid = box;

		if (null == box) {
			return;
		}

		int sceneGuid = box.guid;

		S_Scene_Tmp sceneTmp = GameDataDB.SceneDB.GetData(sceneGuid);

		if (null == sceneTmp) {
			return;
		}

		// 等級不夠
		if (SWDApplication.instance.roleSystem.GetRole_Level() < sceneTmp.SceneLv) {
			// Level and flag are checked again at click time against current role data, and a
			// confirm window names the condition that failed.
			SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Explore_ExploreFail_Level);
			return;
		}

		if (sceneTmp.EventFlag > 0) {
			// 劇情沒事件
			if (! SWDApplication.instance.roleSystem.GetRole_EventFlag(sceneTmp.EventFlag)) {
				SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Explore_ExploreFail_EventFlag);
				return;
			}
		}

		// 花費行動力探索
		if (! SWDApplication.instance.shoppingMallSystem.CheckCostItem(-3, sceneTmp.CostAP)) {
			// When CheckCostItem returns false for the scene's CostAP, no request is sent.
			return;
		}

		// 開始探索(送封包)
		JsonSlot_Explore.Explore(sceneGuid);
	}

	// 更新獲得物資訊
	// type: ENUM_ExploreRewardType, 類型
	// count: 金額, 寶石數量, ItemGUID, ArtistFriendlyGUID
	public void SetGetMessage (ENUM_ExploreRewardType type, int count, int changePressure)
	{
		// 暫時先全部關閉
		for (int i = 0; i < enableObjects.Length; i++) {
			// Hides every staged result object; ExploreShowResult turns them back on in order.
			enableObjects[i].SetActive(false);
		}

		// None and Artis only log and return, so the result panel stays hidden and no progress
		// refresh runs.
		if (type == ENUM_ExploreRewardType.ENUM_ExploreRewardType_None) {
			SWDApplication.UniWarningDebug("啥都沒有");
			return;
		}
		
		if (type == ENUM_ExploreRewardType.ENUM_ExploreRewardType_Artis) {
			SWDApplication.UniWarningDebug("藝人:" + count);
			return;
		}

		string sGain = string.Empty;

		switch (type) {
			case ENUM_ExploreRewardType.ENUM_ExploreRewardType_Money:

				sGain = SentenceManager.GetSystemSentence(4); // 金錢
				
				if (null != uiSprGetICON) {
					uiSprGetICON.atlas = publicAt;
					uiSprGetICON.spriteName = "Icon_Money";
				}

				if (null != uiLabGetMessage) {
					uiLabGetMessage.text = string.Format(SentenceManager.GetSystemSentence(9052), sGain, count);
				}
				break;

			case ENUM_ExploreRewardType.ENUM_ExploreRewardType_Diamond:

				sGain = SentenceManager.GetSystemSentence(5); // 鑽石

				if (null != uiSprGetICON) {
					uiSprGetICON.atlas = publicAt;
					uiSprGetICON.spriteName = "Icon_Gem";
				}

				if (null != uiLabGetMessage) {
					uiLabGetMessage.text = string.Format(SentenceManager.GetSystemSentence(9052), sGain, count);
				}
				break;

			case ENUM_ExploreRewardType.ENUM_ExploreRewardType_Item:

				// For Item rewards count carries the item GUID, and an unknown GUID returns before
				// the panel opens.
				S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(count);

				if (null == itemTmp) {
					return;
				}

				sGain = itemTmp.Name;

				UIAtlas ui = GetUIAtlas(itemTmp.IconAtlas);

				if (null != uiSprGetICON) {
					// If the item's atlas can't be loaded, the sprite name is still applied to
					// whatever atlas the icon already has.
					if (null != ui) {
						uiSprGetICON.atlas = ui;
					}
					uiSprGetICON.spriteName = itemTmp.IconSprite;
				}

				if (null != uiLabGetMessage) {
					uiLabGetMessage.text = string.Format(SentenceManager.GetSystemSentence(9053), sGain);
				}
				break;
		}

		if (null != currSceneGuid) {
			S_Scene_Tmp sceneTmp = GameDataDB.SceneDB.GetData(currSceneGuid.guid);

			// Same percent formula as CreateList, rerun with the role's updated explore value for
			// the stored scene.
			float prop = SWDApplication.instance.roleSystem.GetExploreData(currSceneGuid.guid) / (float)sceneTmp.MaxExploreValue;
			prop = Mathf.Clamp01(prop) * 100f;

			currSceneGuid.SetExploreProp(
				string.Format(
					SentenceManager.GetSystemSentence(9051),
					Mathf.RoundToInt(prop)));

			uiLabScene.text = sceneTmp.Name;

			// 背景圖
			string atlasPath = "Explore_Scene";
			UIAtlas ui = ResourceManager.Instance.GetUI(atlasPath);
			if (null != ui) {
				uiSprSceneBg.atlas = ui;
				uiSprSceneBg.spriteName = "BaseMap_Scene_Small_" + sceneTmp.GetGUID().ToString();
			}
		}

		// Shows the pressure change beside the role's total pressure, e.g. "5 = 42".
		uiLabPressure.text = changePressure.ToString() + " = " + SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure).ToString();

		if (null != getItemGO) {
			getItemGO.SetActive(true);
		}

		StartCoroutine(ExploreShowResult(changePressure));
	}

	// 0.5秒後開啟角色
	// 停3秒
	// 設定鼓掌
	// 有壓力變化時開啟壓力值，停1秒
	// 打開按鍵
	IEnumerator ExploreShowResult (int iChangePressure)
	{
		// Timeline: avatar at 0.5 s, cheer model at 3.5 s, then enableObjects[0] and a 1 s pause
		// only when pressure changed, then enableObjects[1] and [2]; the array needs at least
		// three entries.
		yield return new WaitForSeconds(0.5f);

		SWDApplication.instance.avatarSystem.SetWorkAvatarEnable(true);

		yield return new WaitForSeconds(3f);

		SWDApplication.instance.avatarSystem.ChangeWorkModel(
			ENUM_WorkModelType.ENUM_WorkModelType_LeisureDress,
			"108_cheer");     // 設定鼓掌

		if (0 != iChangePressure) {
			enableObjects[0].SetActive(true);
			yield return new WaitForSeconds(1f);
		}

		enableObjects[1].SetActive(true);
		enableObjects[2].SetActive(true);
	}

	// 取得圖集
	private UIAtlas GetUIAtlas (string path)
	{
		return ResourceManager.Instance.GetUI(path);
	}

	// 再次探索
	public void OnClickAgain ()
	{
		if (null != getItemGO) {
			getItemGO.SetActive(false);
		}

		// Hides the avatar shown by ExploreShowResult before re-running OnClickScene, which
		// repeats every check and pays the cost again.
		SWDApplication.instance.avatarSystem.SetWorkAvatarEnable(false);

		if (null != currSceneGuid) {
			OnClickScene(currSceneGuid);
		}
	}

	// 確認
	public void OnClickSure ()
	{
		if (null != getItemGO) {
			getItemGO.SetActive(false);
		}

		SWDApplication.instance.avatarSystem.SetWorkAvatarEnable(false);
	}

	#endregion

}
