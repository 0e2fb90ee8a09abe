using UnityEngine;

/// <summary>
/// Only holds the small and big host sprites for other code to set.
/// </summary>
public class HostControl : MonoBehaviour {

	public UISprite hostSmall;
    public UISprite hostBig;

	// Use this for initialization
	void Start () {
	
	}
}
