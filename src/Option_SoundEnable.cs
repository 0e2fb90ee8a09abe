/*
 * Makes one button of a pair that turns background music or sound effects on or off. Each instance
 * stands for one of four states. When it is enabled, it checks the saved global value for its
 * channel and reapplies its state if that value matches the state, 1 for On and 0 for Off. A click
 * applies the state without any check. Applying writes the saved value, mutes or unmutes the
 * channel and swaps which of the two button objects is active.
 */
using UnityEngine;

public class Option_SoundEnable : MonoBehaviour 
{
    public enum SoundType
    {
        BGM_On,
        BGM_Off,
        SE_On,
        SE_Off,
    }
    /// <summary>
    /// The state this button applies, which also selects the channel it reads and writes.
    /// </summary>
    public SoundType type = SoundType.BGM_On;
    public GameObject disableButton;
    public GameObject enableButton;
    /// <summary>
    /// Example: with BGM saved as 0, a BGM_Off button re-mutes the music and shows enableButton,
    /// while a BGM_On button on the same panel does nothing.
    /// </summary>
    private void OnEnable()
    {
        switch (type)
        {
            case SoundType.BGM_Off:
                if (GetSoundEnable() == 0)
                {
                    SetSoundUIEnable();
                }
                break;
            case SoundType.BGM_On:
                if (GetSoundEnable() == 1)
                {
                    SetSoundUIEnable();
                }
                break;
            case SoundType.SE_Off:
                if (GetSoundEnable() == 0)
                {
                    SetSoundUIEnable();
                }
                break;
            case SoundType.SE_On:
                if (GetSoundEnable() == 1)
                {
                    SetSoundUIEnable();
                }
                break;

        }
    }
    /// <summary>
    /// Returns the saved 0/1 value for this button's channel and logs both channel values as a
    /// warning on each call. It returns 0 only for a type outside the four named values.
    /// </summary>
    private int GetSoundEnable()
    {
        Debug.LogWarning(type + " BGM: " + SWDApplication.instance.gsScript.GlobalGetInt(ENUM_GlobalPrefsInt.SystemSoundBGM) 
            + "  SE: " + SWDApplication.instance.gsScript.GlobalGetInt(ENUM_GlobalPrefsInt.SystemSoundSE));
        if (type == SoundType.BGM_Off || type == SoundType.BGM_On)
        {
            return SWDApplication.instance.gsScript.GlobalGetInt(ENUM_GlobalPrefsInt.SystemSoundBGM);
        }
        else if (type == SoundType.SE_Off || type == SoundType.SE_On)
        {
            return SWDApplication.instance.gsScript.GlobalGetInt(ENUM_GlobalPrefsInt.SystemSoundSE);
        }
        return 0;
    }
    /// <summary>
    /// Handles the click message on the button and applies this button's state directly.
    /// </summary>
    private void OnClick()
    {
        SetSoundUIEnable();
        
    }
    /// <summary>
    /// The On states save 1, unmute the channel, show disableButton and hide enableButton. The Off
    /// states do the reverse.
    /// </summary>
    private void SetSoundUIEnable()
    {
        switch (type)
        {
            case SoundType.BGM_On:
                SWDApplication.instance.gsScript.GlobalSetInt(ENUM_GlobalPrefsInt.SystemSoundBGM, 1);
                SWDApplication.instance.soundSetting.MuteBGM(false);
                disableButton.SetActive(true);
                enableButton.SetActive(false);
                break;
            case SoundType.BGM_Off:
                SWDApplication.instance.gsScript.GlobalSetInt(ENUM_GlobalPrefsInt.SystemSoundBGM, 0);
                SWDApplication.instance.soundSetting.MuteBGM(true);
                disableButton.SetActive(false);
                enableButton.SetActive(true);
                break;
            case SoundType.SE_On:
                SWDApplication.instance.gsScript.GlobalSetInt(ENUM_GlobalPrefsInt.SystemSoundSE, 1);
                SWDApplication.instance.soundSetting.MuteSE(false);
                disableButton.SetActive(true);
                enableButton.SetActive(false);
                break;
            case SoundType.SE_Off:
                SWDApplication.instance.gsScript.GlobalSetInt(ENUM_GlobalPrefsInt.SystemSoundSE, 0);
                SWDApplication.instance.soundSetting.MuteSE(true);
                disableButton.SetActive(false);
                enableButton.SetActive(true);
                break;
        }
        Debug.LogWarning(type + " BGM: " + SWDApplication.instance.gsScript.GlobalGetInt(ENUM_GlobalPrefsInt.SystemSoundBGM)
            + "  SE: " + SWDApplication.instance.gsScript.GlobalGetInt(ENUM_GlobalPrefsInt.SystemSoundSE));
    }
}
