// Stand-in for the game engine (not the engine): sound. Nothing is heard; a source plays for its
// clip's length in game time.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        bool playing;
        double start;
        double? pausedAt;

        public bool isPlaying => playing && clip != null && (loop || Host.now - start < clip.length);

        // Resumes where Pause left it; otherwise plays from the start.
        public void Play()
        {
            start = Host.now - (pausedAt ?? 0);
            pausedAt = null;
            playing = true;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            pausedAt = Host.now - start;
            playing = false;
        }

        public void Stop()
        {
            playing = false;
            pausedAt = null;
        }
    }
}
