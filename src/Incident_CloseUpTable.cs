/*
 * Shows the detail view for a clicked incident entry. SetupCloseUpTable fills the sender, avatar
 * and text, and one Open...Button call shows the matching action button. That button's handler
 * plays the fade, then either opens the close-up or love-date UI or sends the apologize or neglect
 * reply for a missed date.
 */
using UnityEngine;

public class Incident_CloseUpTable : MonoBehaviour
{
    public UILabel senderLabel;
    public UILabel messageContent;
    public UISprite senderSprite;
    public UIFade fadeOut;
    public GameObject closeUpBtn;
    public GameObject loveDateBtn;
    public GameObject loveDateFailBtn;

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {//OnEnable的時機點為系統的SetActive狀態改變時
        // The fade object is activated every time the table is shown, before any button plays it
        // forward.
        fadeOut.gameObject.SetActive(true);//啟動看不到
    }
    // Update is called once per frame
    void Update()
    {
    }

    public void OpenCloseUpView()
    {
		fadeOut.PlayForward();//退出彈出鈕
		SWDApplication.instance.closeUpSystem.AddCloseUpUI();
	}

    public void OpenLoveDateView()
    {
        fadeOut.PlayForward();//退出彈出鈕
        SWDApplication.instance.loveDateSystem.AddLoveDateUI();
    }

    public void LoveDateFailApologize()
    {
        fadeOut.PlayForward();//退出彈出鈕
        JsonSlot_Date.MissPunish(ENUM_MissReply.ENUM_MissReply_Apologize);
    }

    public void LoveDateFailNeglect()
    {
        fadeOut.PlayForward();//退出彈出鈕
        JsonSlot_Date.MissPunish(ENUM_MissReply.ENUM_MissReply_Neglect);
    }

	/// <summary>
	/// 設定封面與內文
	/// </summary>
	/// <param name="sender">寄件者</param>
	/// <param name="headSprite">封面圖</param>
	/// <param name="content">簡訊內容</param>
	public void SetupCloseUpTable(string sender, string headSprite, string content)
	{
        senderLabel.text = sender;
        // The atlas is set before the sprite name because the name only resolves inside this
        // atlas.
        senderSprite.atlas = ResourceManager.Instance.GetUI("M&EHeadAvatar");
        senderSprite.spriteName = headSprite;
        messageContent.text = content;
	}

    /// <summary>
    /// Each of the three Open methods leaves exactly one action button active.
    /// </summary>
    public void OpenCloseUpButton()
    {
        closeUpBtn.SetActive(true);
        loveDateBtn.SetActive(false);
        loveDateFailBtn.SetActive(false);
    }

    public void OpenLoveDateButton()
    {
        closeUpBtn.SetActive(false);
        loveDateBtn.SetActive(true);
        loveDateFailBtn.SetActive(false);
    }

    public void OpenLoveDateFailButton()
    {
        closeUpBtn.SetActive(false);
        loveDateBtn.SetActive(false);
        loveDateFailBtn.SetActive(true);
    }
}
