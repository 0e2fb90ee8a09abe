// Replaces the iTween plug-in: MoveTo, ScaleTo and RotateTo add an iTween component that moves the
// Transform value to its target over "time" in Update, eased, and then sends "oncomplete" by name.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutExpo, easeOutBounce, bounce }

    // Used by every tween whose arguments do not name them.
    public static class Defaults
    {
        public static EaseType easeType = EaseType.easeOutExpo;
        public static bool isLocal = false;
    }

    private string mType;
    private Vector3 mFrom, mTo;
    private float mTime, mElapsed;
    private EaseType mEase;
    private bool mIsLocal, mLoop;
    private string mOnComplete;
    private GameObject mOnCompleteTarget;

    // Keys are matched without case, as "easeType" and "easetype" are one key.
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[((string)args[i]).ToLower()] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "position", args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, "rotation", Hash("rotation", rotation, "time", time)); }

    // A new tween of a kind replaces the one of that kind already running on the object.
    private static void Launch(GameObject target, string type, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.mType == type)
            {
                old.enabled = false;
                Destroy(old);
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.mType = type;
        tween.mTo = (Vector3)args[type];
        // Only "time" sets the length here. The "speed" and "delay" keys that iTween reads are
        // ignored, so a tween starts at once and runs for "time" seconds, 1 by default.
        tween.mTime = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        object ease = args["easetype"];
        tween.mEase = ease == null ? Defaults.easeType : ease is EaseType ? (EaseType)ease : (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true);
        tween.mIsLocal = args.Contains("islocal") ? (bool)args["islocal"] : Defaults.isLocal;
        // Only "loop" repeats here. iTween's "pingPong" loop type is treated as no loop, so the
        // tween runs once and then sends oncomplete.
        tween.mLoop = "loop".Equals(args["looptype"] as string, StringComparison.OrdinalIgnoreCase);
        tween.mOnComplete = args["oncomplete"] as string;
        tween.mOnCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
        tween.mFrom = tween.Current();
    }

    private Vector3 Current()
    {
        if (mType == "scale")
            return transform.localScale;
        if (mType == "rotation")
            return mIsLocal ? transform.localRotation.eulerAngles : transform.eulerAngles;
        return mIsLocal ? transform.localPosition : transform.position;
    }

    private void Apply(float t)
    {
        Vector3 delta = mTo - mFrom;
        if (mType == "rotation")
            delta = new Vector3(ShortAngle(delta.x), ShortAngle(delta.y), ShortAngle(delta.z));
        Vector3 value = mFrom + delta * Ease(mEase, t);
        if (mType == "scale")
            transform.localScale = value;
        else if (mType == "rotation" && mIsLocal)
            transform.localRotation = Quaternion.Euler(value);
        else if (mType == "rotation")
            transform.rotation = Quaternion.Euler(value);
        else if (mIsLocal)
            transform.localPosition = value;
        else
            transform.position = value;
    }

    private void Update()
    {
        mElapsed += Time.deltaTime;
        float t = mTime > 0f ? Mathf.Min(mElapsed / mTime, 1f) : 1f;
        Apply(t);
        if (t < 1f)
            return;
        if (mLoop)
        {
            mElapsed = 0f;
            return;
        }
        enabled = false;
        Destroy(this);
        if (mOnComplete != null)
            mOnCompleteTarget.SendMessage(mOnComplete, null, SendMessageOptions.DontRequireReceiver);
    }

    private static float ShortAngle(float angle)
    {
        angle %= 360f;
        return angle > 180f ? angle - 360f : angle < -180f ? angle + 360f : angle;
    }

    private static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.easeOutExpo:
                return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
            case EaseType.easeOutBounce:
            case EaseType.bounce:
                // Four falling arcs, each lower than the one before, ending at 1.
                if (t < 1f / 2.75f)
                    return 7.5625f * t * t;
                if (t < 2f / 2.75f)
                    return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
                if (t < 2.5f / 2.75f)
                    return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
                return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
            default:
                return t;
        }
    }
}
