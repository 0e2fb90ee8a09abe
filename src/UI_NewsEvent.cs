/*
 * Plays the news intro for an event and then starts its dialogue. RotateNewsPanel fills titles and
 * pictures, hides the work avatar and adds scale and rotation tweens to newsPanel.
 * StartDialogueAfterNews, called afterwards, starts the stored dialogue and hides the objects
 * given to SetShouldHideObjects. OnDestroy enables the work avatar again only when RotateNewsPanel
 * disabled it.
 */
using UnityEngine;

public class UI_NewsEvent : MonoBehaviour
{
	public GameObject newsPanel;

	public GameObject facePanel;

	public UISprite[] faceParts;

	public UILabel mainTitle;

	public UILabel subTitle;

	public UISprite mainPicture;

	public UISprite adPicture;

	public float rotatePeriod = 2f;

	public float rotateRange = 30f;

	public Vector3 startScale = new Vector3(0.1f, 0.1f, 0.1f);

	public Vector3 endScale = new Vector3(1f, 1f, 1f);

	private GameObject rotateObject;

	/// <summary>
	/// Set only when this component disabled an enabled work avatar, so OnDestroy never enables one
	/// that was already off.
	/// </summary>
	private bool modelOn;

	private S_Dialogue_Tmp m_dialogueTmp;

	private S_Event_Tmp m_eventTmp;

	private GameObject[] shouldHideObjects;

	private void Start()
	{
	}

	private void OnDestroy()
	{
		if (modelOn)
		{
			SWDApplication.instance.avatarSystem.SetWorkAvatarEnable(true);
		}
	}

	public void RotateNewsPanel(S_Event_Tmp eventTmp)
	{
		m_eventTmp = eventTmp;
		if (SWDApplication.instance.avatarSystem.IsWorkAvatarEnable())
		{
			modelOn = true;
			SWDApplication.instance.avatarSystem.SetWorkAvatarEnable(false);
		}
		// Looked up one past DialogueGUID; StartDialogueAfterNews subtracts one from this entry's
		// GUID when starting it.
		m_dialogueTmp = SWDApplication.instance.dialogueSystem.GetDialogueTmp(eventTmp.DialogueGUID + 1);
		mainTitle.text = SentenceManager.GetReplaceString(eventTmp.Theme);
		subTitle.text = SentenceManager.GetReplaceString(eventTmp.SubTheme);
		int result = 0;
		// A numeric PicName picks the atlas: with an AtlasName and a value other than 1 that atlas
		// is used, 1 builds the player's own face, above 125 uses NewsEvent1, and other values
		// keep the current atlas; a non-numeric name sets only the sprite name.
		if (int.TryParse(eventTmp.PicName, out result))
		{
			// If the named atlas is not found, the picture is left as it was.
			if (!string.IsNullOrEmpty(eventTmp.AtlasName) && result != 1)
			{
				UIAtlas uIAtlas = ResourceManager.Instance.GetUI(eventTmp.AtlasName);
				if (uIAtlas != null)
				{
					mainPicture.atlas = uIAtlas;
					mainPicture.spriteName = "NewsPic_" + eventTmp.PicName;
				}
			}
			else if (result == 1)
			{
				RoleSystem roleSystem = SWDApplication.instance.roleSystem;
				// Salon slots feed the face parts as 0 hair, 4 head, 1 eyes, 3 blush and 2 mouth.
				SetHairPartTexture(roleSystem.m_PlayerRoleData.sSalonData[0], roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor);
				SetHeadPartTexture(roleSystem.m_PlayerRoleData.sSalonData[4]);
				SetEyesPartTexture(roleSystem.m_PlayerRoleData.sSalonData[1]);
				SetBlushPartTexture(roleSystem.m_PlayerRoleData.sSalonData[3]);
				SetMouthPartTexture(roleSystem.m_PlayerRoleData.sSalonData[2]);
				SetSpinePartTexture();
				facePanel.SetActive(value: true);
				mainPicture.spriteName = "NewsPic_" + eventTmp.PicName;
			}
			else if (result > 125)
			{
				UIAtlas uIAtlas2 = ResourceManager.Instance.GetUI("NewsEvent1");
				if (uIAtlas2 != null)
				{
					mainPicture.atlas = uIAtlas2;
					mainPicture.spriteName = "NewsPic_" + eventTmp.PicName;
				}
				else
				{
					mainPicture.spriteName = "NewsPic_" + eventTmp.PicName;
				}
			}
			else
			{
				mainPicture.spriteName = "NewsPic_" + eventTmp.PicName;
			}
		}
		else
		{
			mainPicture.spriteName = "NewsPic_" + eventTmp.PicName;
		}
		// Integer Random.Range excludes its upper bound, so the ad is NewsAD_1 or NewsAD_2.
		adPicture.spriteName = "NewsAD_" + Random.Range(1, 3);
		rotateObject = newsPanel;
		// The panel grows from startScale to endScale while turning 720 degrees, two full turns,
		// both over rotatePeriod seconds.
		TweenScale tweenScale = rotateObject.AddComponent<TweenScale>();
		tweenScale.from = startScale;
		tweenScale.to = endScale;
		tweenScale.duration = rotatePeriod;
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
		TweenRotation tweenRotation = rotateObject.AddComponent<TweenRotation>();
		tweenRotation.from = new Vector3(0f, 0f, 0f);
		tweenRotation.to = new Vector3(0f, 0f, 720f);
		tweenRotation.duration = rotatePeriod;
		tweenRotation.ResetToBeginning();
		tweenRotation.PlayForward();
	}

