/*
 * Runs the reception page shown when visiting within the masters system. The avatarSystem avatar
 * is dressed with the visit data's wear and salon parts. The GameObject passed to OnEnterPage is
 * handed to partSelector and dressed with the player's own role data, then mirrored on the left.
 * The room background and a face panel are filled from the same visit data. After the page
 * finishes entering, a coroutine shows a dialog for two seconds and then the buttons. Leaving
 * destroys the passed avatar and turns the main avatar back on.
 */
using UnityEngine;
using System.Collections;

public class Masters_ReceptionManager : MastersPage
{
    #region VARIABLE
    [SerializeField]
    private GameObject managerGO;
    [SerializeField]
    private Avatar_PartSelector partSelector;
    private Camera avatarCamera;
    [SerializeField]
    private GameObject buttonsGO;
    [SerializeField]
    private GameObject dialogGO;
    [SerializeField]
    private UILabel uiLabDialogContent;
    [SerializeField]
    private UILabel[] uiLabNames;
    [SerializeField]
    private UILabel uiLabLevel;
    [SerializeField]
    private Friend_SetFriendFace friendInfor;
    [SerializeField]
    private UILabel uiLabSpeakerName;
    #endregion
    #region PAGE FUNCTION
    
    public override void MastersAwake()
    {
        base.MastersAwake();
        // Taken from the application's own part selector, not the serialized partSelector field;
        // OnClickReturn changes its depth.
        avatarCamera = SWDApplication.instance.avatarSystem.PartSelector.avaterMainCamera;
    }

    public override void OnEnterPage(object obj)
    {
        base.OnEnterPage(obj);
        // With a null obj, no avatar setup or dressing happens at all.
        if (obj != null)
        {
            SetAvatarGOL(obj as GameObject);
            if (partSelector != null)
            {
                partSelector.enabled = true;
            }
            SetAvatarPositionForPage();
            SetVisitInfor();
        }
    }

    public override void EnterFinished(bool isReturn)
    {
        base.EnterFinished(isReturn);
        // Started on SWDApplication.instance, not on this component, so the coroutine belongs to
        // that object.
        SWDApplication.instance.StartCoroutine(StartDialog());
    }

    public override void QuitFinished()
    {
        // Pairs with OnClickReturn, which deactivated the main avatar before leaving. Hiding both
        // panels returns them to their pre-entry state.
        base.QuitFinished();
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
        if (partSelector != null)
        {
            Destroy(partSelector.avatarGirl);
        }
        if (buttonsGO != null)
        {
            buttonsGO.SetActive(false);
        }
        if (dialogGO != null)
        {
            dialogGO.SetActive(false);
        }
    }

    public override GameObject[] GetFadeInGOs()
    {
        // The fade-out set is identical, so the shared room background fades together with this
        // page.
        return new GameObject[] { managerGO, SWDApplication.instance.mastersSystem.uiManager.roomBGGO };
    }

    public override GameObject[] GetFadeOutGOs()
    {
        return new GameObject[] { managerGO, SWDApplication.instance.mastersSystem.uiManager.roomBGGO };
    }
    #endregion

    #region UI BUTTON FUNCTION
    public void OnClickReturn()
    {
        if (avatarCamera != null)
        {
            avatarCamera.depth = 4;
        }
        SWDApplication.instance.mastersSystem.PrevPage();
        SWDApplication.instance.avatarSystem.SetAvatarActive(false);
    }
    #endregion


    #region PAGE INIT
    private void SetAvatarGOL(GameObject avatarGO)
    {
        if (partSelector != null)
        {
            partSelector.avatarGirl = avatarGO;
            partSelector.GetAvatarPart();
        }
    }

