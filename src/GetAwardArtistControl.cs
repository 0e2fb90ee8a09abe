/*
 * Shows an artist sprite chosen by GUID and named "Artist_Normal_" plus the number, e.g. 12 gives
 * Artist_Normal_12.
 */
using UnityEngine;

public class GetAwardArtistControl : MonoBehaviour {

    public UISprite NPCSprite;

    // Use this for initialization
    void Start () {
	
	}

    public void SetNPCTexture(int guid) {
        NPCSprite.spriteName = "Artist_Normal_" + guid;
        NPCSprite.enabled = true;
    }

    public void ShowPlayerAvatar() {
    }
}
