/*
 * Plays background music and sound effects through two AudioSources that Awake adds to this
 * object, using mute flags and volumes that Start loads from GameSetting. Music is muted by
 * setting its source volume to 0, so each path that changes the clip, the music mute flag or the
 * music volume recomputes that volume. Effects are muted by skipping playback. The volume setters
 * also save to account prefs, while the mute setters only change the fields.
 */
using UnityEngine;

/// <summary>
/// 音樂音效設定，掛在GameRoot上：一個AudioSource放背景音樂，一個放音效
/// 開關存在ENUM_GlobalPrefsInt.SystemSoundBGM/SE，音量存在ENUM_GlobalPrefsFloat.SystemSoundBGMVolume/SEVolume
/// </summary>
public class SoundSetting : MonoBehaviour
{
    public string defaultBGM = "5_Main";

    private AudioSource m_BGMSource;
    private AudioSource m_SESource;
    private bool m_MuteBGM = false;
    private bool m_MuteSE = false;
    private float m_BGMVolume = 1f;
    private float m_SEVolume = 1f;

    void Awake()
    {
        // Both sources exist from Awake on, before Start or any caller uses them; the first
        // carries music, the second effects.
        m_BGMSource = gameObject.AddComponent<AudioSource>();
        m_SESource = gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
        // 讀取上次的設定(GameSetting.Start在首次開啟時寫入預設值)
        GameSetting gs = SWDApplication.instance.gsScript;
        // A stored 0 means off; any other value counts as on.
        m_MuteBGM = gs.GlobalGetInt(ENUM_GlobalPrefsInt.SystemSoundBGM) == 0;
        m_MuteSE = gs.GlobalGetInt(ENUM_GlobalPrefsInt.SystemSoundSE) == 0;
        m_BGMVolume = gs.AccountGetFloat(ENUM_GlobalPrefsFloat.SystemSoundBGMVolume);
        m_SEVolume = gs.AccountGetFloat(ENUM_GlobalPrefsFloat.SystemSoundSEVolume);
        // Only the music source gets a volume here; effect volume is applied on each
        // PlayEffectSound call.
        m_BGMSource.volume = m_MuteBGM ? 0f : m_BGMVolume;
    }

    #region 背景音樂
    public void PlayDefaultBGM()
    {
        SetSoundAndPlay(defaultBGM, true);
    }

    public void SetSoundAndPlay(string name, bool loop = true)
    {
        if (string.IsNullOrEmpty(name))
            return;
        // The name is resolved to a clip and passed on; a null result is then ignored by the clip
        // overload.
        SetSoundAndPlay(ResourceManager.Instance.GetSound(name), loop);
    }

    public void SetSoundAndPlay(AudioClip clip, bool loop = true)
    {
        // 同一首正在放就不重播
        if (clip == null || m_BGMSource.clip == clip)
            return;
        m_BGMSource.clip = clip;
        m_BGMSource.loop = loop;
        // The volume is recomputed because SetBGMVolumeFromAudioSource may have left a faded value
        // on the source.
        m_BGMSource.volume = m_MuteBGM ? 0f : m_BGMVolume;
        m_BGMSource.Play();
    }

    public void MuteBGM(bool mute)
    {
        m_MuteBGM = mute;
        m_BGMSource.volume = m_MuteBGM ? 0f : m_BGMVolume;
    }

    public void SetBGMVolume(float volume)
    {
        m_BGMVolume = volume;
        SWDApplication.instance.gsScript.AccountSetFloat(ENUM_GlobalPrefsFloat.SystemSoundBGMVolume, volume);
        m_BGMSource.volume = m_MuteBGM ? 0f : m_BGMVolume;
    }

    /// <summary>
    /// 只改播放中的音量(淡出用)，不存設定
    /// </summary>
    public void SetBGMVolumeFromAudioSource(float volume)
    {
        // The next SetBGMVolume, MuteBGM or new clip overwrites this value with the saved one.
        m_BGMSource.volume = volume;
    }

    public float GetBGMVolumeFromAudioSource()
    {
        return m_BGMSource.volume;
    }
    #endregion

    #region 音效
    public void PlayEffectSound(string name, float volume)
    {
        if (m_MuteSE || string.IsNullOrEmpty(name))
            return;
        PlayEffectSound(ResourceManager.Instance.GetSound(name), volume);
    }

    public void PlayEffectSound(AudioClip clip, float volume)
    {
        if (m_MuteSE || clip == null)
            return;
        // A volume of 0.5 with a saved effect volume of 0.8 plays at 0.4; PlayOneShot lets effects
        // overlap on the one source.
        m_SESource.PlayOneShot(clip, volume * m_SEVolume);
    }

    public void MuteSE(bool mute)
    {
        m_MuteSE = mute;
    }

    public void SetSEVolume(float volume)
    {
        m_SEVolume = volume;
        SWDApplication.instance.gsScript.AccountSetFloat(ENUM_GlobalPrefsFloat.SystemSoundSEVolume, volume);
    }

    public float GetSEVolume()
    {
        // Returns 0 while muted, though the saved volume is kept.
        return m_MuteSE ? 0f : m_SEVolume;
    }
    #endregion
}
