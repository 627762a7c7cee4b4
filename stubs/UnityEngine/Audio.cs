// Stand-in for UnityEngine's audio: sources and listeners hold their settings and play state; nothing is heard, and a clip without sound data lasts 0 s.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private AudioClip()
        {
        }

        public float length { get; internal set; }
    }

    public sealed class AudioSource : Behaviour
    {
        private bool _playing;

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public float spatialBlend;
        public bool loop;

        public void Play()
        {
            _playing = true;
        }

        public void Pause()
        {
            _playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public sealed class AudioListener : Behaviour
    {
    }
}
