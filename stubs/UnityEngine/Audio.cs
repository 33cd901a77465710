// Stand-in for the Unity engine: audio sources, clips and the listener. No sound is made; playing runs for the clip's length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
        }
    }

    public class AudioSource : Behaviour
    {
        float started = -1;
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        /// <summary>
        /// Timed by scaled game time in this stub, so a changed Time.timeScale shortens or
        /// lengthens playback, which Unity's audio playback does not follow.
        /// </summary>
        public bool isPlaying { get { return started >= 0 && clip != null && (loop || Time.time - started < clip.length); } }
        public void Play() { started = Time.time; }
        public void Stop() { started = -1; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }
}
