/*
 * Plays UI transitions in which one set of objects animates out and is deactivated while another
 * is activated and animates in. Each phase waits for the longest duration its IUIOpera components
 * report. Instance methods run the inspector-set arrays forwards or backwards, then set one
 * object's active state. Static methods take arrays from code and call a handler at the end. Every
 * sequence runs as a coroutine on SWDApplication.instance and keeps touch disabled from its start
 * until its last step.
 */
using UnityEngine;
using System.Collections;

public class UIFade : MonoBehaviour
{
    /// <summary>
    /// Condition checked by OnClick; MainQuestOpenStrengthen makes the forward play depend on the
    /// main quest check.
    /// </summary>
    public enum ENUM_SpecialCondition
    {
        None = 0,
        MainQuestOpenStrengthen = 1
    }

    [SerializeField]
    ENUM_SpecialCondition specialCondition;
    [SerializeField]
    GameObject[] moveIn;
    [SerializeField]
    GameObject[] moveOut;
    /// <summary>
    /// Set active or inactive, as status says, when either instance sequence ends.
    /// </summary>
    [SerializeField]
    GameObject onFadeEndChangeStatus;
    [SerializeField]
    bool status;

    public void OnClick()
    {
        if (specialCondition == ENUM_SpecialCondition.MainQuestOpenStrengthen)
        {
            // A failed check drops the click with no transition and no change to touch.
            if (!SWDApplication.instance.questSystem.CheckMainQuestOpenFunction(ENUM_MainQuestOpenFunction.ENUM_MainQuestOpenFunction_10, 0))
            {
                return;
            }
        }
        // Hosting the coroutine on SWDApplication.instance keeps it running even when this object
        // is among those the fade deactivates.
        SWDApplication.instance.StartCoroutine(ExecuteForward());
    }

    public void PlayForward()
    {
        // Same as OnClick without the quest condition.
        SWDApplication.instance.StartCoroutine(ExecuteForward());
    }


    public void PlayReverse()
    {
        // Runs the sets swapped: moveIn animates out first, then moveOut is activated and animates
        // in.
        SWDApplication.instance.StartCoroutine(ExecuteReverse());
    }

    //MOVEOUT -> MOVEIN
    IEnumerator ExecuteForward()
    {
        // Touch stays off until the final step, after both waits.
        SWDApplication.DisableTouch();

        float waitSec = 0;
        //MOVEOUT
        if (moveOut != null)
        {
            // Null entries are skipped in every loop, so inspector arrays may contain gaps.
            for (int i = 0; i < moveOut.Length; i++)
            {
                if (moveOut[i] == null)
                {
                    continue;
                }
                // An object without IUIOpera is hidden at once and adds no wait. Others start
                // their move-out and report how long it takes.
                IUIOpera iUIOp = moveOut[i].GetComponent(typeof(IUIOpera)) as IUIOpera;
                if (iUIOp == null)
                {
                    moveOut[i].SetActive(false);
                    continue;
                }
                float sec = iUIOp.UIMoveOut();
                // The phase waits for the slowest report: 0.3 and 0.5 seconds give a wait of 0.5.
                if (sec > waitSec)
                {
                    waitSec = sec;
                }
            }
            //等待時間
            yield return new WaitForSeconds(waitSec);
            //關閉物件
            for (int i = 0; i < moveOut.Length; i++)
            {
                if (moveOut[i] == null)
                {
                    continue;
                }
                // Animated objects are deactivated only after the wait, so their move-out stays
                // visible.
                moveOut[i].SetActive(false);
            }
        }

        // Reset so the move-in wait does not inherit the move-out length.
        waitSec = 0;
        //MOVEIN
        if (moveIn != null)
        {
            for (int i = 0; i < moveIn.Length; i++)
            {
                if (moveIn[i] == null)
                {
                    continue;
                }
                // Activated before UIMoveIn so the tween plays on a visible object; objects
                // without IUIOpera simply appear.
                moveIn[i].SetActive(true);
                IUIOpera iUIOp = moveIn[i].GetComponent(typeof(IUIOpera)) as IUIOpera;
                if (iUIOp == null)
                {
                    continue;
                }
                float sec = iUIOp.UIMoveIn();
                if (sec > waitSec)
                {
                    waitSec = sec;
                }
            }
            //等待時間
            yield return new WaitForSeconds(waitSec);
        }

        // Applied after both phases in forward and reverse alike, so either direction leaves the
        // same status.
        if (onFadeEndChangeStatus != null)
        {
            onFadeEndChangeStatus.SetActive(status);
        }
        SWDApplication.EnableTouch();
    }

