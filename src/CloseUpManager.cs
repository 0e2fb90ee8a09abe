/*
 * Sets up a close-up photo screen. On start it shows and places the shared avatar, loads four
 * layered sprites from one atlas named by the close-up record, and plays a default pose. The
 * record is looked up by the close-up GUID held in the application's close-up system. Its
 * field-of-view value picks one of three position/scale pairs set in the inspector. Update keeps
 * the avatar on the chosen pair by re-applying it whenever the avatar's x position differs. It
 * also clears the close-up system's accepted-photo flag whenever it finds it set. Each pose method
 * switches the avatar to one fixed animation.
 */
using UnityEngine;
using JsonSlot_Package;



public class CloseUpManager : MonoBehaviour {
    public enum CloseUpType
    {
        CloseUpType_Type_1 = 1, //45度展示(半)
        CloseUpType_Type_2,     //正面展示(半)
        CloseUpType_Type_3,     //45度展示(全)
        CloseUpType_Type_4,     //正面展示(全)
        CloseUpType_Type_5,     //背面展示
    }

    /// <summary>
    /// The four sprites share one atlas and take their sprite names from the record's picture name
    /// plus a fixed suffix, both set in SetupClosUp.
    /// </summary>
    public UISprite closeUpBackground;
    public UISprite closeUpEffect;
    public UISprite closeUpBack;
    public UISprite closeUpFront;
    public GameObject checkWindows;

    /// <summary>
    /// Three inspector-tunable position/scale pairs; the record's field of view selects which one
    /// is applied.
    /// </summary>
    [Header("特寫Avatar位置與縮放")]
    public Vector3 avatarPosClose = new Vector3(0.0f, -2.6f, 1.0f);
    public Vector3 avatarScaleClose = new Vector3(2.0f, 2.0f, 1.0f);
    public Vector3 avatarPosMiddle = new Vector3(0.0f, -3.3f, 1.0f);
    public Vector3 avatarScaleMiddle = new Vector3(2.5f, 2.5f, 1.0f);
    public Vector3 avatarPosFar = new Vector3(0.0f, -5.6f, 1.0f);
    public Vector3 avatarScaleFar = new Vector3(3.8f, 3.8f, 1.0f);


    /// <summary>
    /// The pair last chosen by SetupClosUp, which Update restores. Both stay at zero until a
    /// field-of-view case assigns them.
    /// </summary>
    private Vector3 CurrentPosition = new Vector3();
    private Vector3 CurrentScale = new Vector3();

    // Use this for initialization
    void Start () {
        // Runs before the panel size is handed to the capture tool. The size comes from the
        // UIPanel on this object, and that step is skipped when there is none.
        SetupClosUp();

        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            SWDApplication.instance.captureTool.InitialWinSize(new Vector2(panel.width, panel.height));
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (SWDApplication.instance.closeUpSystem.AcceptPhotoSuccess == true)
        {
            // A set flag is cleared on the next frame this component updates.
            SWDApplication.instance.closeUpSystem.AcceptPhotoSuccess = false;
        }

        // Only the x coordinate is compared, so a change in y or z alone triggers nothing. When x
        // differs, both position and scale are re-applied.
        if (SWDApplication.instance.avatarSystem.GetAvatarPostion().x != CurrentPosition.x)
        {
            SWDApplication.instance.avatarSystem.SetAvatarPosition(CurrentPosition);
            SWDApplication.instance.avatarSystem.SetAvatarScale(CurrentScale);
        }
    }
    public void SetupClosUp()
    {
        // Animation time and visibility are set first. The middle pair is then applied, so the
        // avatar has a placement even if the record lookup below fails.
        SWDApplication.instance.avatarSystem.ChangeAnimationTime(8);
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);

        SWDApplication.instance.avatarSystem.SetAvatarPosition(avatarPosMiddle);
        SWDApplication.instance.avatarSystem.SetAvatarScale(avatarScaleMiddle);

