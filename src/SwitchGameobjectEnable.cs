/*
 * Sets the listed objects inactive, then the other list active, skipping null entries. Because
 * disabling comes first, an object in both arrays ends up active.
 */
using UnityEngine;

/// <summary>
/// 按鈕切換物件: 點擊時關閉 disableObjects, 再開啟 enableObjects
/// </summary>
public class SwitchGameobjectEnable : MonoBehaviour {

	public GameObject[] enableObjects = new GameObject[0];
	public GameObject[] disableObjects = new GameObject[0];

	void OnClick () {
		for (int i = 0; i < disableObjects.Length; i++) {
			if (disableObjects[i] != null)
				disableObjects[i].SetActive (false);
		}
		for (int i = 0; i < enableObjects.Length; i++) {
			if (enableObjects[i] != null)
				enableObjects[i].SetActive (true);
		}
	}

	/// <summary>
	/// 由程式觸發點擊
	/// </summary>
	public void ActiveOnClick () {
		OnClick ();
	}
}
