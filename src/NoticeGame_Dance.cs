/*
 * Opens the dance mini-game the same way. It creates the Core, FieldCamera and NoticeGameUI
 * objects, gives the camera to ControlAssistant, and after 0.5 seconds plays the level for the
 * notice's StageID, hiding PlayerStatus and the avatar. Unload destroys everything recorded in
 * m_DestroyGOs and reactivates PlayerStatus.
 */
using System.Collections.Generic;
using UnityEngine;

public class NoticeGame_Dance : INoticeGame {
	private List<GameObject> m_DestroyGOs;
	private GameObject m_RootGO;

	public NoticeGame_Dance() {
		type = ENUM_SavvyType.ENUM_SavvyType_Dance;
	}
	
	// 進入小遊戲

	#region implemented abstract members of INoticeGame

	public override void OpenGame(int workGuid, GameStageSystem.OnStageFinished onFinished) {
		S_Notice_Tmp noticeData = GameDataDB.NoticeDB.GetData(workGuid);

		m_DestroyGOs = new List<GameObject>();

		GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("Core");
		GameObject go = Object.Instantiate(prefab) as GameObject;
		m_DestroyGOs.Add(go);

		prefab = ResourceManager.Instance.GetGameObjectPrefab("FieldCamera");
		go = Object.Instantiate(prefab) as GameObject;
		ControlAssistant.main.SetCamera(go.GetComponent<Camera>());
		m_DestroyGOs.Add(go);

		prefab = ResourceManager.Instance.GetGameObjectPrefab("NoticeGameUI");
		go = Object.Instantiate(prefab) as GameObject;
		m_DestroyGOs.Add(go);
		
		// The level launch and the hiding of PlayerStatus happen only after the coroutine's
		// half-second wait.
		SWDApplication.instance.StartCoroutine(Test(noticeData.StageID, onFinished));
	}
	
	private System.Collections.IEnumerator Test(int stageID, GameStageSystem.OnStageFinished onFinished) {
		yield return new WaitForSeconds(0.5f);
		LevelButton.PlayLevel(stageID, onFinished);
		
		GameObject testGO = GameObject.Find("WorkListWqrkUI");
		m_RootGO = GameObject.Find("PlayerStatus");
		if( m_RootGO != null ) {
			m_RootGO.SetActive(false);
		}
		SWDApplication.instance.avatarSystem.SetAvatarActive(false);
	}
	
	public override void Unload () {
		if( m_DestroyGOs != null ) {
			for( int i = 0; i < m_DestroyGOs.Count; ++i ) {
				GameObject.Destroy(m_DestroyGOs[i]);
			}
			// Nulling the list makes a repeated Unload skip the destroy loop.
			m_DestroyGOs = null;
		}
		if( m_RootGO != null ) {
			m_RootGO.SetActive(true);
		}
	}

	#endregion
}
