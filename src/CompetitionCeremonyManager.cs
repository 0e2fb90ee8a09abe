/*
 * Runs a timed award ceremony as a chain of coroutines. Start launches it with default GUIDs.
 * StartAwardCeremony stores the award list and the per-award result flags. StartCeremony then
 * opens the curtains, plays the host's introduction and sets isStart. From then on, Update starts
 * one Ceremonying coroutine whenever none is running; each presents the award at awardCount and
 * advances it. When every entry is done, EndAwardCeremony shows the closing line and the close
 * button.
 */
using UnityEngine;
using System.Collections;
using JsonSlot_Package;

public class CompetitionCeremonyManager : MonoBehaviour {
    public UISprite baseMap;
    public UISprite ceremonyTitle;
    public UISprite awardTitle;
    public GameObject curtains;
    public GameObject closeBtn;
    public HostControl hostCtrl;
    public MonitorControl monitorCtrl;
    public SpeechControl speechCtrl;

    /// <summary>
    /// Default GUIDs and results used by Start. GetAward holds 1 where the player wins the award at
    /// the same index, and any other value where the NPC does.
    /// </summary>
    int[] AwardGUID = {401,402,403};
    int[] GetAward = new int[3];
    private CurtainsControl curtainCtrl;
    private S_ArtsAwardsList_Tmp awardListTmp;
    private int awardCount = 0;
    private bool isStart = false;
    private bool isCeremony = false;
    // Use this for initialization
    void Start () {
        StartAwardCeremony(AwardGUID,GetAward);
    }
	
	// Update is called once per frame
	void Update () {
	    // Update polls every frame, but Ceremonying sets isCeremony before its first yield, so
	    // only one presentation runs at a time.
	    if(isStart == true && isCeremony == false)
        {
            if(awardCount >= AwardGUID.Length)
            {
                // EndAwardCeremony clears isStart, so this branch runs once.
                EndAwardCeremony();
            }
            else
            {
                StartCoroutine(Ceremonying());
            }
        }
	}

    public void StartAwardCeremony(int[] sDBFID, int[] getAward)
    {
        // getAward must be at least as long as sDBFID, since both are indexed by awardCount.
        AwardGUID = sDBFID;
        GetAward = getAward;
        // Only the first GUID is checked here. If it has no list record, the ceremony never starts
        // and Update stays idle.
        awardListTmp = GameDataDB.ArtsAwardsListDB.GetData(AwardGUID[0]);
        if (awardListTmp == null)
        {
            return;
        }
        curtainCtrl = curtains.GetComponent<CurtainsControl>();
        
        StartCoroutine(StartCeremony());
    }

    /// <summary>
    /// Fixed two-second gaps: title hidden and curtains opened, then the intro speech, then the
    /// speech hidden and the award loop allowed to start.
    /// </summary>
    IEnumerator StartCeremony()
    {
        //Title書法題字出現
        yield return new WaitForSeconds(2.0f);
        ceremonyTitle.enabled = false;
        //布幕打開
        curtainCtrl.OpenCurtains();
        //主持人介紹開始頒獎
        yield return new WaitForSeconds(2.0f);
        ShowHostSpeech(SentenceManager.GetSystemSentence(36305), SentenceManager.GetSystemSentence(36306));

        yield return new WaitForSeconds(2.0f);
        HideSpeech();
        isStart = true;
    }

