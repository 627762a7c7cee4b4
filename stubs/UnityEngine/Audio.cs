// Stand-in for UnityEngine's audio: sources and listeners hold their settings; nothing is heard, and a clip without sound data lasts 0 s.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private AudioClip()
        {
        }

        public float length { get; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public float spatialBlend;
        public bool loop;

        public void Play()
        {
        }

        public void Pause()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public sealed class AudioListener : Behaviour
    {
    }
}