	public void SetShouldHideObjects(GameObject[] hideObjects)
	{
		shouldHideObjects = hideObjects;
	}

	public void StartDialogueAfterNews()
	{
		if (m_eventTmp.GUID == 31)
		{
			JsonSlot_Store.OpenSpecialTrader();
		}
		if (m_dialogueTmp != null)
		{
			SWDApplication.instance.dialogueSystem.triggerType = DialogueSystem.TriggerType.TriggerType_Event;
			SWDApplication.instance.dialogueSystem.StartDialogue(m_dialogueTmp.GetGUID() - 1);
			// Whenever a dialogue is found, shouldHideObjects must already be set through
			// SetShouldHideObjects.
			if (shouldHideObjects.Length > 0)
			{
				for (int i = 0; i < shouldHideObjects.Length; i++)
				{
					shouldHideObjects[i].SetActive(value: false);
				}
			}
		}
	}

	private void SetHairPartTexture(int hairGUID, int colorID)
	{
		// The hair color is applied only when both front and back hair sprites are set; table
		// channels of 0 to 255 are scaled to 0 to 1, so 255 gives 1.
		if (AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_HairFront, faceParts[0], hairGUID) && AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_HairBack, faceParts[1], hairGUID))
		{
			S_Color_Tmp data = GameDataDB.ColorDB.GetData(colorID);
			if (data != null)
			{
				faceParts[0].color = new Color((float)data.Red / 255f, (float)data.Green / 255f, (float)data.Blue / 255f);
				faceParts[1].color = new Color((float)data.Red / 255f, (float)data.Green / 255f, (float)data.Blue / 255f);
			}
			else
			{
				SWDApplication.UniWarningDebug("Hair Color : " + colorID + " Null");
			}
		}
	}

	private void SetHeadPartTexture(int headGUID)
	{
		AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_Head, faceParts[2], headGUID);
	}

	private void SetEyesPartTexture(int eyesGUID)
	{
		AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_Eyes, faceParts[3], eyesGUID);
	}

	private void SetBlushPartTexture(int blushGUID)
	{
		AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_Blush, faceParts[4], blushGUID);
	}

	private void SetMouthPartTexture(int mouthGUID)
	{
		AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_Mouth, faceParts[5], mouthGUID);
	}

	private void SetSpinePartTexture()
	{
		UIAtlas uIAtlas = ResourceManager.Instance.GetUI("Friend_Face_1");
		if (!(uIAtlas == null))
		{
			faceParts[6].atlas = uIAtlas;
			faceParts[6].spriteName = "0_girl-Spine_3";
		}
	}
}
