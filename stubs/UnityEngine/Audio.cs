// Stands in for the Unity engine: AudioClip and AudioSource. No sound is played; clips are silent (length 0)
// and sources keep the values set on them.
namespace UnityEngine
{
    public partial class AudioClip : Object
    {
        public float length => 0f;
    }

    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        // A silent clip ends as soon as it starts.
        public bool isPlaying => false;

        public void Play() { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
