/*
 * Shows a frame rate in the top-right corner, averaged over and refreshed every updateInterval
 * seconds.
 */
using UnityEngine;

public class M_ShowFPS : MonoBehaviour {
    private float accum = 0f;
    private int frames = 0;
    public float updateInterval = 0.5f;
    private float timeleft;
    private string fps;
	// Use this for initialization
	void Start () {
        timeleft = updateInterval;
    }
	
	// Update is called once per frame
	void Update () {
        timeleft -= Time.deltaTime;
        // Adds each frame's instantaneous rate, scaled by timeScale; e.g. frames of 0.02 and 0.025
        // seconds average to (50+40)/2 = 45.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        if (timeleft <= 0.0) {
            fps = string.Empty + (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
	}
    void OnGUI() {        
        // fps is null before the first interval ends, so only "FPS " shows at first.
        GUI.Label(new Rect(Screen.width - 70, 0, 70, 20), "FPS " + fps);
    }
}
