using UnityEngine;

public class MyDebugTool : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Logs each time the object is enabled.
	/// </summary>
	void OnEnable()
	{
		Debug.Log("OnEnable");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
