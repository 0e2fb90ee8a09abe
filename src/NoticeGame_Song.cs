/*
 * Opens the song mini-game by instantiating its prefab and passing the work GUID and finish
 * callback to its IGameSystem's OpenSystem, then deactivates PlayerStatus. Unload only reactivates
 * PlayerStatus.
 */
using UnityEngine;

public class NoticeGame_Song : INoticeGame {
	private GameObject m_RootGO;

	public NoticeGame_Song() {
		type = ENUM_SavvyType.ENUM_SavvyType_Song;
	}
	
	// 進入小遊戲

	#region implemented abstract members of INoticeGame

	public override void OpenGame(int workGuid, GameStageSystem.OnStageFinished onFinished) {
		GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("NoticeGame_Song");
		GameObject go = Object.Instantiate(prefab) as GameObject;
		IGameSystem docSys = go.GetComponent<IGameSystem>();
		docSys.OpenSystem(workGuid, onFinished);
		
		m_RootGO = GameObject.Find("PlayerStatus");
		if( m_RootGO != null ) {
			m_RootGO.SetActive(false);
		}
	}
	
	public override void Unload () {
		if( m_RootGO != null ) {
			m_RootGO.SetActive(true);
		}
	}

	#endregion
}
