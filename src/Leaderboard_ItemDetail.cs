/*
 * Fills and drives one row of a ranking list, or the player's own row when selfDetail is set.
 * SetRankItemDetail picks the digit graphic group by the rank's number of digits, copies the
 * detail texts into labels and picks the medal sprite. Clicking a row stores its role as
 * currentSelectRole, which every row's Update compares against to show its highlight. The click
 * also shows that role's clothes, asking the server when none are cached, and the return button's
 * collider stays off until they are applied.
 */
using UnityEngine;

public class Leaderboard_ItemDetail : MonoBehaviour {

    public UISprite selectedMask;
    public GameObject[] rankPngGroup;

    public UISprite FirstRank;
    public UISprite rankSprite;

    public UILabel[] rankDetail;
    public bool     selfDetail;
    public GameObject    returnButton;

    /// <summary>
    /// Role ID of this row, set by SetRankItemDetail and used for selection and avatar lookups.
    /// </summary>
    int     targetID;

    ENUM_LeaderboardType leaderboardType;

    /// <summary>
    /// Set while a server request for this row's avatar is pending; Update clears it.
    /// </summary>
    bool requestAvatar = false;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () {

        // The highlight follows the shared currentSelectRole, so only the selected row shows its
        // mask; the player's own row skips it, its mask shows "not in rank".
        if (!selfDetail)
        {
            if (SWDApplication.instance.leaderboardSystem.currentSelectRole == targetID)
            {
                selectedMask.enabled = true;
            }
            else
            {
                selectedMask.enabled = false;
            }
        }

        // The shared flag is taken only for the reply to this row's role.
        if (requestAvatar)
        {
            if (JsonSlot_Leaderboard.RequestLeaderboardAvatarSuccess && JsonSlot_Leaderboard.RequestLeaderboardAvatarRoleID == targetID)
            {
                requestAvatar = false;
                JsonSlot_Leaderboard.RequestLeaderboardAvatarSuccess = false;
                // The avatar is read again from the role system once the reply arrives, rather
                // than taken from the reply itself.
                UpdateSelectTargetClothesFromServer(SWDApplication.instance.roleSystem.GetLeaderboardAvatar(targetID));
            }
        }
	}   

    void OnClick()
    {
        SWDApplication.instance.leaderboardSystem.currentSelectRole = targetID;
        // The return button stays blocked until clothes are applied, either by the cached path or
        // by the server reply.
        SwitchClickEnable(false);
        UpdateSelectTargetClothes(SWDApplication.instance.roleSystem.GetLeaderboardAvatar(targetID));
    }

    void UpdateSelectTargetClothesFromServer(S_LeaderboardAvatar avatarData)
    {
        if (avatarData != null)
        {
            SWDApplication.instance.leaderboardSystem.UpdateLeaderboardAvatarClothes(avatarData);
        } 
        else
        {
            SWDApplication.UniWarningDebug("無法取得資料");
        }
        // Re-enabled even when the data is still missing, so a failed reply doesn't leave the
        // return button blocked.
        SwitchClickEnable(true);
    }

    void UpdateSelectTargetClothes(S_LeaderboardAvatar avatarData)
    {
        if (avatarData != null)
        {
            SWDApplication.instance.leaderboardSystem.UpdateLeaderboardAvatarClothes(avatarData);
            SwitchClickEnable(true);
            SWDApplication.ReleaseUnusedMemory();
        }
        else
        {
            //要求 Leaderboard Avatar
            SWDApplication.UniWarningDebug("取Avatar資料失敗 重新向Server要求資料");

            // Not cached: ask the server, sending this role's last refresh timestamp, and let
            // Update finish once the reply for targetID arrives.
            int iLastRefreshTS = SWDApplication.instance.roleSystem.GetLeaderboardAvatarLastRefreshTS(targetID);
            JsonSlot_Leaderboard.GetLeaderboardAvatar(targetID, ENUM_TargetAvatarType.ENUM_ENUM_TargetAvatarType_Leaderboard, iLastRefreshTS);
            requestAvatar = true;
        }
    }

    public void ShowNotInRank(bool inRank)
    {
        // The parameter sets the mask directly: Leaderboard_Manager passes true when the player
        // has no row in the list and false when it has one.
        selectedMask.enabled = inRank;
    }

    public void SetRankItemDetail(int iRoleID, int iRank, string[] details)
    {
        // All digit groups are hidden first, so a reused row never shows a stale number; a rank of
        // 0 or less, or 10000 and above, leaves them all hidden.
        for (int i = 0; i < rankPngGroup.Length; i++)
        {
            rankPngGroup[i].SetActive(false);
        }

        targetID = iRoleID;

        if (iRank <= 0)
        {
            rankPngGroup[0].SetActive(false);
            rankPngGroup[1].SetActive(false);
            rankPngGroup[2].SetActive(false);
            rankPngGroup[3].SetActive(false);
        }
        else if (iRank < 10 && iRank > 0)
        {
            rankPngGroup[0].GetComponent<PngNumber>().SetPngNumber(iRank);
            rankPngGroup[0].SetActive(true);
        }
        else if (iRank >= 10 && iRank < 100)
        {
            rankPngGroup[1].GetComponent<PngNumber>().SetPngNumber(iRank);
            rankPngGroup[1].SetActive(true);
        }
        else if (iRank >= 100 && iRank < 1000)
        {
            rankPngGroup[2].GetComponent<PngNumber>().SetPngNumber(iRank);
            rankPngGroup[2].SetActive(true);
        }
        else if (iRank >= 1000 && iRank < 10000)
        {
            rankPngGroup[3].GetComponent<PngNumber>().SetPngNumber(iRank);
            rankPngGroup[3].SetActive(true);
        }

        // Texts beyond the label count are dropped, and labels beyond the text count keep their
        // old text.
        for (int i = 0; i < details.Length; i++)
        {
            if (i < rankDetail.Length)
            {
                rankDetail[i].text = details[i];
            }
        }


        // Rows without medal sprites stop here, after the number and the texts are set.
        if (FirstRank == null || rankSprite==null)
            return;

        if (iRank == 1)
        {
            FirstRank.enabled = true;
            rankSprite.spriteName = "Lable_1st";
        }
        else if(iRank == 2)
        {
            FirstRank.enabled = false;
            rankSprite.spriteName = "Lable_2nd";
        }
        else if(iRank == 3)
        {
            FirstRank.enabled = false;
            rankSprite.spriteName = "Lable_3rd";
        }
        else
        {
            FirstRank.enabled = false;
            rankSprite.spriteName = "Lable_other";
        }
    }
    
    void SwitchClickEnable(bool isEnable)
    {
        BoxCollider returnBoxCollider = returnButton.GetComponent<BoxCollider>();

        if (returnBoxCollider != null)
        {
            returnBoxCollider.enabled = isEnable;
        }
    }
}