    //MOVEIN -> MOVEOUT
    IEnumerator ExecuteReverse()
    {
        SWDApplication.DisableTouch();

        float waitSec = 0;
        //MOVEREV
        if (moveIn != null)
        {
            for (int i = 0; i < moveIn.Length; i++)
            {
                if (moveIn[i] == null)
                {
                    continue;
                }
                IUIOpera iUIOp = moveIn[i].GetComponent(typeof(IUIOpera)) as IUIOpera;
                if (iUIOp == null)
                {
                    moveIn[i].SetActive(false);
                    continue;
                }
                // The reverse plays the move-out transition on the moveIn set, mirroring the
                // forward move-in.
                float sec = iUIOp.UIMoveOut();
                if (sec > waitSec)
                {
                    waitSec = sec;
                }
            }
            //等待時間
            yield return new WaitForSeconds(waitSec);
            //關閉物件
            for (int i = 0; i < moveIn.Length; i++)
            {
                if (moveIn[i] == null)
                {
                    continue;
                }
                moveIn[i].SetActive(false);
            }
        }

        waitSec = 0;
        //MOVEUT
        if (moveOut != null)
        {
            for (int i = 0; i < moveOut.Length; i++)
            {
                if (moveOut[i] == null)
                {
                    continue;
                }
                moveOut[i].SetActive(true);
                IUIOpera iUIOp = moveOut[i].GetComponent(typeof(IUIOpera)) as IUIOpera;
                if (iUIOp == null)
                {
                    continue;
                }
                // The moveOut set comes back with its move-in transition, undoing the forward
                // move-out.
                float sec = iUIOp.UIMoveIn();
                if (sec > waitSec)
                {
                    waitSec = sec;
                }
            }
            //等待時間
            yield return new WaitForSeconds(waitSec);
        }

        if (onFadeEndChangeStatus != null)
        {
            onFadeEndChangeStatus.SetActive(status);
        }
        SWDApplication.EnableTouch();
    }

    /// <summary>
    /// 直接播放一段動畫,播放完時關閉moveOut的物件
    /// </summary>
    /// <param name="moveOut"></param>
    /// <param name="moveIn"></param>
    /// <param name="onFadeEnd"></param>
    public static void FadeOutFadeIn(GameObject moveOut, GameObject moveIn = null, OnFadeEndHandler onFadeEnd = null, object obj = null, float startDelay = 0f, bool iIsFadeOutCloseObj = true)
    {
        // Wrapping single objects turns a null moveIn into an array holding one null, which the
        // loops skip.
        FadeOutFadeIn(new GameObject[] { moveOut }, new GameObject[] { moveIn }, onFadeEnd, obj, startDelay, iIsFadeOutCloseObj);
    }

    /// <summary>
    /// Either array may be null to skip that phase. An empty array still yields once on its zero
    /// wait before continuing.
    /// </summary>
    public static void FadeOutFadeIn(GameObject[] moveOut, GameObject[] moveIn = null, OnFadeEndHandler onFadeEnd = null, object obj = null, float startDelay = 0f, bool iIsFadeOutCloseObj = true)
    {
        SWDApplication.instance.StartCoroutine(ExecuteFadeOutFadeIn(moveOut, moveIn, onFadeEnd, obj, startDelay, iIsFadeOutCloseObj));
    }

    private static IEnumerator ExecuteFadeOutFadeIn(GameObject[] moveOut, GameObject[] moveIn, OnFadeEndHandler onFadeEnd = null, object obj = null, float startDelay = 0f, bool iIsFadeOutCloseObj = true)
    {
        SWDApplication.DisableTouch();

        // An optional delay comes before the move-out phase; touch is already off during it.
        if (startDelay > 0f)
        {
            yield return new WaitForSeconds(startDelay);
        }

        float waitSec = 0;
        //MOVEOUT
        if (moveOut != null)
        {
            for (int i = 0; i < moveOut.Length; i++)
            {
                if (moveOut[i] == null)
                {
                    continue;
                }
                IUIOpera iUIOp = moveOut[i].GetComponent(typeof(IUIOpera)) as IUIOpera;
                if (iUIOp == null)
                {
                    moveOut[i].SetActive(false);
                    continue;
                }
                float sec = iUIOp.UIMoveOut();
                if (sec > waitSec)
                {
                    waitSec = sec;
                }
            }
            //等待時間
            yield return new WaitForSeconds(waitSec);
            //關閉物件
            for (int i = 0; i < moveOut.Length; i++)
            {
                if (moveOut[i] == null)
                {
                    continue;
                }
                // With iIsFadeOutCloseObj false, animated objects stay active after their
                // move-out. Objects without IUIOpera were already deactivated in the first loop
                // regardless.
                if (iIsFadeOutCloseObj)
                {
                    moveOut[i].SetActive(false);
                }
            }
        }

        waitSec = 0;
        //MOVEIN
        if (moveIn != null)
        {
            for (int i = 0; i < moveIn.Length; i++)
            {
                if (moveIn[i] == null)
                {
                    continue;
                }
                moveIn[i].SetActive(true);
                IUIOpera iUIOp = moveIn[i].GetComponent(typeof(IUIOpera)) as IUIOpera;
                if (iUIOp == null)
                {
                    continue;
                }
                float sec = iUIOp.UIMoveIn();
                if (sec > waitSec)
                {
                    waitSec = sec;
                }
            }
            //等待時間
            yield return new WaitForSeconds(waitSec);
        }

        // The handler runs before touch is re-enabled and receives obj unchanged.
        if (onFadeEnd != null)
        {
            onFadeEnd(obj);
        }

        SWDApplication.EnableTouch();
    }

