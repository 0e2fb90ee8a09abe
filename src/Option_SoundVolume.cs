/*
 * Links a slider to the music or sound-effect volume. Start loads the saved account value into
 * both the slider and a cached value. After that, every fifth frame any difference between the two
 * is passed to soundSetting, and the cache is updated. Nothing is written back to the saved value
 * here.
 */
using UnityEngine;

public class Option_SoundVolume : MonoBehaviour
{
    public enum VolumeType
    {
        BGM,
        SE
    }
    public VolumeType type = VolumeType.BGM;
    public UISlider slider;
    /// <summary>
    /// The volume value last loaded or applied; used to detect changes to the slider.
    /// </summary>
    private float volumeValue;

    void Start()
    {
        switch (type)
        {
            case VolumeType.BGM:
                volumeValue = SWDApplication.instance.gsScript.AccountGetFloat(ENUM_GlobalPrefsFloat.SystemSoundBGMVolume);
                slider.value = volumeValue;
                break;
            case VolumeType.SE:
                volumeValue = SWDApplication.instance.gsScript.AccountGetFloat(ENUM_GlobalPrefsFloat.SystemSoundSEVolume);
                slider.value = volumeValue;
                break;
        }
    }
    void Update()
    {
        // Polls on frames 5, 10, 15 and so on. A change therefore takes effect up to four frames
        // late, and the final value is still caught after a drag stops.
        if (Time.frameCount % 5 == 0)
            DetectVolumeChange();
    }
    void DetectVolumeChange()
    {
        // An exact comparison is enough, because the cache is always a direct copy of the slider
        // value.
        if (slider.value == volumeValue)
            return;
        switch (type)
        {
            case VolumeType.BGM:
                volumeValue = slider.value;
                SWDApplication.instance.soundSetting.SetBGMVolume(volumeValue);
                break;
            case VolumeType.SE:
                volumeValue = slider.value;
                SWDApplication.instance.soundSetting.SetSEVolume(volumeValue);
                break;
        }
    }
}
