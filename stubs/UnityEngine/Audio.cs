// Stand-in for Unity's audio: sources and listeners hold their state; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
        public int samples { get { return (int)(length * frequency); } }
        public int frequency { get { return 44100; } }
    }
    public class AudioSource : Behaviour
    {
        float startedAt = -1f;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get { return isPlaying ? Time.time - startedAt : 0f; } set { } }
        public bool isPlaying { get { return startedAt >= 0f && Time.time >= startedAt && (loop || clip == null || Time.time - startedAt < clip.length); } }
        public void Play() { startedAt = Time.time; }
        public void PlayDelayed(float delay) { startedAt = Time.time + delay; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { startedAt = -1f; }
        public void Pause() { startedAt = -1f; }
        public void UnPause() { }
    }
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
