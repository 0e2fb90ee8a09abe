/*
 * Shows the date partner's portrait, favorability and speech, along with the chosen location and
 * gift. SetTargetInfo fades the portrait out over 0.5 s. The fade's finish callback, TargetChange,
 * swaps in the new portrait, updates favorability and fades back in. That fade's callback,
 * ShowSpeech, then shows the invite dialogue. loveDateTmp is kept between these steps.
 * ShowDateInfo separately fills the location and gift panels.
 */
using UnityEngine;

public class LoveDate_TargetInfo : MonoBehaviour
{
    //目標資訊母體
    public GameObject targetInfo = null;
    //目標形象
    public UISprite targetPortrait = null;
    //好感度
    public UIProgressBar favorableProgress = null;
    //好感度標籤
    public UILabel favorablePercent = null;
    //聊天
    public UILabel speech = null;

    //禮物與地圖資訊
    public GameObject dateInfo = null;
    //地圖資訊
    public LoveDate_MapItemInfo mapInfo = null;
    //禮物母體
    public LoveDate_GiftItemInfo giftInfo = null;

    /// <summary>
    /// This stores the last ID passed to SetTargetInfo, including IDs with no NpcLoveDate template.
    /// </summary>
    private int targetGUID;
    //目標的約會資訊
    private S_NpcLoveDate_Tmp loveDateTmp = null;

    [SerializeField]
    private UI_FavorabilityBar m_FavorabilityBar = null;

	void Start () 
    {
	
	}

    /// <summary>
    /// 設置目標的訊息
    /// </summary>
    /// <param name="targetID"></param>
    public void SetTargetInfo(int targetID)
    {
        targetGUID = targetID;
        loveDateTmp = GameDataDB.NpcLoveDateDB.GetData(targetGUID);
        if (loveDateTmp == null)
        {
            return;
        }
        targetInfo.SetActive(true);

        speech.gameObject.SetActive(false);
        // Any TweenColor still on the portrait is removed before a new one is added, so
        // GetComponent later finds the current tween.
        RemoveTweenColor();
        TweenColor tween = targetPortrait.gameObject.AddComponent<TweenColor>();
        tween.from = new Color(1, 1, 1, 1);
        tween.to = new Color(1, 1, 1, 0);
        tween.duration = 0.5f;
        tween.style = UITweener.Style.Once;
        // TargetChange runs only when the fade-out finishes, so the portrait swap happens while
        // the portrait is fully transparent.
        tween.AddOnFinished(TargetChange);
        tween.ResetToBeginning();
        tween.PlayForward();
    }

    void TargetChange()
    {
        // loveDateTmp was checked as non-null in SetTargetInfo, which is the only place that
        // schedules this callback.
        S_NpcData_Tmp targetTmp = GameDataDB.NpcDataDB.GetData(loveDateTmp.GUID);
        if (targetTmp == null)
        {
            return;
        }

        targetPortrait.atlas = ResourceManager.Instance.GetArtistPortrait("Npc_Normal_" + loveDateTmp.GUID);
        targetPortrait.spriteName = "Npc_Normal_" + loveDateTmp.GUID;

        //好感度計算顯示
        int favorableValue = SWDApplication.instance.roleSystem.GetFavorabilityValue(loveDateTmp.GUID);
        // The level is capped at the NPC's MaxFavorabilityLevel, and the value shown is clamped to
        // that level's next threshold. For example, a value of 350 against a threshold of 300
        // displays 300/300 with a full bar.
        int favorableLv = S_FavorabilityLevel_Tmp.GetLevel(favorableValue);
        favorableLv = Mathf.Min(favorableLv, targetTmp.MaxFavorabilityLevel);
        int favorableMax = S_FavorabilityLevel_Tmp.GetNextFavorabilityForLevel(favorableLv);
        int favorableShow = Mathf.Min(favorableValue, favorableMax);

        if (favorableProgress != null)
        {
            favorableProgress.value = (float)favorableShow / favorableMax;
        }
        if (favorablePercent != null)
        {
            favorablePercent.text = favorableShow+"/"+ favorableMax;
        }

        RemoveTweenColor();
        TweenColor tween = targetPortrait.gameObject.AddComponent<TweenColor>();
        tween.from = new Color(1, 1, 1, 0);
        tween.to = new Color(1, 1, 1, 1);
        tween.duration = 0.5f;
        tween.style = UITweener.Style.Once;
        tween.AddOnFinished(ShowSpeech);
        tween.ResetToBeginning();
        tween.PlayForward();

        // m_FavorabilityBar has no null check, unlike the progress bar and label above, so it must
        // be assigned.
        m_FavorabilityBar.SetValue(loveDateTmp.GUID);
    }
    
    /// <summary>
    /// 顯示說話
    /// </summary>
    void ShowSpeech()
    {
        if (loveDateTmp == null)
        {
            return;
        }

        //有收到約會邀請
        if (SWDApplication.instance.loveDateSystem.npcInvite)
        {
            speech.gameObject.SetActive(true);
            // LoveDialogue is a format string whose first placeholder receives the name of the
            // selected location.
            speech.text = string.Format(loveDateTmp.LoveDialogue, GameDataDB.SceneDB.GetData(SWDApplication.instance.loveDateSystem.selectMapGUID).Name);
        }
        //未收到約會邀請
        else
        {
            speech.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 移除TweenColor
    /// </summary>
    void RemoveTweenColor()
    {
        // DestroyObject is deferred in Unity, so the removed tween still exists until the end of
        // the current frame.
        TweenColor tween = targetPortrait.gameObject.GetComponent<TweenColor>();
        if (tween != null)
        {
            DestroyObject(tween);
        }
    }

    /// <summary>
    /// 顯示禮物與地圖
    /// </summary>
    public void ShowDateInfo()
    {
        mapInfo.SetTargetInfoMap(SWDApplication.instance.loveDateSystem.m_DateData.iSceneID);

        S_ItemData tempItemData = null;
        SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.TryGetValue(SWDApplication.instance.loveDateSystem.m_DateData.iPresentItem, out tempItemData);
        if (tempItemData != null)
        {
            giftInfo.SetTargetInfoGift(tempItemData);
        }

        dateInfo.SetActive(true);
        // Resets the portrait panel to its local origin once the map and gift info are visible.
        targetInfo.transform.localPosition = new Vector3(0, 0, 0);
    }
}
