/*
 * Moves the avatar between zoom levels in response to UI input, either by stepping through a
 * four-row table of target scales and Y positions or by applying one fixed preset per wear mode.
 * In scroll mode, a press records where the touch started and the release steps one level in the
 * swipe's direction. In magnifier mode, each click advances to the next level, and other modes
 * snap straight to their preset. Stepped changes are animated: SetZoom stores the target and the
 * per-frame increments, and Update moves scale and Y toward the target every frame. The current
 * level is kept in the avatar system's avatarScrollMode, which the stepping calls read and write.
 */
using UnityEngine;

public class Avatar_WearZoom : MonoBehaviour
{
    public WearMode wearMode;

    /// <summary>
    /// Target scale and Y for the current step. Update ends each animation on these exact values,
    /// and SetWearModeZoom applies them at once.
    /// </summary>
    private Vector3 avatarSize;
    private float avatarPositionY;

    /// <summary>
    /// Scale when the animation started. Comparing its x with avatarSize.x decides whether Update
    /// grows or shrinks the avatar.
    /// </summary>
    private Vector3 originSize;

    private int mode;
    private bool activeScale;
    private float scaleValue;
    /// <summary>
    /// Counted as scaleDuration * 60 frames, so it matches real time only at 60 frames per second;
    /// 0.5 gives 30 steps.
    /// </summary>
    public float scaleDuration = 0.5f;
    private float scaleAddition = 0.01f;
    private float positionAddition;
    private float positionValue;

    /// <summary>
    /// Screen Y of the press; only the sign of the release's offset from it is used.
    /// </summary>
    private float pressPoint, scrollDistance;
    private bool ignoreRelease;
    private void OnEnable()
    {

    }

    void OnPress(bool isPress)
    {

        if (wearMode != WearMode.ScrollMode)
        {
            SWDApplication.UniDebug("Not Scorll mode");
            return;
        }

        // A press or release that arrives during an animation cancels it and is otherwise ignored,
        // leaving the avatar at whatever intermediate scale it reached. The release of a press
        // that cancelled it is ignored as well.
        if (activeScale)
        {
            activeScale = false;
            ignoreRelease = isPress;
            SWDApplication.UniDebug("Now activeScale");
            return;
        }

        if (isPress)
        {
            // The level is read when the press starts, so the release steps from the level stored
            // in the avatar system.
            mode = SWDApplication.instance.avatarSystem.avatarScrollMode;
            SWDApplication.UniDebug("Current mode : " + mode);
            pressPoint = UICamera.currentTouch.pos.y;
        }
        else if (ignoreRelease)
        {
            ignoreRelease = false;
        }
        else
        {
            // Any non-zero distance moves exactly one level along Shoes, Low, Lenient, High. For
            // example, from Low a negative distance goes to Lenient. A zero distance, or a level
            // already at the end of the chain in that direction, leaves the zoom unchanged.
            scrollDistance = UICamera.lastTouchPosition.y - pressPoint;

            if (scrollDistance < 0) //Close
            {
                if (mode == (int)ScrollMode.Shoes)
                {
                    SetZoom((int)ScrollMode.Low);
                }
                else if (mode == (int)ScrollMode.Low)
                {
                    SetZoom((int)ScrollMode.Lenient);
                }
                else if (mode == (int)ScrollMode.Lenient)
                {
                    SetZoom((int)ScrollMode.High);
                }
            }
            else if (scrollDistance > 0) //Zoom out
            {
                if (mode == (int)ScrollMode.High)
                {
                    SetZoom((int)ScrollMode.Lenient);
                }
                else if (mode == (int)ScrollMode.Lenient)
                {
                    SetZoom((int)ScrollMode.Low);
                }
                else if (mode == (int)ScrollMode.Low)
                {
                    SetZoom((int)ScrollMode.Shoes);
                }
            }
        }
    }