    /// <summary>
    /// 直接播放一段動畫,播放完時關閉moveOut的物件
    /// </summary>
    /// <param name="moveIn"></param>
    /// <param name="moveOut"></param>
    /// <param name="onFadeEnd"></param>
    public static void FadeInFadeOut(GameObject moveIn, GameObject moveOut = null, OnFadeEndHandler onFadeEnd = null, object obj = null, bool iIsFadeOutCloseObj = true)
    {
        FadeInFadeOut(new GameObject[] { moveIn }, new GameObject[] { moveOut }, onFadeEnd, obj, iIsFadeOutCloseObj);
    }

    /// <summary>
    /// ItemExplainUIManager uses this to show its popup and mask, with no move-out set.
    /// </summary>
    public static void FadeInFadeOut(GameObject[] moveIn, GameObject[] moveOut = null, OnFadeEndHandler onFadeEnd = null, object obj = null, bool iIsFadeOutCloseObj = true)
    {
        SWDApplication.instance.StartCoroutine(ExecuteFadeInFadeOut(moveIn, moveOut, onFadeEnd, obj, iIsFadeOutCloseObj));
    }

    /// <summary>
    /// Same steps as the fade-out-fade-in routine with the phases swapped: moveIn appears first,
    /// then moveOut leaves. It has no start delay.
    /// </summary>
    private static IEnumerator ExecuteFadeInFadeOut(GameObject[] moveIn, GameObject[] moveOut, OnFadeEndHandler onFadeEnd = null, object obj = null, bool iIsFadeOutCloseObj = true)
    {
        SWDApplication.DisableTouch();

        float waitSec = 0;
        //MOVEIN
        if (moveIn != null)
        {
            for (int i = 0; i < moveIn.Length; i++)
            {
                if (moveIn[i] == null)
                {
                    continue;
                }
                moveIn[i].SetActive(true);
                IUIOpera iUIOp = moveIn[i].GetComponent(typeof(IUIOpera)) as IUIOpera;
                // An object without IUIOpera stays active with no wait added; only animated ones
                // extend the phase.
                if (iUIOp == null)
                {
                    continue;
                }
                float sec = iUIOp.UIMoveIn();
                if (sec > waitSec)
                {
                    waitSec = sec;
                }
            }
            //等待時間
            yield return new WaitForSeconds(waitSec);
        }

        waitSec = 0;
        //MOVEOUT
        if (moveOut != null)
        {
            for (int i = 0; i < moveOut.Length; i++)
            {
                if (moveOut[i] == null)
                {
                    continue;
                }
                IUIOpera iUIOp = moveOut[i].GetComponent(typeof(IUIOpera)) as IUIOpera;
                if (iUIOp == null)
                {
                    moveOut[i].SetActive(false);
                    continue;
                }
                float sec = iUIOp.UIMoveOut();
                if (sec > waitSec)
                {
                    waitSec = sec;
                }
            }
            //等待時間
            yield return new WaitForSeconds(waitSec);
            //關閉物件
            for (int i = 0; i < moveOut.Length; i++)
            {
                if (moveOut[i] == null)
                {
                    continue;
                }
                if (iIsFadeOutCloseObj)
                {
                    moveOut[i].SetActive(false);
                }
            }
        }

        if (onFadeEnd != null)
        {
            onFadeEnd(obj);
        }

        SWDApplication.EnableTouch();
    }

    /// <summary>
    /// End handler for the static sequences; it gets the obj passed to the starting call.
    /// </summary>
    public delegate void OnFadeEndHandler(object obj);
}
