/*
 * Drives one entry in the incident list. A Setup method fills the avatar, title and text labels
 * for one of four kinds: a short message, a close-up column, a love-date invitation or a failed
 * love date. It also caches the sender, sprite name and text in private fields, along with the
 * message kind. On click, OnClick hands those cached strings to the shared close-up or
 * short-message table, hides the incident list and shows that table. Until a Setup call runs, the
 * kind is ShortMessage (the enum's zero value) and the cached strings are empty.
 */
using UnityEngine;

public class Incident_CloseUpBox : MonoBehaviour
{
    /// <summary>
    /// 封面與新訊息符號
    /// </summary>
    public GameObject symbol;
    /// <summary>
    /// 記者頭像介面
    /// </summary>
    public GameObject headReporter;
    /// <summary>
    /// 好友頭像介面
    /// </summary>
    public GameObject headFriend;
    /// <summary>
    /// 出信者
    /// </summary>
    public UILabel labelTitle;
    /// <summary>
    /// 特寫內容
    /// </summary>
    public UILabel labelRemark;
    /// <summary>
    /// 傳送時間
    /// </summary>
    public UILabel labelTime;

    public GameObject incidentMenu;//父物件

    /// <summary>
    /// Database row ID of the short message; OnClick deletes by this value and passes it on as
    /// CloseUpSMID.
    /// </summary>
    private int shortMessageID;
    /// <summary>
    /// Template ID used to look up the close-up or event data, passed on as CloseUpGUID.
    /// </summary>
    private int incidentGUID;
    /// <summary>
    /// sender, headSprite and content copy what the Setup methods put on screen, so OnClick can
    /// rebuild the same view in the detail table.
    /// </summary>
    private string sender = string.Empty;
    private string headSprite = string.Empty;
    private string content = string.Empty;
    private MessageType closeUpType;

    /// <summary>
    /// Selects the OnClick branch and therefore which action button the detail table shows.
    /// </summary>
    private enum MessageType
    {
        ShortMessage,
        CloseUp,
        LoveDate,
        LoveDateFail
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnClick()
    {
        // Returns early when this component is disabled, so a disabled entry ignores clicks.
        if (!enabled)
            return;
        if (closeUpType == MessageType.ShortMessage)
        {
			// A short message is consumed once read: its text is shown, then it is removed by
			// shortMessageID from the saved event slot and from the role system's list.
			SWDApplication.instance.incidentSystem.incidentMager.shortMessageTable.SetupShoreMessageTable(sender, headSprite, content);
            SWDApplication.instance.incidentSystem.incidentMager.incidentListTable.gameObject.SetActive(false);
            SWDApplication.instance.incidentSystem.incidentMager.shortMessageTable.gameObject.SetActive(true);
            JsonSlot_Event.DelShortMessage(shortMessageID);
            SWDApplication.instance.roleSystem.DeleteShortMessage(shortMessageID);
        }
        //1603 點特寫
        else if (closeUpType == MessageType.CloseUp)
        {
			// The ID pair is stored on the close-up system before the table opens, so the view
			// opened from the table's button knows which close-up to load; the other two
			// close-up-style branches differ only in which button they reveal.
			SWDApplication.instance.closeUpSystem.CloseUpGUID = incidentGUID;
			SWDApplication.instance.closeUpSystem.CloseUpSMID = shortMessageID;
			SWDApplication.instance.incidentSystem.incidentMager.closeUpTable.SetupCloseUpTable(sender, headSprite, content);
			SWDApplication.instance.incidentSystem.incidentMager.closeUpTable.OpenCloseUpButton();
            SWDApplication.instance.incidentSystem.incidentMager.incidentListTable.gameObject.SetActive(false);
            SWDApplication.instance.incidentSystem.incidentMager.closeUpTable.gameObject.SetActive(true);
        }
        else if (closeUpType == MessageType.LoveDate)
        {
            SWDApplication.instance.closeUpSystem.CloseUpGUID = incidentGUID;
            SWDApplication.instance.closeUpSystem.CloseUpSMID = shortMessageID;
            SWDApplication.instance.incidentSystem.incidentMager.closeUpTable.SetupCloseUpTable(sender, headSprite, content);
            SWDApplication.instance.incidentSystem.incidentMager.closeUpTable.OpenLoveDateButton();
            SWDApplication.instance.incidentSystem.incidentMager.incidentListTable.gameObject.SetActive(false);
            SWDApplication.instance.incidentSystem.incidentMager.closeUpTable.gameObject.SetActive(true);
        }
        else if (closeUpType == MessageType.LoveDateFail)
        {
            SWDApplication.instance.closeUpSystem.CloseUpGUID = incidentGUID;
            SWDApplication.instance.closeUpSystem.CloseUpSMID = shortMessageID;
            SWDApplication.instance.incidentSystem.incidentMager.closeUpTable.SetupCloseUpTable(sender, headSprite, content);
            SWDApplication.instance.incidentSystem.incidentMager.closeUpTable.OpenLoveDateFailButton();
            SWDApplication.instance.incidentSystem.incidentMager.incidentListTable.gameObject.SetActive(false);
            SWDApplication.instance.incidentSystem.incidentMager.closeUpTable.gameObject.SetActive(true);
        }
    }