    /// <summary>
    /// Moves the animation one fixed step per frame; the increments are unsigned, so the direction
    /// comes from the branch taken. For example, with a 0.5 s duration from scale 1.5 to 2.5, the
    /// scale rises by about 0.033 and Y falls by about 1.64/30 ≈ 0.055 each frame.
    /// </summary>
    void Update()
    {
        if (activeScale)
        {
            if (avatarSize.x > originSize.x)
            {
                if (scaleValue < avatarSize.x)
                {
                    scaleValue += scaleAddition;
                    Vector3 scaleVec3 = new Vector3(scaleValue, scaleValue, avatarSize.z);
                    SWDApplication.instance.avatarSystem.SetAvatarScale(scaleVec3);

                    positionValue -= positionAddition;
                    SWDApplication.instance.avatarSystem.SetAvatarPosition(1, positionValue);
                }
                else
                {
                    // The last step can pass the target by up to one increment. This branch then
                    // sets the exact target scale and Y and ends the animation.
                    SWDApplication.instance.avatarSystem.SetAvatarScale(avatarSize);
                    SWDApplication.instance.avatarSystem.SetAvatarPosition(1, avatarPositionY);
                    activeScale = false;
                }
            }
            else if (avatarSize.x < originSize.x)
            {
                if (scaleValue > avatarSize.x)
                {
                    scaleValue -= scaleAddition;
                    Vector3 scaleVec3 = new Vector3(scaleValue, scaleValue, avatarSize.z);
                    SWDApplication.instance.avatarSystem.SetAvatarScale(scaleVec3);

                    positionValue += positionAddition;
                    SWDApplication.instance.avatarSystem.SetAvatarPosition(1, positionValue);
                }
                else
                {
                    SWDApplication.instance.avatarSystem.SetAvatarScale(avatarSize);
                    SWDApplication.instance.avatarSystem.SetAvatarPosition(1, avatarPositionY);
                    activeScale = false;
                }
            }
        }
    }

    /// <summary>
    /// Scroll mode reacts to presses rather than clicks. Magnifier mode cycles through the levels
    /// with an animation, and any other mode applies its preset immediately.
    /// </summary>
    void OnClick()
    {
        if (wearMode == WearMode.ScrollMode)
            return;

        if (wearMode == WearMode.Magnifier)
        {
            SetZoom();
        }
        else
        {
            SetWearModeZoom();
        }
    }

    /// <summary>
    /// No animation is used here. Wear modes without a case reapply whatever targets the fields
    /// already hold.
    /// </summary>
    void SetWearModeZoom()
    {
        switch (wearMode)
        {
            case WearMode.Normal:
                avatarSize = new Vector3(1.5f, 1.5f, 1f);
                avatarPositionY = -1.66f;
                break;
            case WearMode.WearShoes:
                avatarSize = new Vector3(1.1f, 1.1f, 1f);
                // The shoes preset offsets its base Y by a float stored in the account settings.
                avatarPositionY = -0.99f + SWDApplication.instance.gsScript.AccountGetFloat(ENUM_GlobalPrefsFloat.SystemShoesAvatarPositionYSub);
                break;
            case WearMode.CreateRole:
                avatarSize = new Vector3(3.5f, 3.5f, 1f);
                if (Application.loadedLevelName.Equals("Star_Login") || Application.loadedLevelName.Equals("Star_LoginCN"))
                    avatarPositionY = -5.2f;
                else
                    avatarPositionY = -5f;

                SWDApplication.instance.avatarSystem.SetAvatarPosition(0, 0.7f);
                break;
        }

        SWDApplication.instance.avatarSystem.SetAvatarPosition(1, avatarPositionY);
        SWDApplication.instance.avatarSystem.SetAvatarScale(avatarSize);
        SWDApplication.UniWarningDebug("Set Avatar Y : " + avatarPositionY);
    }

