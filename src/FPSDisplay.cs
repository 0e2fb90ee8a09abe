/*
 * Shows the average frame rate and the total allocated memory in MB on an NGUI label, refreshed
 * every updateInterval seconds and coloured red, yellow or green.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    public UILabel FPSText;

    private float accum = 0;
    private int frames = 0;
    private float timeleft;

    public float updateInterval = 0.5f;

    void Start()
    {
        if (!FPSText)
        {
            Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }

        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds each frame's instantaneous rate, scaled by timeScale. For example, three frames of
        // 0.02 s at timeScale 1 add 150 in total, so FPS = 150 / 3 = 50.
        accum += Time.timeScale / Time.deltaTime;
        frames++;

        if (timeleft <= 0.0) {
            // calculate
            float FPS = accum / frames;

            string format = System.String.Format("{0:F2} FPS", FPS);

			// Dividing by 1048576 (1024 × 1024) converts bytes to whole megabytes.
			int memSize = (int)(Profiler.GetTotalAllocatedMemory() / 1048576);

			FPSText.text = format + " memory : " + memSize;

			if (FPS < 10)
				FPSText.color = Color.red;
			else if (FPS < 30)
				FPSText.color = Color.yellow;
			else
				FPSText.color = Color.green;

            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