	/// <summary>
	/// 設定資訊卡內容
	/// </summary>
	/// <param name="smID">SMID</param>
	public void SetupCloseupDetail(int smID, int closeUpID)
	{
		shortMessageID = smID;//SM GUID(在DB中的流水號) 
        incidentGUID = closeUpID;//SM 模板GUID (DB固定有的GUID)
        // The IDs are stored before the lookup, so when the template is missing the IDs change but
        // the labels, cached strings and message kind keep their earlier values.
        S_CloseUp_Tmp cData = GameDataDB.CloseUpDB.GetData(incidentGUID);
        if (cData == null)
        {
            Debug.LogWarning("特寫樣板錯誤: " + incidentGUID);
            return;
        }
        closeUpType = MessageType.CloseUp;
        //1.封面
        //2.名稱
        //3.主題
        //4.時間
        headFriend.SetActive(false);
        // Only the first UISprite found under the reporter head is changed; if none exists,
        // headSprite keeps its previous value.
        UISprite avater = headReporter.GetComponentInChildren<UISprite>();
        if (avater != null)
        {
            avater.atlas = ResourceManager.Instance.GetUI("M&EHeadAvatar");
            avater.spriteName = "Icon_Manager";
            headSprite = avater.spriteName;
        }
        symbol.SetActive(false); //特寫不要封面或新訊息
        // The title comes from sentence 5201 and is cached as the sender, so the detail table
        // shows the same text.
        labelTitle.text = SentenceManager.GetSystemSentence(5201);
        sender = labelTitle.text;
        string name = cData.Name;
        labelRemark.text = string.Format(SentenceManager.GetSystemSentence(5202), name);//{0}娛樂版開設了特別的專欄！
        content = labelRemark.text;
        labelTime.text = string.Empty;
    }

    public void SetupMessageDetail(int smID, int messageID)
    {
		
		// The event template's ArtistGUID drives both the sender name and the avatar sprite, e.g.
		// ArtistGUID 12 gives the sprite M&EHeadAvatar_12.
		S_Event_Tmp message = GameDataDB.EventDB.GetData(messageID);
        if (message == null)
        {
            Debug.LogWarning("簡訊樣板錯誤: " + messageID);
            return;
        }
		S_NpcData_Tmp npc = GameDataDB.NpcDataDB.GetData(message.ArtistGUID);
		// When no NPC matches, the title label keeps its earlier text, and that text is what gets
		// cached as the sender.
		if(npc != null)
		{
			labelTitle.text = npc.ArtsName;
		}
		sender = labelTitle.text;//保留給event去更改model用
		headFriend.SetActive(false);
		UISprite avater = headReporter.GetComponentInChildren<UISprite>();
		if (avater != null)
		{
			avater.atlas = ResourceManager.Instance.GetUI("M&EHeadAvatar");
			avater.spriteName = "M&EHeadAvatar_" + message.ArtistGUID.ToString();
			headSprite = avater.spriteName;
		}
		labelRemark.text = message.Theme;
        content = labelRemark.text;
        closeUpType = MessageType.ShortMessage;
        shortMessageID = smID;
		incidentGUID = messageID;
		symbol.SetActive(false);
		labelTime.text = string.Empty;
	}

    public void SetupLoveDateMessageDetail(int inviteNum)
    {
        // No IDs are stored here, so OnClick's love-date branch passes whatever shortMessageID and
        // incidentGUID this box already holds, zero if none was ever set.
        labelTitle.text = SentenceManager.GetSystemSentence(20001);
        sender = labelTitle.text;
        headFriend.SetActive(false);
        UISprite avater = headReporter.GetComponentInChildren<UISprite>();
        if (avater != null)
        {
            avater.atlas = ResourceManager.Instance.GetUI("M&EHeadAvatar");
            avater.spriteName = "M&EHeadAvatar_LoveDate";
            headSprite = avater.spriteName;
        }
		// Sentence 20002 is formatted with the invitation count as its {0} argument.
		labelRemark.text = string.Format(SentenceManager.GetSystemSentence(20002),inviteNum.ToString());
        content = labelRemark.text;
        closeUpType = MessageType.LoveDate;
        symbol.SetActive(false);
        labelTime.text = string.Empty;
    }

    public void SetupLoveDateFailMessageDetail()
    {
        // The data comes from the love-date system's current date rather than from parameters: its
        // hero ID selects the love-date template, whose GUID then selects both the NPC name and
        // the avatar sprite.
        S_NpcLoveDate_Tmp npcLoveDate = GameDataDB.NpcLoveDateDB.GetData(SWDApplication.instance.loveDateSystem.m_DateData.iHeroID);

        S_NpcData_Tmp npc = npcLoveDate != null ? GameDataDB.NpcDataDB.GetData(npcLoveDate.GUID) : null;
        if (npc != null)
        {
            labelTitle.text = npc.ArtsName;
        }
        else
        {
            // Without an NPC, the title falls back to the same sentence used for love-date
            // invitations.
            labelTitle.text = SentenceManager.GetSystemSentence(20001);
        }

        sender = labelTitle.text;

        headFriend.SetActive(false);
        // Unlike the other Setup methods, this one explicitly re-activates the reporter head.
        headReporter.SetActive(true);
        if (npcLoveDate != null)
        {
            UISprite avater = headReporter.GetComponentInChildren<UISprite>();
            if (avater != null)
            {
                avater.atlas = ResourceManager.Instance.GetUI("M&EHeadAvatar");
                avater.spriteName = "M&EHeadAvatar_" + npcLoveDate.GUID.ToString();
                headSprite = avater.spriteName;
            }
        }

        if (npcLoveDate != null)
        {
            labelRemark.text = npcLoveDate.FailDialogue;
        }
        else
        {
            // A missing template leaves the text empty rather than keeping the earlier text.
            labelRemark.text = string.Empty;
        }        
        content = labelRemark.text;
        closeUpType = MessageType.LoveDateFail;
        symbol.SetActive(false);
        labelTime.text = string.Empty;
    }
}
