/*
 * Turns clicks on leaderboard controls into the action chosen by buttonEvent in the Inspector:
 * opening or closing the leaderboard UI, visiting the selected role, or requesting one category's
 * ranking. A category click records leaderboardType, sends the request and sets activeUpdate.
 * Update then polls the shared reply flags each frame. Once the reply for that type arrives, the
 * Leaderboard_Manager on eventObject builds the list. Opening hides the avatar; closing restores
 * it and switches the main buttons back after a short delay, and ActiveOnClick lets other scripts
 * run the same path as a click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Leaderboard_ButtonEvent : MonoBehaviour {

    /// <summary>
    /// Unity stores an enum field by its numeric value, so buttons set up in the Inspector keep
    /// their action only while existing entries keep their positions; new entries belong at the
    /// end.
    /// </summary>
    public enum ButtonEvent
    {
        OpenUI,
        Leaderboard_1Level,
        Leaderboard_2Money,
        Leaderboard_3Acting,
        Leaderboard_4Song,
        Leaderboard_5Manners,
        Leaderboard_6Sing,
        Leaderboard_7Dynamic,
        Leaderboard_8Clothes,
        Leaderboard_9Battle,
        CloseUI,
        Leaderboard_VisitTarget,
        Leaderboard_10Master,
        Leaderboard_11Furniture,
    }
    
    /// <summary>
    /// Chosen per button in the Inspector; ExecuteClickEvent switches on it.
    /// </summary>
    public ButtonEvent      buttonEvent;
    /// <summary>
    /// For category buttons this must hold the Leaderboard_Manager whose list Update builds; for
    /// OpenUI it is optional and, when set, is passed to InitialOptionUI.
    /// </summary>
    public GameObject       eventObject;

    ENUM_LeaderboardType    leaderboardType;
    bool                    activeUpdate;

    void Start()
    {
        // The masters button hides itself when the application language index is 0, so that
        // ranking can't be opened in that language.
        if (buttonEvent == ButtonEvent.Leaderboard_10Master && (int)SWDApplication.instance.language == 0)
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Polled each frame after a request is sent; when set, the list for leaderboardType is
        // built as soon as the reply to this button's own request arrives.
        if (activeUpdate)
        {
            // The masters ranking waits for its own flag, and every other category for a
            // leaderboard reply of its own type.
            if (leaderboardType == ENUM_LeaderboardType.ENUM_LeaderboardType_9 ? SWDApplication.instance.leaderboardSystem.requestMastersDataSuccess
                : JsonSlot_Leaderboard.RequestLeaderboardDataSuccess && JsonSlot_Leaderboard.RequestLeaderboardDataType == leaderboardType)
            {
                // A missing manager skips the build, but the flags below are still cleared, so the
                // reply is consumed either way.
                Leaderboard_Manager manager = eventObject.GetComponent<Leaderboard_Manager>();
                if (manager != null)
                {
                    manager.CreateRankList(leaderboardType);
                }

                // Only this button's flag is cleared with activeUpdate, so the list is built once
                // per reply and a reply that another button waits for is kept.
                if (leaderboardType == ENUM_LeaderboardType.ENUM_LeaderboardType_9)
                    SWDApplication.instance.leaderboardSystem.requestMastersDataSuccess = false;
                else
                    JsonSlot_Leaderboard.RequestLeaderboardDataSuccess = false;
                activeUpdate = false;
            }
        }
    }


    #region Method
    void OnClick()
    {
        ExecuteClickEvent();
    }

    void ExecuteClickEvent()
    {
        switch (buttonEvent)
        {
            case ButtonEvent.OpenUI:
                {
                    SWDApplication.instance.leaderboardSystem.AddLeaderboardUI();
                    if (eventObject != null)
                    {
                        SWDApplication.instance.leaderboardSystem.InitialOptionUI(eventObject);
                    }
                    // The avatar stays hidden while the leaderboard is open; CloseUI turns it back
                    // on.
                    SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                }
                break;

            #region ExtendButton

            case ButtonEvent.Leaderboard_1Level:
                GetLeaderboard(ENUM_LeaderboardType.ENUM_LeaderboardType_0);
                break;

            case ButtonEvent.Leaderboard_2Money:
                GetLeaderboard(ENUM_LeaderboardType.ENUM_LeaderboardType_1);
                break;

            case ButtonEvent.Leaderboard_3Acting:
                GetLeaderboard(ENUM_LeaderboardType.ENUM_LeaderboardType_2);
                break;

            case ButtonEvent.Leaderboard_4Song:
                GetLeaderboard(ENUM_LeaderboardType.ENUM_LeaderboardType_3);
                break;

            case ButtonEvent.Leaderboard_5Manners:
                GetLeaderboard(ENUM_LeaderboardType.ENUM_LeaderboardType_4);
                break;

            case ButtonEvent.Leaderboard_6Sing:
                GetLeaderboard(ENUM_LeaderboardType.ENUM_LeaderboardType_5);
                break;

            case ButtonEvent.Leaderboard_7Dynamic:
                GetLeaderboard(ENUM_LeaderboardType.ENUM_LeaderboardType_6);
                break;

            case ButtonEvent.Leaderboard_8Clothes:
                GetLeaderboard(ENUM_LeaderboardType.ENUM_LeaderboardType_7);
                break;

            case ButtonEvent.Leaderboard_9Battle:
                GetLeaderboard(ENUM_LeaderboardType.ENUM_LeaderboardType_8);
                break;

            #endregion

            case ButtonEvent.CloseUI:
                {
                    // Undoes what opening changed before the UI is removed: the avatar camera
                    // depth that Leaderboard_Manager.Start raised, and the avatar's clothes,
                    // visibility, position and zoom.
                    SWDApplication.instance.avatarSystem.ResetAvatarCameraDepth();
                    SWDApplication.instance.avatarSystem.SetDefaultCustom();
                    SWDApplication.instance.avatarSystem.SetAvatarActive(true);
                    SWDApplication.instance.avatarSystem.ResetDefaultPosition();
                    SWDApplication.instance.avatarSystem.ChangeAvatarZoom(WearMode.Normal);
                    SWDApplication.instance.leaderboardSystem.RemoveLeaderboardUI();
                    // Started on the application object rather than this component, so the delayed
                    // Switch_1 still runs if removing the UI disables or destroys this button.
                    SWDApplication.instance.StartCoroutine(DestroyLeaderboard());
                }
                break;

            case ButtonEvent.Leaderboard_VisitTarget:
                {
                    // Visits whichever role a Leaderboard_ItemDetail click last stored in
                    // currentSelectRole.
                    JsonSlot_Social.Visit(ENUM_VisitType.ENUM_VisitType_Leaderboard, SWDApplication.instance.leaderboardSystem.currentSelectRole, 0);
                }
                break;

            case ButtonEvent.Leaderboard_10Master:
                {
                    // Masters data is requested by the weekly schedule ID rather than a refresh
                    // timestamp, and its reply is awaited on the separate masters flag checked in
                    // Update.
                    JsonSlot_Masters.GetMastersRanking(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID(), 0);
                    leaderboardType = ENUM_LeaderboardType.ENUM_LeaderboardType_9;
                    activeUpdate = true;
                }
                break;

            case ButtonEvent.Leaderboard_11Furniture:
                {
                    GetLeaderboard(ENUM_LeaderboardType.ENUM_LeaderboardType_10);
                }
                break;
        }
    }

    void GetLeaderboard(ENUM_LeaderboardType type)
    {
        // Set before activeUpdate so that Update matches the reply against this type; a second
        // click before the reply arrives only replaces the type awaited.
        leaderboardType = type;
        // The timestamp that the role system holds for this type is sent along with the request.
        int iLastRefreshTS = SWDApplication.instance.roleSystem.GetLeaderboardRefreshTS(type);
        JsonSlot_Leaderboard.GetLeaderboard(type, iLastRefreshTS);
        activeUpdate = true;
    }

    

    IEnumerator DestroyLeaderboard()
    {
        // The main buttons are switched back 0.2 seconds after the close click.
        yield return new WaitForSeconds(0.2f);
        UI_MainButtonControl.instance.Switch_1(true);
    }

    

    /// <summary>
    /// Public entry used by Leaderboard_Manager's default and battle coroutines to act as if this
    /// button had been clicked.
    /// </summary>
    public void ActiveOnClick()
    {
        OnClick();
    }
    #endregion
}
