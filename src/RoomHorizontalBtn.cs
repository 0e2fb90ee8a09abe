/*
 * Drives one activity entrance icon. Initial copies a bulletin template's atlas and sprite onto
 * the icon and its UIButton. OnEnable asks the activity system for announcement data of the
 * template's type and shows the icon only while that activity is open. A click hands an activity
 * type and GUID to the delegate set through SetDelget. ClickButton depends on the m_AnnoData that
 * OnEnable fills, so it does nothing until an enable has found data.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomHorizontalBtn : MonoBehaviour {
    [SerializeField]
    UISprite m_Icon;

    S_ActBulletin_Tmp   m_ActBulletinTmp;
    OnClickBuotton      m_OnClickButton;
    List<ActivityAnno>  m_AnnoData;

    public void Initial(S_ActBulletin_Tmp iTmp) {
        m_ActBulletinTmp = iTmp;
        // The template is stored before the null check, so a null template still replaces the old
        // one and makes the next OnEnable hide the icon.
        if(iTmp == null) {
            return;
        }

        if(m_Icon != null) {
            m_Icon.atlas = ResourceManager.Instance.GetUI(iTmp.ActBulletin_IconAtlas);
            m_Icon.spriteName = iTmp.ActBulletin_IconPic;

            UIButton currentButton = m_Icon.GetComponent<UIButton>();
            if (currentButton != null) {
                // Normal, pressed and hover all use the same sprite, so pressing or hovering does
                // not swap the image.
                currentButton.normalSprite = iTmp.ActBulletin_IconPic;
                currentButton.pressedSprite = iTmp.ActBulletin_IconPic;
                currentButton.hoverSprite = iTmp.ActBulletin_IconPic;
            }
        }
    }

    void OnEnable() {
        if(m_ActBulletinTmp != null) {
            //檢查是否有活動
            if(SWDApplication.instance.activitySystem == null || SWDApplication.instance.activitySystem.entranceButton == null) {
                m_AnnoData = null;
            }
            else {
                m_AnnoData = SWDApplication.instance.activitySystem.GetAnnoData((ENUM_ActivityType)m_ActBulletinTmp.ActBulletin_Type);
            }
            if (m_AnnoData == null || m_AnnoData.Count == 0) {
                m_Icon.cachedGameObject.SetActive(false);
                return;
            }
            else {
                // Plural types check the template's own GUID; other types check the guid of the
                // first announcement entry.
                if(SWDApplication.instance.activitySystem.entranceButton.IsPluralType(m_ActBulletinTmp.ActBulletin_Type)) {
                    m_Icon.cachedGameObject.SetActive(SWDApplication.instance.activitySystem.IsActivityOpen((ENUM_ActivityType)m_ActBulletinTmp.ActBulletin_Type, m_ActBulletinTmp.ActBulletin_GUID));
                }
                else {
                    m_Icon.cachedGameObject.SetActive(SWDApplication.instance.activitySystem.IsActivityOpen((ENUM_ActivityType)m_ActBulletinTmp.ActBulletin_Type, m_AnnoData[0].guid));
                }
            }
        }
        else {
            m_Icon.cachedGameObject.SetActive(false);
        }
    }

    #region _public function_

    public void SetDelget(OnClickBuotton iOnClickButton) {
        m_OnClickButton = iOnClickButton;
    }

    public void ClickButton() {
        if (m_AnnoData == null || m_AnnoData.Count == 0) {
            return;
        }
        // Plural types send the template's type and GUID, and other types the type and guid of the
        // first announcement entry, matching the check OnEnable used.
        if (m_OnClickButton != null && SWDApplication.instance.activitySystem != null && SWDApplication.instance.activitySystem.entranceButton != null)
        {
            if (SWDApplication.instance.activitySystem.entranceButton.IsPluralType(m_ActBulletinTmp.ActBulletin_Type)) {
                m_OnClickButton.Invoke((ENUM_ActivityType)m_ActBulletinTmp.ActBulletin_Type, m_ActBulletinTmp.ActBulletin_GUID);
            }
            else {
                m_OnClickButton.Invoke(m_AnnoData[0].activityType, m_AnnoData[0].guid);
            }
        }
    }

    public bool IsActiveSelf() {
        return m_Icon.cachedGameObject.activeSelf;
    }

	#endregion

	#region _Unity自帶點擊事件_

	void OnClick() {
		ClickButton();
	}
	#endregion

	#region _delegate_
	public delegate void OnClickBuotton(ENUM_ActivityType iType,int iGUID);
	#endregion
}