    /// <summary>
    /// Presents one award in timed steps: intro with the award type name, then the title shown.
    /// Next the curtains close while the monitor shows the winner, then reopen. The host then
    /// announces the winner and the winner speaks. Finally awardCount advances and isCeremony
    /// clears after two more seconds.
    /// </summary>
    IEnumerator Ceremonying()
    {
        //偵測下一個是哪一個獎牌，重新設定典禮的場景

        isCeremony = true;
        SetBaseMapTexture();
        SetupHostStageAndHost();
        SetAwardCeremonyTitle();
        SetAwardCeremonyBGM();

        awardListTmp = GameDataDB.ArtsAwardsListDB.GetData(AwardGUID[awardCount]);
        // An entry without a list record is skipped at once: awardCount advances and the next
        // frame moves on to the following entry.
        if (awardListTmp == null)
        {
            awardCount++;
            isCeremony = false;
            yield break;
        }
        yield return new WaitForSeconds(2.0f);

        //主持人介紹開始頒獎
        S_ArtsAwardsType_Tmp awardTypeTmp = GameDataDB.ArtsAwardsTypeDB.GetData(awardListTmp.AwardsType);
        if(awardTypeTmp != null)
        {
            // If the type record is missing, the intro speech is not shown but the sequence
            // continues.
            ShowHostSpeech(SentenceManager.GetSystemSentence(36305), SentenceManager.GetSystemSentence(36307) + awardTypeTmp.AwardsName);
        }

        //頒獎類別影片出現
        yield return new WaitForSeconds(2.0f);
        ShowAwardTitle(awardListTmp.AwardsType);

        //等候播放影片結束
        ShowHostSpeech(SentenceManager.GetSystemSentence(36305), SentenceManager.GetSystemSentence(36308));
        SetAwardCeremonyBGM();
        yield return new WaitForSeconds(2.0f);

        //頒獎典禮相關布幕關掉
        curtainCtrl.CloseCurtains();
        HideSpeech();
        HideAwardTitle();
        // Only the value 1 counts as a player win; any other value shows the list record's first
        // NPC.
        if (GetAward[awardCount] == 1)
        {
            monitorCtrl.ShowPlayerGetAward();
        }
        else
        {
            monitorCtrl.ShowNPCGetAward(awardListTmp.NPC1);
        }

        //布幕打開
        yield return new WaitForSeconds(3.0f);
        curtainCtrl.OpenCurtains();

        //小玩家或是NPC頒獎
        yield return new WaitForSeconds(3.0f);
        if (GetAward[awardCount] == 1)
        {
            ShowHostSpeech(SentenceManager.GetSystemSentence(36305), SentenceManager.GetSystemSentence(36308) + SWDApplication.instance.roleSystem.GetRoleName());
        }
        else
        {
            ShowHostSpeech(SentenceManager.GetSystemSentence(36305), SentenceManager.GetSystemSentence(36308) + SentenceManager.GetSystemSentence(36309));
        }

        //小玩家領取獎盃說話
        yield return new WaitForSeconds(3.0f);
        if (GetAward[awardCount] == 1)
        {
            ShowHostSpeech(SWDApplication.instance.roleSystem.GetRoleName(), "YA…..");
        }
        else
        {
            ShowHostSpeech("NPC", "YA…..");
        }

        //一段時間結束頒獎
        yield return new WaitForSeconds(2.0f);
        HideSpeech();
        awardCount++;

        yield return new WaitForSeconds(2.0f);
        isCeremony = false;
    }

    public void SetBaseMapTexture()
    {
        SWDApplication.UniWarningDebug("更換頒獎典禮背景");
    }

    public void SetupHostStageAndHost()
    {
        SWDApplication.UniWarningDebug("主持人主持台&半身像");
    }

    public void SetAwardCeremonyTitle()
    {
        SWDApplication.UniWarningDebug("更換頒獎典禮標題");
    }

    public void SetAwardCeremonyBGM()
    {
        SWDApplication.UniWarningDebug("頒獎音樂");
    }

    public void ShowHostSpeech(string speaker,string content)
    {
        speechCtrl.SetSpeechContent(speaker, content);
    }

    public void HideSpeech()
    {
        speechCtrl.CloseSpeechObject();
    }

    public void ShowAwardTitle(int awardType)
    {
        awardTitle.enabled = true;
    }

    public void HideAwardTitle()
    {
        awardTitle.enabled = false;
    }

    public void EndAwardCeremony()
    {
        ShowHostSpeech(SentenceManager.GetSystemSentence(36305), SentenceManager.GetSystemSentence(36310));
        isStart = false;
        closeBtn.SetActive(true);
    }

}
