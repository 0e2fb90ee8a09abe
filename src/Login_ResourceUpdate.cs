/*
 * Runs the resource download screen during login. Start begins the download and shows a loading
 * tip. While the update is not done, Update mirrors the patch system's progress text and speed and
 * swaps the tip every 25 seconds of server time. It also eases a displayed progress value toward
 * the real one. Once the download has finished and the bar has caught up, it starts or completes
 * the SDK login depending on language and SDK type. It then hides the progress group and, outside
 * Simplified Chinese, turns needDisableObjects back on.
 */
using UnityEngine;

public class Login_ResourceUpdate : MonoBehaviour
{
    public GameObject nextView;
    public GameObject originalView;
    public GameObject updateProgressGroup;
    public GameObject[] needDisableObjects;

    //Display Update information
	public UIProgressBar loadProgress;
	public UILabel loadLabel;
    public UILabel loadFinishLabel;
    public UILabel loadSpeedLabel;
    public UILabel loadTipLable;
    public GameObject ysdkLoginSelect;

    /// <summary>
    /// Starts false, so Update runs the download branch from the first frame; OpenUpdate resets it
    /// to false.
    /// </summary>
    private bool updateDone;
    private float nowProgress;
    /// <summary>
    /// Value shown on the bar; it trails nowProgress and moves toward it a little each frame.
    /// </summary>
    private float prevProgress;
    /// <summary>
    /// True while prevProgress is still being moved toward nowProgress; the login step waits for
    /// this to go false.
    /// </summary>
    private bool progressUpdate = false;

    /// <summary>
    /// Server time after which the next tip shows. Until OpenUpdate sets it, it holds DateTime's
    /// default, which is already past.
    /// </summary>
    private System.DateTime updateTipDt;
    private float refreshTipTime = 25.0f;

