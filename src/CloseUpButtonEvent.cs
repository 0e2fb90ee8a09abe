/*
 * Runs one UI action per button, chosen by closeUpEvent, when NGUI sends OnClick or OnClickMask is
 * called. Most actions reset the avatar and call into the close-up, capture and share systems of
 * SWDApplication. The shop cases set Leisure_SetMap.Leisure_OpenShop to 1, 2 or 3 before loading
 * "Star_LeisureMap". The capture button works in two steps: the click starts a full-screen capture
 * and sets activeUpdate, then Update waits for the capture tool, shows the screenshot in
 * previewTexture and fades eventObject out over about one second. CloseUpCheckWindows rewrites
 * closeUpEvent at run time, so one button can change its action.
 */
using UnityEngine;
using System.Collections;

public class CloseUpButtonEvent : MonoBehaviour 
{
    public enum CUEvent
    {
        CU_Close = 0,
        CU_OpenWardrobe = 1,
        CU_OpenSalon = 2,
        CU_OpenShopOne = 3,
        CU_OpenShopTwo = 4,
        CU_CapturePhoto = 5,            //拍照
        CU_AcceptPhoto = 6,             //成功輸出片
        Option_OpenMagazine = 7,        //讀圖
        CU_ReCapturePhoto = 8,
        CU_ShareToFB = 9,
        CU_RequestAcceptPhoto = 10,      //請求認證窗
        CU_ShowNewsPaper = 11,           //展示報紙動畫
        Magazine_ShareToFB = 12,
        Option_CloseMagazine = 13,
    }
    public CUEvent closeUpEvent;
	public UITexture previewTexture;
    public GameObject eventObject;
	/// <summary>
	/// Set by the capture click and cleared once Update has collected the finished screenshot.
	/// </summary>
	bool activeUpdate = false;

    UISprite eventSprite;
    SwitchGameobjectEnable eventSGE;

    /// <summary>
    /// Alpha of eventObject's sprite during the fade; it is reset to 1 only when a capture
    /// finishes.
    /// </summary>
    float alphaColor = 1f;

	void Start ()
    { 
        // Components are cached only if this is a capture button at Start. Otherwise eventSprite
        // and eventSGE stay null and the fade skips the steps that use them.
        if (closeUpEvent == CUEvent.CU_CapturePhoto)
        {
            eventSprite = eventObject.GetComponent<UISprite>();
            eventSGE = eventObject.GetComponent<SwitchGameobjectEnable>();
        }
    }

	void Update()
    {
        if (closeUpEvent == CUEvent.CU_CapturePhoto)
        {
            // Waits for isCapture to go false, so the screenshot is read on the first frame after
            // the capture tool finishes. A null screenshot keeps the old preview, but the fade
            // still starts.
            if (activeUpdate && !SWDApplication.instance.captureTool.isCapture)
            {
                Texture2D screenShot = SWDApplication.instance.captureTool.GetScreenShot();
                if (screenShot != null)
                    previewTexture.mainTexture = screenShot;
                activeUpdate = false;

				alphaColor = 1f;
				eventObject.SetActive(true);
            }

			// The fade runs whenever eventObject is active, not only after a capture. Alpha drops
			// by deltaTime each frame, so starting from 1 it reaches 0 after about one second.
			if (eventObject.activeSelf)
			{
				alphaColor -= Time.deltaTime;

				if (alphaColor <= 0f)
				{
					if (eventSprite != null)
					{
						eventSprite.color = new Color(1f, 1f, 1f, 0f);
					}

					if (eventSGE != null)
					{
						eventSGE.ActiveOnClick();
					}

					// At the end of the fade the avatar is hidden and eventObject is turned off,
					// which also stops the fade from the next frame on.
					SWDApplication.instance.avatarSystem.SetAvatarActive(false); 
					eventObject.SetActive(false);

					return;
				}

				if (eventSprite != null)
				{
					eventSprite.color = new Color(1f, 1f, 1f, alphaColor);
				}
			}
        }
    }

	void OnClick ()
	{
		ExcuteButtonEvent();
	}

