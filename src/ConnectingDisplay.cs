using System.Collections;
using UnityEngine;

public class ConnectingDisplay : MonoBehaviour
{

	public GameObject		connectPanel;
	public GameObject		announcementQuitButton;
    public AuthorizeManager authorizeManager;
    public AnnouncementManager announcementManager;
    public UILabel              changeWord;
    public GameObject sampleMark;

	GameObject				announcementPanel;

	/// <summary>
	/// Shows the outfit-change message with a scale-in tween; other clothes-image values keep the
	/// previous text.
	/// </summary>
	public void ChangingWear()
	{
		 // 僅是穿衣服
		if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Cloth)
		{
			changeWord.text = SentenceManager.GetSystemSentence(3222);
		}
		else if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Outfit)
		{
			changeWord.text = SentenceManager.GetSystemSentence(3223);
		}

		changeWord.gameObject.SetActive(true);

		TweenScale changeWordTween = changeWord.gameObject.GetComponent<TweenScale>();
		if(changeWordTween != null)
		{
			changeWordTween.PlayForward();
		}
	}

	public void ChangeWearSuccess()
	{
		// Without a tween the label is hidden at once; with a tween the reverse playback leaves
		// hiding to the tween setup.
		TweenScale changeWordTween = changeWord.gameObject.GetComponent<TweenScale>();
		if(changeWordTween != null)
		{
			changeWordTween.PlayReverse();
		}
		else
		{
			changeWord.gameObject.SetActive(false);
		}
	}

    public void ShowSampleMark(bool show)
    {
        sampleMark.SetActive(show);
    }

	public void SetConnectActive(bool enable)
	{
		this.connectPanel.SetActive(enable);
	}

    public void OpenAuthorize(bool autoOpen) {

        authorizeManager.OpenAuthorize(autoOpen);
    
    }

    public void OpenPrivacyPolicy() {
        authorizeManager.OpenPrivacyPolicy();
    }

	public void AddAnnouncementUI()
    {
        // Simplified Chinese uses the built-in announcement manager; other languages load a web
        // bulletin prefab.
        if (SWDApplication.instance.language == LanguageType.SimplifiedChinese)
        {
            announcementManager.gameObject.SetActive(true);
        }
        else
        {
            GameObject rPrefab = ResourceManager.Instance.GetGameObjectPrefab("UI_WebBulletinBoard");
			if (rPrefab != null)
			{
				GameObject rObject;

				rObject = Instantiate(rPrefab) as GameObject;
                // Parented after Instantiate, so the scale is reset to 1 to keep the parent's UI
                // scale.
                rObject.transform.parent = gameObject.transform;
				rObject.transform.localScale = new Vector3(1, 1, 1);
				rObject.SetActive(true);
				announcementPanel = rObject;

				announcementQuitButton.SetActive(true);

                SWDApplication.instance.soundSetting.MuteBGM(true);
			}
			else
			{
				SWDApplication.UniWarningDebug("AnnouncementUI Null");
				// A missing prefab skips the announcement and moves straight on to resource setup.
				SWDApplication.instance.InitResourceSystem();
			}
        }

	}

	// 移除公告UI
	public void RemoveAnnouncementUI()
	{
		if(announcementPanel != null)
		{
			DestroyObject(announcementPanel);
			announcementPanel = null;
			announcementQuitButton.SetActive(false);
		}
	}

	/// <summary>
	/// 離開公告網頁
	/// </summary>
	public void QuitAnnouncement()
	{
        if( SWDApplication.instance.language == LanguageType.SimplifiedChinese )
        {
            Animation name = this.announcementManager.GetComponent<Animation>();
            if (name != null) 
            {
                name.Play("UIDisable_Down");
                // HideSelf deactivates the manager after the one-second disable animation; without
                // an Animation the manager stays shown and setup does not go on.
                StartCoroutine(HideSelf());
            }

            if(SWDApplication.instance.tempDataSystem.fixLabels != null)
                SWDApplication.instance.tempDataSystem.fixLabels.Fix();
            return;
        }

		if (this.announcementPanel == null)
        {
			return;
        }


		// 和公告網頁要求視窗需要反隱藏視窗再消失的方式，先做這個再隱藏整個物件
		UI_WebBulletinBoard bulletinBoard = this.announcementPanel.GetComponent<UI_WebBulletinBoard>();
		if (bulletinBoard != null)
		{
            // The same follow-up as HideSelf: resource setup, then the authorization screen opens
            // automatically.
            SWDApplication.instance.SwitchConnecttingEnable(false);
			bulletinBoard.Hide();
            SWDApplication.instance.soundSetting.MuteBGM(false);

            SWDApplication.instance.InitResourceSystem();
            OpenAuthorize(true);

		}
	}

	public void OpenOrCloseWebBulletinBoard(bool openOrClose)
	{
		if (this.announcementPanel == null) 
		{
			return;
		}
		UI_WebBulletinBoard bulletinBoard = this.announcementPanel.GetComponent<UI_WebBulletinBoard>();
		if (bulletinBoard != null)
		{
			if(openOrClose == true)
			{
				bulletinBoard.webview.Show();
			}
			else
			{
				bulletinBoard.webview.Hide();
			}
		}	
	}
    
    private IEnumerator HideSelf()
    {
        // Waits for the "UIDisable_Down" animation to finish before deactivating.
        yield return new WaitForSeconds(1.0f);

        this.announcementManager.gameObject.SetActive(false);

        SWDApplication.instance.tempDataSystem.closeAnnounce = true;
        SWDApplication.instance.InitResourceSystem();
        OpenAuthorize(true);
    }
}
