// Stand-in for the Unity engine: audio sources and clips (nothing is heard; the last clip played is remembered).
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;

        /// <summary>Stand-in: the clip of the last Play or PlayOneShot.</summary>
        public AudioClip lastPlayed { get; private set; }

        /// <summary>Stand-in: how many times Play or PlayOneShot ran.</summary>
        public int playCount { get; private set; }

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
            playCount++;
        }
    }
}
