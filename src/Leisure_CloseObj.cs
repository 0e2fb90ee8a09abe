/*
 * Hides the assigned object when clicked; ActiveOnClick does the same from code and then clears
 * the static instance.
 */
using UnityEngine;

public class Leisure_CloseObj : MonoBehaviour {

	public static Leisure_CloseObj instance { get; private set; }

	[SerializeField]
	private GameObject closeObj;

	void OnEnable () {
		instance = this;
	}
	void OnClick () {
		closeObj.SetActive (false);
	}
	public void ActiveOnClick () {
		OnClick ();
		instance = null;
	}
}
