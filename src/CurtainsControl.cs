/*
 * Plays a two-sided curtain flipbook by swapping sprite names on both curtain sprites, forward to
 * open and backward to close. Either public call rebuilds the name lists and the start state.
 * Update then advances one image each time the accumulated time reaches the frame interval.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurtainsControl : MonoBehaviour {
	public float frameRate;

    public UISprite curtainLeft;
    public UISprite curtainRight;

    public string leftPrefix;
    public string rightPrefix;

    public int textureQunatity;

	private bool isPlaying = false;
	private bool isReverse = false;
	private float fps;
	private float fpsCount = 0.0f;
    //0 ~ texture.Count -1
    private int imageIndex;

    private List<string> LeftImageName = new List<string>();
    private List<string> RightImageName = new List<string>();

	// Use this for initialization
	void Start () {
	
	}

    private void InitialController() {
        LeftImageName.Clear();
        RightImageName.Clear();
        // Names are the prefix plus a two-digit 1-based number: 7 gives "07", 12 gives "12".
        for (int i = 1; i <= textureQunatity; i++) {
            string sIndex = i.ToString();
            if (i < 10) {
                sIndex = "0" + i.ToString();
            }
            LeftImageName.Add(leftPrefix + sIndex);
            RightImageName.Add(rightPrefix + sIndex);
        }

        // Seconds per image, e.g. frameRate 20 gives 0.05.
        fps = 1 / frameRate;
    }
	
	// Update is called once per frame
	void Update () {
		if(isPlaying){
			// Time advances a fixed 1/60 per Update call, not by real elapsed time, so with
			// frameRate 30 an image changes about every second call.
			fpsCount += 1.0f / 60.0f;
            if (fpsCount >= fps) {
                if (isReverse)
                {
                    curtainLeft.spriteName = LeftImageName[imageIndex];
                    curtainRight.spriteName = RightImageName[imageIndex];
                    imageIndex--;
                    if (imageIndex < 0) {
                        isPlaying = false;
                    }
                }
                else
                {
                    curtainLeft.spriteName = LeftImageName[imageIndex];
                    curtainRight.spriteName = RightImageName[imageIndex];
                    imageIndex++;
                    // Opening stops after showing the last image, index textureQunatity-1; closing
                    // stops after showing index 0.
                    if (imageIndex >= textureQunatity)
                    {
                        isPlaying = false;
                    }
                }

                fpsCount = 0.0f;
                SWDApplication.UniWarningDebug("imageIndex : " + imageIndex);
            }
		}	
	}

    public void OpenCurtains() {
        InitialController();
        imageIndex = 0;
        isReverse = false;
        isPlaying = true;
    }

    public void CloseCurtains() {
        InitialController();
        imageIndex = LeftImageName.Count - 1;
        isReverse = true;
        isPlaying = true;
    }
}
