/*
 * Switches the monitor between an NPC sprite and a player object, keeping one active; showing the
 * NPC clears its sprite name.
 */
using UnityEngine;

public class MonitorControl : MonoBehaviour {

    public UISprite NPC;
    public GameObject Player;
	// Use this for initialization
	void Start () {
	
	}

    public void ShowNPCGetAward(int guid) {
        NPC.spriteName = string.Empty;
        NPC.gameObject.SetActive(true);
        Player.SetActive(false);
    }

    public void ShowPlayerGetAward() {
        Player.SetActive(true);
        NPC.gameObject.SetActive(false);
    }
}
