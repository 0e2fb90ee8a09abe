/*
 * Holds a return-button reference and a dialogue flag for incident checking.
 */
using UnityEngine;

public class Incident_Check : MonoBehaviour {

	/// <summary>
	/// 有回傳就不檢查
	/// </summary>
	[SerializeField] UI_ReturnButtonEvent	uiReturn = null;

	bool	hasDialogue		= false;
}
