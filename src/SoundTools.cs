/*
 * Plays the effect named soundName when the object receives an OnClick message, or any named
 * effect on request.
 */
using UnityEngine;

public class SoundTools : MonoBehaviour {
    public string soundName;

    void OnClick()
    {
        SWDApplication.instance.soundSetting.PlayEffectSound(soundName , 1.0f);
    }

    public void AddSoundEffectWithName( string name )
    {
        SWDApplication.instance.soundSetting.PlayEffectSound(name , 1.0f);
    }
}