    /// <summary>
    /// Example: a stored level of 3 becomes 4, which selects row 0 (scale 1.5, Y -1.66) and stores
    /// 0 back.
    /// </summary>
    void SetZoom()
    {
        mode = SWDApplication.instance.avatarSystem.avatarScrollMode;

        activeScale = true;
        originSize = SWDApplication.instance.avatarSystem.GetAvatarSize();
        scaleValue = originSize.x;

        positionValue = SWDApplication.instance.avatarSystem.GetAvatarPostion().y;

        mode = SWDApplication.instance.avatarSystem.avatarScrollMode;
        mode++;

        switch (mode % 4)
        {
            case 0:
                avatarSize = new Vector3(1.5f, 1.5f, 1f);
                avatarPositionY = -1.66f;
                break;
            case 1:
                avatarSize = new Vector3(2.5f, 2.5f, 1f);
                avatarPositionY = -3.3f;
                break;
            case 2:
                avatarSize = new Vector3(3.5f, 3.5f, 1f);
                avatarPositionY = -5f;
                break;
            case 3:
                avatarSize = new Vector3(1.1f, 1.1f, 1f);
                avatarPositionY = -0.99f + SWDApplication.instance.gsScript.AccountGetFloat(ENUM_GlobalPrefsFloat.SystemShoesAvatarPositionYSub);
                break;
        }

        // The full change divided by scaleDuration * 60 gives the per-frame steps, for example
        // |2.5 - 1.5| / 30.
        scaleAddition = Mathf.Abs((avatarSize.x - originSize.x) / (scaleDuration * 60));
        positionAddition = Mathf.Abs((SWDApplication.instance.avatarSystem.GetAvatarPostion().y - avatarPositionY) / (scaleDuration * 60));
        // Stored before the animation runs, so readers of avatarScrollMode already see the target
        // level.
        SWDApplication.instance.avatarSystem.avatarScrollMode = mode % 4;

        SWDApplication.UniDebug("Change mode : " + mode);
    }   

    /// <summary>
    /// Same table and animation as SetZoom(), but it jumps to the given level instead of the next
    /// one.
    /// </summary>
    void SetZoom(int zoom)
    {
        activeScale = true;
        originSize = SWDApplication.instance.avatarSystem.GetAvatarSize();
        scaleValue = originSize.x;

        positionValue = SWDApplication.instance.avatarSystem.GetAvatarPostion().y;

        mode = zoom;

        switch (mode % 4)
        {
            case 0:
                avatarSize = new Vector3(1.5f, 1.5f, 1f);
                avatarPositionY = -1.66f;
                break;
            case 1:
                avatarSize = new Vector3(2.5f, 2.5f, 1f);
                avatarPositionY = -3.3f;
                break;
            case 2:
                avatarSize = new Vector3(3.5f, 3.5f, 1f);
                avatarPositionY = -5f;
                break;
            case 3:
                avatarSize = new Vector3(1.1f, 1.1f, 1f);
                avatarPositionY = -0.99f + SWDApplication.instance.gsScript.AccountGetFloat(ENUM_GlobalPrefsFloat.SystemShoesAvatarPositionYSub);
                break;
        }

        scaleAddition = Mathf.Abs((avatarSize.x - originSize.x) / (scaleDuration * 60));
        positionAddition = Mathf.Abs((SWDApplication.instance.avatarSystem.GetAvatarPostion().y - avatarPositionY) / (scaleDuration * 60));
        SWDApplication.instance.avatarSystem.avatarScrollMode = mode % 4;

        SWDApplication.UniDebug("Change mode : " + mode);
    }

    public void ActiveOnClick()
    {
        OnClick();
    }

    /// <summary>
    /// Later clicks and presses follow the new mode.
    /// </summary>
    public void ChangeZoom(WearMode changeMode)
    {
        wearMode = changeMode;
        SetWearModeZoom();
        SWDApplication.UniWarningDebug("Change Avatar Zoom Mode : " + changeMode);
    }
}
