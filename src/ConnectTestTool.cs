using UnityEngine;

public class ConnectTestTool : MonoBehaviour {
	/// <summary>
	/// Handles a click with an empty body, so clicking has no effect.
	/// </summary>
	void OnClick () 
	{
	}
}