    private void SetAvatarPositionForPage()
    {
        // The main avatar stands at x 0.6. partSelector's avatar goes to x -0.6 with x scale -1.1,
        // which mirrors it horizontally.
        SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(0.6f, -0.99f, 1.0f));
        SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(1.1f, 1.1f, 1.0f));
        if (partSelector != null)
        {
            partSelector.SetAvatarPosition(new Vector3(-0.6f, -0.99f, 1.0f));
            partSelector.SetAvatarScale(new Vector3(-1.1f, 1.1f, 1.0f));
        }
    }

    private void SetVisitInfor()
    {
        S_VisitData visitData = SWDApplication.instance.mastersSystem.visitData;
        // Without visit data, only partSelector's avatar is dressed below, and the room background
        // is left unchanged.
        if (visitData != null)
        {
            // Clearing first ensures only the visit's own parts remain on the avatar.
            SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();
            if (visitData.sWearID != null)
            {
                for (int i = 0; i < visitData.sWearID.Length; i++)
                {
                    SWDApplication.instance.avatarSystem.SetAvatarPartTexture(visitData.sWearID[i], false);
                }
            }
            SWDApplication.instance.avatarSystem.PartSelector.SetHairColor(visitData.iHairColor);
            if (visitData.sSalonID != null)
            {
                for (int i = 0; i < visitData.sSalonID.Length; i++)
                {
                    SWDApplication.instance.avatarSystem.SetAvatarPartTexture(visitData.sSalonID[i], false);
                }
                // Names and face are filled only when sSalonID exists. Indices are 0 hair, 1 eyes,
                // 2 mouth, 3 blush, 4 head, so at least five entries are needed.
                uiLabSpeakerName.text = visitData.strRoleName;
                friendInfor.SetHairPartTexture(visitData.sSalonID[0], visitData.iHairColor);
                friendInfor.SetHeadPartTexture(visitData.sSalonID[4]);
                friendInfor.SetEyesPartTexture(visitData.sSalonID[1]);
                friendInfor.SetBlushPartTexture(visitData.sSalonID[3]);
                friendInfor.SetMouthPartTexture(visitData.sSalonID[2]);
                friendInfor.SetFriendInfo(visitData.strRoleName, visitData.iLevel, string.Empty);
                
            }
            
            SetRoomBG(visitData.iRoomLevel);
        }


        
        // Runs whether or not visit data exists: clears partSelector's avatar and dresses it from
        // the player's wear list, salon list and hair colour in roleSystem.
        partSelector.RemoveAllWear();
        System.Collections.Generic.List<int> wearIDList = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData;
        for (int i = 0; i < wearIDList.Count; i++)
        {
            partSelector.SetPartTexture(wearIDList[i], false);
        }
        System.Collections.Generic.List<int> salonIDList = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;
        for (int i = 0; i < salonIDList.Count; i++)
        {
            partSelector.SetPartTexture(salonIDList[i], false);
        }
        partSelector.SetHairColor(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor);
    }

    private void SetRoomBG(int roomLV)
    {
        if (SWDApplication.instance.mastersSystem.uiManager.roomBGGO == null)
        {
            return;
        }
        // Activated before the lookup, because GetComponentInChildren without arguments skips
        // inactive objects.
        SWDApplication.instance.mastersSystem.uiManager.roomBGGO.SetActive(true);
        UISprite roomBG = SWDApplication.instance.mastersSystem.uiManager.roomBGGO.GetComponentInChildren<UISprite>();
        if (roomBG != null)
        {
            // For roomLV 3, "00" pads to two digits: atlas BaseMapRoomA03 and sprite
            // BaseMap_Room_A_03. If the atlas is not found, the current atlas is kept but the
            // sprite name still changes.
            UIAtlas roomAtlas = ResourceManager.Instance.GetRoom("BaseMapRoomA" + roomLV.ToString("00"));
            if (roomAtlas != null)
            {
                roomBG.atlas = roomAtlas;
            }
            roomBG.spriteName = "BaseMap_Room_A_" + roomLV.ToString("00");
        }
        else
        {
            SWDApplication.UniWarningDebug("ERROR:找不到房間背景！");
        }
    }

    public void SetTargetName(string tName)
    {
        // Writes the same name into every non-null label.
        if (uiLabNames != null)
        {
            for (int nameI = 0; nameI < uiLabNames.Length; nameI++)
            {
                if (uiLabNames[nameI] != null)
                {
                    uiLabNames[nameI].text = tName;
                }
            }
        }
    }

    public void SetDialogContent()
    {
        if(uiLabDialogContent != null)
        {
            uiLabDialogContent.text = SentenceManager.GetSystemSentence(7032);
        }
    }

    public void SetTargetLevel(int lv)
    {
        if (uiLabLevel != null)
        {
            uiLabLevel.text = lv.ToString();
        }
    }
    #endregion

    private IEnumerator StartDialog()
    {
        // Timeline from EnterFinished: at 0.5 s the buttons hide and the dialog shows its
        // sentence. At 2.5 s the dialog hides and the buttons return.
        yield return new WaitForSeconds(0.5f);
        if (buttonsGO != null)
        {
            buttonsGO.SetActive(false);
        }
        if (dialogGO != null)
        {
            dialogGO.SetActive(true);
        }
        SetDialogContent();
        yield return new WaitForSeconds(2);
        if (dialogGO != null)
        {
            dialogGO.SetActive(false);
        }
        if (buttonsGO != null)
        {
            buttonsGO.SetActive(true);
        }
    }
}
