/*
 * Shows one of several work avatars playing a work animation for a set time, then returns it to
 * idle. On its first Update after the avatar system exists, it registers through InitialWorkModel
 * and deactivates its own game object, so later enables start the animations. Each enable picks
 * the model and clip from the loaded scene and the selected work or notice GUIDs.
 * ChangeWorkAnimation then shows that model and starts the timer that Update counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class Avatar_WorkModelController : MonoBehaviour
{
    /// <summary>
    /// Each entry's index must equal the integer value of its ENUM_WorkModelType, because both this
    /// array and avatarAnimator are indexed by that cast.
    /// </summary>
    public GameObject[] workAvatars;
    private List<Animator> avatarAnimator = new List<Animator>();
    private ENUM_WorkModelType currentModelType = ENUM_WorkModelType.ENUM_WorkModelType_LeisureDress;
    public float changeAnimationTime = 3f;
    private float changeCount;
    private bool activeAnimation = false;
    /// <summary>
    /// Static and shared by all instances: false while a work clip runs, true once Update has
    /// switched to idle.
    /// </summary>
    public static bool WorkAnimationSuccess = false;
    public static bool avatarIsHolding;

    private bool isInitial = false;

    private Quaternion defaultRotate;

    void Start()
    {
        for (int i = 0; i < workAvatars.Length; i++)
        {
            avatarAnimator.Add(workAvatars[i].GetComponent<Animator>());
        }
        defaultRotate = workAvatars[0].transform.localRotation;
    }

    void OnEnable()
    {
        // Enables that happen before registration change nothing.
        if (isInitial == false)
            return;

        for (int i = 0; i < workAvatars.Length; i++)
        {
            workAvatars[i].transform.localRotation = defaultRotate;
        }
        int currentSelectedWork = SWDApplication.instance.tempDataSystem.selectedWorkGUID;
        int currentSelectedNotice = SWDApplication.instance.tempDataSystem.selectedNoticeGUID;
        ENUM_WorkModelType selectModelType = ENUM_WorkModelType.ENUM_WorkModelType_LeisureDress;
        // When both GUIDs are zero, or both are non-zero, outside the leisure map, no clip starts,
        // but the leisure type is still written to the avatar system.
        if (Application.loadedLevelName.Equals("Star_LeisureMap"))
        {
            ChangeWorkAnimation(selectModelType, "103_walk");
        }
        else if (currentSelectedWork == 0 && currentSelectedNotice != 0)
        {
            selectModelType = ENUM_WorkModelType.ENUM_WorkModelType_NormalDress;
            ChangeWorkAnimation(ENUM_WorkModelType.ENUM_WorkModelType_NormalDress, "115_dance");
        }
        else if (currentSelectedWork != 0 && currentSelectedNotice == 0)
        {
            S_WageEarners_Tmp tmp = GameDataDB.WageEarnersDB.GetData(currentSelectedWork);
            if (tmp != null)
            {
                // Types other than train and wage keep the leisure default.
                if (tmp.Type == ENUM_WageEarnersType.ENUM_WageEarnersType_Train)
                    selectModelType = ENUM_WorkModelType.ENUM_WorkModelType_LeisureDress;
                else if (tmp.Type == ENUM_WageEarnersType.ENUM_WageEarnersType_Wage)
                    selectModelType = ENUM_WorkModelType.ENUM_WorkModelType_NormalDress;
                ChangeWorkAnimation(selectModelType, tmp.JobsAct);
            }
            else
            {
                selectModelType = ENUM_WorkModelType.ENUM_WorkModelType_LeisureDress;
                ChangeWorkAnimation(selectModelType, "115_dance");
            }
        }

        SWDApplication.instance.avatarSystem.currentWorkModelType = selectModelType;
    }

    void Update()
    {
        if (isInitial == false && SWDApplication.instance.avatarSystem != null)
        {
            SWDApplication.instance.avatarSystem.InitialWorkModel(this);
            isInitial = true;
            gameObject.SetActive(false);
        }

        if (activeAnimation)
        {
            // Adds a fixed 1/60 s per frame, so the default of 3 seconds is 180 frames whatever
            // the real frame rate.
            changeCount += 1f / 60f;
            // While avatarIsHolding is set, the clip runs past the limit; idle plays on the first
            // frame after it clears.
            if (changeCount >= changeAnimationTime && !avatarIsHolding)
            {
                avatarAnimator[(int)currentModelType].Play("100_idle1");
                activeAnimation = false;
                WorkAnimationSuccess = true;
            }
        }
    }

    public void ChangeWorkAnimation(ENUM_WorkModelType modelID, string animationStr)
    {
        if (avatarAnimator != null)
        {
            currentModelType = modelID;

            for (int i = 0; i < workAvatars.Length; i++)
            {
                if (i == (int)currentModelType)
                {
                    workAvatars[i].SetActive(true);
                }
                else
                {
                    workAvatars[i].SetActive(false);
                }
            }

            changeCount = 0;

            avatarAnimator[(int)currentModelType].Play(animationStr);
            activeAnimation = true;
            WorkAnimationSuccess = false;
            SWDApplication.UniDebug("重置工作模型動畫 : " + animationStr);
        }
    }
}