	void ExcuteButtonEvent ()
	{
		switch (closeUpEvent)
		{ 
			case CUEvent.CU_Close:
			
				// Close clears the close-up state (shop choice 0, isCloseUp false, CloseUpGUID 0)
				// before removing the close-up UI.
				SWDApplication.instance.avatarSystem.ResetDefaultPosition();
				// Change animationTime
				SWDApplication.instance.avatarSystem.ChangeAnimationTime(20);
				// 關閉掉大頭商店
				Leisure_SetMap.Leisure_OpenShop = 0;
			
				SWDApplication.instance.closeUpSystem.isCloseUp = false;
				SWDApplication.instance.closeUpSystem.CloseUpGUID = 0;
				SWDApplication.instance.closeUpSystem.RemoveCloseUpUI();

				break;

			case CUEvent.CU_OpenWardrobe:
	
				UI_SetMainButtons.IsOpenWardrobe = true;
				SWDApplication.instance.avatarSystem.ResetDefaultPosition();
				SWDApplication.instance.closeUpSystem.RemoveCloseUpUI();
			
				break;

			case CUEvent.CU_OpenSalon:
	                            
				SWDApplication.instance.avatarSystem.ResetDefaultPosition();
				Leisure_SetMap.Leisure_OpenShop = 3;
			
				SWDApplication.instance.closeUpSystem.RemoveCloseUpUI();
			
				SWDApplication.instance.LoadLevelWithDelay("Star_LeisureMap");
			
				break;
			
			case CUEvent.CU_OpenShopOne:

				// Avatar Reset Default Position
				SWDApplication.instance.avatarSystem.ResetDefaultPosition();
				Leisure_SetMap.Leisure_OpenShop = 1;	
				SWDApplication.instance.closeUpSystem.RemoveCloseUpUI();		
				SWDApplication.instance.LoadLevelWithDelay("Star_LeisureMap");
			
				break;
			
			case CUEvent.CU_OpenShopTwo:

				// Avatar Reset Default Position
				SWDApplication.instance.avatarSystem.ResetDefaultPosition();
			
				Leisure_SetMap.Leisure_OpenShop = 2;
			
				SWDApplication.instance.closeUpSystem.RemoveCloseUpUI();
			
				SWDApplication.instance.LoadLevelWithDelay("Star_LeisureMap");
			
				break;

            case CUEvent.CU_CapturePhoto:
                // The file name is built from the current close-up's GUID, e.g. GUID 5 passes
                // "closeup_5" to GetRoleIDCombinationKey. With no table row, "default" is used
                // instead.
                S_CloseUp_Tmp data = GameDataDB.CloseUpDB.GetData(SWDApplication.instance.closeUpSystem.CloseUpGUID);
                if (data != null)
                {
                    string fileName = SWDApplication.instance.gsScript.GetRoleIDCombinationKey("closeup_" + data.GUID);

                    SWDApplication.instance.captureTool.CaptureScreenShot(new Rect(0f, 0f,
                                                                          Screen.width, Screen.height),
                                                                          fileName);
                }
                else
                {
                    SWDApplication.instance.captureTool.CaptureScreenShot(new Rect(0f, 0f,
                                                                         Screen.width, Screen.height),
                                                                         "default");
                }
			
                // Update picks up the result once the capture tool reports that it is done.
                activeUpdate = true;
			
				break;
            
			case CUEvent.CU_RequestAcceptPhoto:
				
				// eventObject must carry CloseUpCheckWindows; that window then retargets its OK
				// button to CU_AcceptPhoto.
				eventObject.GetComponent<CloseUpCheckWindows>().SetupCheckActionMessage(CheckWindowType.AcceptMagazinePhoto, 0);
				
				break;
			
			case CUEvent.Option_OpenMagazine:
	
				SWDApplication.instance.closeUpSystem.AddMagazineUI();
			
				break;
			
			case CUEvent.CU_ReCapturePhoto:

				eventObject.GetComponent<CloseUpManager>().SetupClosUp();
			
				break;
			
			case CUEvent.CU_ShareToFB:
				
				StartCoroutine(UploadScreenshot());
				
				break;
			
            case CUEvent.CU_AcceptPhoto:
			
				// Avatar Reset Default Position
				SWDApplication.instance.avatarSystem.ResetDefaultPosition();
			
				// eventObject must carry SwitchGameobjectEnable, because the result of
				// GetComponent is used directly.
				JsonSlot_CloseUp.TakePictures(SWDApplication.instance.closeUpSystem.CloseUpGUID, 1);
                eventObject.GetComponent<SwitchGameobjectEnable>().ActiveOnClick();
                break;
            case CUEvent.CU_ShowNewsPaper:
                // Only a stored value of exactly 1 takes this branch, which destroys eventObject's
                // parent. Any other value shows eventObject and triggers its
                // SwitchGameobjectEnable.
                if (SWDApplication.instance.gsScript.GetCloseUp(SWDApplication.instance.closeUpSystem.CloseUpGUID) == 1)
                {
                    DestroyObject(eventObject.transform.parent.gameObject);
                    SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                    SWDApplication.instance.avatarSystem.ResetDefaultPosition();
                }
                else
                {
                    eventObject.SetActive(true);
                    eventObject.GetComponent<SwitchGameobjectEnable>().ActiveOnClick();
                }
                break;
			// Runs the same upload coroutine as CU_ShareToFB.
			case CUEvent.Magazine_ShareToFB:
				
				StartCoroutine(UploadScreenshot());
				
				break;
			
			case CUEvent.Option_CloseMagazine:
				SWDApplication.instance.closeUpSystem.RemoveMagazineUI();
				break;
		}
	
	}

	/// <summary>
	/// Waits for the end of the frame and shows system sentence 1000. It then passes the stored
	/// magazine image path for the current CloseUpGUID, together with eventObject, to the share
	/// call.
	/// </summary>
	IEnumerator UploadScreenshot()
	{
		yield return new WaitForEndOfFrame();

		SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1000));

		string filePath = SWDApplication.instance.captureTool.GetMagazineTexturePath(SWDApplication.instance.closeUpSystem.CloseUpGUID);

		SWDApplication.instance.tempDataSystem.callShareCloseUpPhoto(filePath, eventObject);
	}

    /// <summary>
    /// Public entry that runs the same action as an NGUI click.
    /// </summary>
    public void OnClickMask()
    {
        OnClick();
    }
}
