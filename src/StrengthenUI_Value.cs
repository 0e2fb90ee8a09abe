/*
 * One stat row on the strengthen screen. SetAllState writes the title sprite, the current bonus,
 * an optional min-max range and the lock toggles, and an empty title blanks the row. The unlock
 * and lock buttons raise onClickLock with the row's index and a lock flag. PlayEffect uses iTween
 * to scale the value label up to three times and then back.
 */
using UnityEngine;

public class StrengthenUI_Value : MonoBehaviour
{
    [SerializeField]
    private int index;
    [SerializeField]
    private UISprite uiSprTitle;
    [SerializeField]
    private UILabel uiLabValue;
    [SerializeField]
    private UILabel uiLabRangeValue;
    [SerializeField]
    private GameObject unlockGO;
    [SerializeField]
    private GameObject lockGO;

    #region [事件系統]
    public delegate void OnClickLockHandler(int index, bool isLock);
    public event OnClickLockHandler onClickLock;
    #endregion

    #region [轉跳指令碼]
    private void SetTitle(string sprName)
    {
        if (uiSprTitle != null)
        {
            uiSprTitle.spriteName = sprName;
        }
    }

    private void SetValue(string valueStr)
    {
        if (uiLabValue != null)
        {
            uiLabValue.text = valueStr;
        }
    }

    private void SetRangeValue(string valueStr)
    {
        if (uiLabRangeValue != null)
        {
            uiLabRangeValue.text = valueStr;
        }
    }

    private void SetLockState(bool isLock)
    {
        unlockGO.SetActive(!isLock);
        lockGO.SetActive(isLock);
    }
    #endregion

    /// <summary>
    /// 外部呼叫顯示方式
    /// </summary>
    /// <param name="title"></param>
    /// <param name="curr"></param>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <param name="isLock"></param>
    /// <param name="isCapped"></param>
    /// <param name="isEffect"></param>
    public void SetAllState(string title, int curr = 0, int min = 0, int max = 0, bool isLock = true, bool isCapped = false, bool isEffect = false)
    {
        // A null or empty title blanks all three texts and hides both lock toggles.
        if(string.IsNullOrEmpty(title))
        {
            SetTitle(string.Empty);
            SetValue(string.Empty);
            SetRangeValue(string.Empty);
            if(unlockGO != null)
            {
                unlockGO.SetActive(false);
            }
            if(lockGO != null)
            {
                lockGO.SetActive(false);
            }
            return;
        }

        // The animation plays only for unlocked rows when isEffect is set.
        if (isEffect && !isLock)
        {
            //特效，此段功能
            PlayEffect();
        }

        SetTitle(title);
        // Uses NGUI colour tags. For example, curr 12, min 5 and max 20 give "[ff0000]+12[-]" and
        // "[604010](5-20)[-]".
        string focusStr = "[ff0000]" + "+" + curr + "[-]";
        string unFocusStr = string.Empty;
        // isCapped leaves the range text empty.
        if (!isCapped)
        {
            unFocusStr = "[604010]" +
                        "(" + min +
                        "-" + max +
                        ")" + "[-]";
        }
        else
        {
            unFocusStr = string.Empty;
        }
        SetValue(focusStr);
        SetRangeValue(unFocusStr);
        // isLock true shows lockGO and hides unlockGO.
        SetLockState(isLock);
    }

    private void PlayEffect()
    {
        // This sets iTween's global default ease, so later iTween calls that do not name an ease
        // type also use linear.
        iTween.Defaults.easeType = iTween.EaseType.linear;
        iTween.ScaleTo(uiLabValue.gameObject, Vector3.one * 3.0f, 0.4f);
        // After 0.4 s, ResetScale scales back over another 0.4 s, so the effect lasts about 0.8 s.
        Invoke("ResetScale", 0.4f);
    }

    private void ResetScale()
    {
        iTween.ScaleTo(uiLabValue.gameObject, Vector3.one, 0.4f);
    }

    public void OnClickUnlock()
    {
        if (onClickLock != null)
        {
            // The unlock button reports true and the lock button reports false, each with this
            // row's index.
            onClickLock(index, true);
        }
    }

    public void OnClickLock()
    {
        if (onClickLock != null)
        {
            onClickLock(index, false);
        }
    }
}
