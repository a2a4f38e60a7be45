// Stand-in for Unity's audio: sources and listeners hold their state; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }
    public class AudioSource : Behaviour
    {
        float startedAt = -1f;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool isPlaying { get { return startedAt >= 0f && Time.time >= startedAt && (loop || clip == null || Time.time - startedAt < clip.length); } }
        public void Play() { startedAt = Time.time; }
        public void PlayDelayed(float delay) { startedAt = Time.time + delay; }
        public void Stop() { startedAt = -1f; }
    }
    public class AudioListener : Behaviour
    {
    }
}