        // 設定內容
        S_CloseUp_Tmp sData = GameDataDB.CloseUpDB.GetData(SWDApplication.instance.closeUpSystem.CloseUpGUID);

        // Without a record the sprites keep their current atlas and names, no pose is set, and
        // CurrentPosition/CurrentScale keep their previous values.
        if(sData == null)
        {
            return;
        }

        UIAtlas atlasTypes = ResourceManager.Instance.GetCloseUp(sData.PicName);

        closeUpBackground.atlas = atlasTypes;
        closeUpEffect.atlas = atlasTypes;
        closeUpBack.atlas = atlasTypes;
        closeUpFront.atlas = atlasTypes;

        // Example: picture name "A" gives sprites "A_Background", "A_Effect", "A_Back" and
        // "A_Front", all expected in the same atlas.
        closeUpBackground.spriteName = sData.PicName + "_Background";
        closeUpEffect.spriteName = sData.PicName + "_Effect";
        closeUpBack.spriteName = sData.PicName + "_Back";
        closeUpFront.spriteName = sData.PicName + "_Front";

        // 依照視野位置不同而有不同效果

        switch (sData.FieldOfView)
        {
            // Each case applies its pair and also records it in CurrentPosition/CurrentScale so
            // Update can restore it. A value outside these three cases leaves the middle pair
            // applied but not recorded.
            case ENUM_FieldOfView.ENUM_FieldOfView_Close:
                SWDApplication.instance.avatarSystem.SetAvatarPosition(avatarPosClose);
                SWDApplication.instance.avatarSystem.SetAvatarScale(avatarScaleClose);
                CurrentPosition = avatarPosClose;
                CurrentScale = avatarScaleClose;
                break;
            case ENUM_FieldOfView.ENUM_FieldOfView_Middle:
                SWDApplication.instance.avatarSystem.SetAvatarPosition(avatarPosMiddle);
                SWDApplication.instance.avatarSystem.SetAvatarScale(avatarScaleMiddle);
                CurrentPosition = avatarPosMiddle;
                CurrentScale = avatarScaleMiddle;
                break;
            case ENUM_FieldOfView.ENUM_FieldOfView_Far:
                SWDApplication.instance.avatarSystem.SetAvatarPosition(avatarPosFar);
                SWDApplication.instance.avatarSystem.SetAvatarScale(avatarScaleFar);
                CurrentPosition = avatarPosFar;
                CurrentScale = avatarScaleFar;
                break;
        }
        // The default pose is applied last, after placement.
        ChangePoseOne();
    }

    /// <summary>
    /// Returns null if the checkWindows object has no CloseUpCheckWindows component.
    /// </summary>
    public CloseUpCheckWindows getCheckWindows()
    {
        return checkWindows.GetComponent<CloseUpCheckWindows>();
    }

    /// <summary>
    /// Each ChangePose method maps to one fixed avatar pose.
    /// </summary>
    public void ChangePoseOne()
    {
        SWDApplication.instance.avatarSystem.ChangeAnimation(ENUM_AvatarPose.ENUM_AvatarPose_Smile);
    }
    public void ChangePoseTwo()
    {
        SWDApplication.instance.avatarSystem.ChangeAnimation(ENUM_AvatarPose.ENUM_AvatarPose_ShowGift);
    }
    public void ChangePoseThree()
    {
        SWDApplication.instance.avatarSystem.ChangeAnimation(ENUM_AvatarPose.ENUM_AvatarPose_Sitting);
    }
    public void ChangePoseFour()
    {
        SWDApplication.instance.avatarSystem.ChangeAnimation(ENUM_AvatarPose.ENUM_AvatarPose_CloseEye);
    }
    public void ChangePoseFive()
    {
        SWDApplication.instance.avatarSystem.ChangeAnimation(ENUM_AvatarPose.ENUM_AvatarPose_Elbow);
    }
    public void ChangePoseSix()
    {
        SWDApplication.instance.avatarSystem.ChangeAnimation(ENUM_AvatarPose.ENUM_AvatarPose_Clap);
    }
}