    // Use this for initialization
    void Start()
    {
        // The login state is set before the download starts.
        SWDApplication.instance.tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_PatchStart;
        SWDApplication.instance.patchSystem.StartDownloadResourceData();

        //Tip Message
        if (SWDApplication.instance.gsScript.LoadUserPrefInt("ResourcePatchDone") == 0)
        {
            //First Time
            loadTipLable.text = SentenceManager.GetSystemSentence(1601);
        }
        else
        {
            //Others
            loadTipLable.text = SentenceManager.GetSystemSentence(Random.Range(1602, 1640));
        }

        // These stay hidden until the update is done; afterwards, outside Simplified Chinese,
        // Update re-enables them every frame.
        for (int i = 0; i < needDisableObjects.Length; i++)
        {
            needDisableObjects[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!updateDone)
        {
            if (!updateProgressGroup.activeSelf)
            {
                updateProgressGroup.SetActive(true);
            }

            nowProgress = SWDApplication.instance.patchSystem.GetProgressValue();

            // The animation starts only when the real value moves ahead of the shown one.
            if (nowProgress > prevProgress && !progressUpdate)
            {
                //Start Update The Progress Bar
                progressUpdate = true;
            }
            
            //Update Progress Status Label
            loadFinishLabel.text = SWDApplication.instance.patchSystem.GetProgressString();
            //Update Download Speed Label
            loadSpeedLabel.text = SWDApplication.instance.patchSystem.GetTotalSpeed();

            //Login Tip
            if (updateTipDt.Subtract(S_Tools.GetServerDateTime()).TotalSeconds <= 0)
            {
                // Random.Range with int arguments excludes the upper bound, so the tip comes from
                // 1602 to 1639.
                loadTipLable.text = SentenceManager.GetSystemSentence(Random.Range(1602, 1640));
                // The next tip is due refreshTipTime seconds of server time later.
                updateTipDt = S_Tools.GetServerDateTime().AddSeconds(refreshTipTime);
            }
            
            // Requiring progressUpdate to be false means the login step runs only after the bar
            // has caught up with the finished download.
            if (SWDApplication.instance.patchSystem.isDownloadResourceDone && !progressUpdate)
            {
                SWDApplication.UniWarningDebug("Login_ResourceUpdate");
                updateDone = true;

                // In Simplified Chinese the SDK login starts only for the three listed SDK types,
                // each under its own condition; any other SDK type falls through without it.
                if (SWDApplication.instance.language == LanguageType.SimplifiedChinese)
                {
                    switch (SWDApplication.instance.sdkType)
                    {
                        case ENUM_SDKType.ENUM_SDKType_quicksdk:
                            if (string.IsNullOrEmpty(SWDApplication.instance.tempDataSystem.strGuid) && SWDApplication.instance.tempDataSystem.closeAnnounce)
                            {
                                SDKLogin();
                            }
                            break;
                        case ENUM_SDKType.ENUM_SDKType_zq:
                            if (string.IsNullOrEmpty(SWDApplication.instance.tempDataSystem.strGuid) && SWDApplication.instance.tempDataSystem.closeAnnounce)
                            {
                                SDKLogin();
                            }

                            break;
                        case ENUM_SDKType.ENUM_SDKType_coolpad:
                            if (string.IsNullOrEmpty(SWDApplication.instance.tempDataSystem.strToken))
                            {
                                SDKLogin();
                            }
                            break;
                    
                    }

                    // With the announcement closed, SDKLoginSuccess receives the same two views in
                    // the same order SDKLogin uses, whether or not SDKLogin also ran above.
                    if (SWDApplication.instance.tempDataSystem.closeAnnounce)
                    {
                        GameObject[] views = new GameObject[] { originalView, nextView };

                        SWDApplication.instance.tempDataSystem.SDKLoginSuccess(views);
                    }
                }
                else
                {
                    // Other languages always start the SDK login once the download finishes.
                    SDKLogin();
                }
            } //end of resource patch
        }
        else
        {
            if (updateProgressGroup.activeSelf)
            {
                updateProgressGroup.SetActive(false);
            }

            if (SWDApplication.instance.language != LanguageType.SimplifiedChinese)
            {
                // Re-enabled on every frame while the update is done, not just once.
                for (int i = 0; i < needDisableObjects.Length; i++)
                {
                    needDisableObjects[i].SetActive(true);
                }
            }
        }

        if (progressUpdate) //Always Update Progress Bar
        {
            if (nowProgress > prevProgress)
            {
                //Use Delay Update
                if (nowProgress >= 1)
                {
                    // Once the download reports complete, the bar grows one unit per second
                    // instead of one tenth. If it passes 1.0, it is pushed just above nowProgress
                    // so the check below snaps it back.
                    prevProgress += Time.deltaTime;
                    if (prevProgress > 1.0f)
                    {
                        prevProgress = nowProgress + Time.deltaTime / 10.0f;
                    }
                }
                else
                {
                    // Example: with a deltaTime of 0.02, the shown value grows 0.002 per frame, so
                    // a gap of 0.05 closes in 25 frames.
                    prevProgress += (Time.deltaTime / 10.0f);
                }
            }

            // When the shown value overtakes the real one, it is clamped to it and the animation
            // stops until nowProgress moves ahead again.
            if (prevProgress > nowProgress)
            {
                prevProgress = nowProgress;
                progressUpdate = false;
            }
            
            //Update Progress Bar
            loadProgress.value = prevProgress;
            
            //Update Progress Status Label
            int loadProcess = (int)(prevProgress * 100);
            // The percentage is truncated and capped at 100; for example, 0.457 shows as 45%.
            if (loadProcess > 100)
            {
                loadProcess = 100;
            }
            
            loadLabel.text = loadProcess.ToString() + "%";
        }
    }

    /// <summary>
    /// Restarts the download branch and schedules the next tip 25 seconds after the current server
    /// time.
    /// </summary>
    public void OpenUpdate()
    {
        updateDone = false;
        updateTipDt = S_Tools.GetServerDateTime().AddSeconds(refreshTipTime);
    }

    public void YSDKQQLogin()
    {
        // Each YSDK entry sets the login type before starting the same SDK login.
        SWDApplication.instance.tempDataSystem.ysdkLoginType = ENUM_YSDKLoginType.ENUM_YSDKLoginType_QQ;
        SDKLogin();
    }

    public void YSDKWXLogin()
    {
        SWDApplication.instance.tempDataSystem.ysdkLoginType = ENUM_YSDKLoginType.ENUM_YSDKLoginType_WX;
        SDKLogin();
    }

    void SDKLogin()
    {
        // Passes originalView first, then nextView.
        GameObject[] views = new GameObject[] { originalView, nextView };

        SWDApplication.instance.tempDataSystem.callFBLogin(views);
    }
}
