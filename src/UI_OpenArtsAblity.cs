/*
 * Holds three inspector-set GameObject references and has no behaviour of its own.
 */
using UnityEngine;

public class UI_OpenArtsAblity : MonoBehaviour {

	public GameObject artsInfo;			//藝能資訊面版
	public GameObject artsStatus;		//藝能概況面板
	public GameObject returnButton;		//返回按鈕
}
