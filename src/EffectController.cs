/*
 * Spawns named effects at this object's position and rotation and plays one-shot sounds. Both go
 * through a generator lookup that calls back with the loaded asset. Replaying an effect first
 * destroys any existing object with the same name.
 */
using UnityEngine;

public class EffectController : MonoBehaviour
{
	public void PlayEffect(string effectName)
	{
		GameObject effect = GameObject.Find(effectName);
		if(effect != null)
		{
			DestroyObject(effect.gameObject);
		}
		// The name is passed as callback data so AddEffect can name the copy, letting the next
		// PlayEffect call find and replace it.
		EffectGenerator.GetEffect(effectName, AddEffect, effectName);
	}
	private void AddEffect (GameObject effect, System.Object effectName)
	{
		// A null asset from the lookup means nothing is spawned.
		if(effect == null)
		{
			return;
		}
		GameObject _effect = Instantiate(effect) as GameObject;
		_effect.name = (string)effectName;
		_effect.transform.position = this.transform.position;
		_effect.transform.rotation = this.transform.rotation;
		

	}
	public void PlaySound(string soundName)
	{
		bool loop = false;
		SoundClipGenerator.GetSound(soundName, setSound, loop);
	}
	private void setSound (AudioClip clip, System.Object Data)
	{
		AudioSource audioSource = this.GetComponent<AudioSource>();
		if(audioSource != null && clip != null)
		{
			// Volume comes from the account's sound-effect volume setting.
			audioSource.PlayOneShot(clip, SWDApplication.instance.gsScript.AccountGetFloat(ENUM_GlobalPrefsFloat.SystemSoundSEVolume));
			Debug.LogWarning("SOUND_SE_VOLUME : " + SWDApplication.instance.gsScript.AccountGetFloat(ENUM_GlobalPrefsFloat.SystemSoundSEVolume));
		}
		else
		{
			Debug.Log ("Sound  Not Found");			
		}
	}
}
