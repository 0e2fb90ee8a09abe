/*
 * Drives the loading overlay text every frame: download progress, database-load percentage, or,
 * when neither is shown and the loading image is up, a rotating random tip. The Show and Hide
 * pairs set these modes and toggle progressUI.
 */
using UnityEngine;

/// <summary>
/// 更新進度
/// </summary>
public class PatchProgress : MonoBehaviour {
	
	public GameObject progressUI;
	public UILabel progressPercent;
    public UILabel totalProgress;
	
	private bool isShowProgress;
    private bool isShowDBFProgress;


	// Use this for initialization
	void Start () {
		
	}

    void Update() {
        if (isShowProgress) {
		    progressPercent.text = SWDApplication.instance.patchSystem.GetDBFDownloadProgress();
        }

        if (isShowDBFProgress)
        {
            if (!Application.loadedLevelName.Equals("Star_Logo"))
            {
                // Loaded over total tables, truncated and capped at 100, e.g. 37 of 120 gives 30.
                // The logo scene shows nothing, and the login scenes use a different sentence.
                float percent = (float)GameDataDB.CurrentLoadDBF / (float)GameDataDB.MaxLoadDBF;
                int perc = (int)(percent * 100);
                if (perc > 100)
                {
                    perc = 100;
                }
                string text = string.Format(SentenceManager.GetSystemSentence(1033), perc);
                if (Application.loadedLevelName.Equals("Star_Login"))
                {
                    text = string.Format(SentenceManager.GetSystemSentence(1031), perc);
                }
                else if (Application.loadedLevelName.Equals("Star_LoginCN"))
                {
                    text = string.Format(SentenceManager.GetSystemSentence(1031), perc);
                }
                progressPercent.text = text;
            }
            else
            {
                progressPercent.text = string.Empty;
            }
        }

        if (!isShowProgress && !isShowDBFProgress && SWDApplication.instance.LoadingImage.activeSelf)
        {
            // Advances by 1/60 per frame rather than by elapsed time, so reaching 3 takes 180
            // frames. The tip ID comes from Range(1601, 1640), whose upper bound is exclusive for
            // ints.
            tipTimer += 1f / 60f;
            if (tipTimer >= 3)
            {
                progressUI.SetActive(true);
                tipTimer = 0;
                S_Sentence_Tmp tip = GameDataDB.SentenceDB.GetData(Random.Range(1601, 1640));
                if (tip != null)                
                    progressPercent.text = tip.Sentence;                
                else
                    progressPercent.text = string.Empty;
            }

        }
        else if (!isShowProgress && !isShowDBFProgress && !SWDApplication.instance.LoadingImage.activeSelf)
        {
            // Holding the timer at 3 makes a tip appear on the first frame the loading image
            // becomes active.
            tipTimer = 3; // 反覆
            if (progressUI.activeSelf)
            {
                progressUI.SetActive(false);
            }
        }
    }

    float tipTimer = 3;

	public void ShowPercent(){
		isShowProgress = true;
		progressUI.SetActive(true);
	}	
	
	public void HidePercent(){
		isShowProgress = false;
		progressUI.SetActive(false);
	}


    public void ShowLoadDBFProgress() {
        isShowDBFProgress = true;
        progressUI.SetActive(true);
    }

    public void HIdeLoadDBFProgress() {
        isShowDBFProgress = false;
        progressUI.SetActive(false);
    }
}
