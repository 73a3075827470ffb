// Stand-in for the Unity engine (UnityEngine): audio clips, sources and the listener (nothing is heard; each sound played is printed), written for this project.
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, float lengthSeconds) { return new AudioClip { name = name, length = lengthSeconds }; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public float time;
        public bool isPlaying { get; private set; }
        public void Play()
        {
            if (clip == null) return;
            time = 0; isPlaying = true;
            Played(clip, volume);
        }
        public void Stop() { isPlaying = false; time = 0; }
        internal void Advance(float dt)
        {
            if (!isPlaying || !enabled || clip == null) return;
            time += dt;
            if (time < clip.length) return;
            if (loop && clip.length > 0) time %= clip.length;
            else Stop();
        }
        internal static void Played(AudioClip c, float v)
        {
            EngineHost.Print("[sound] " + (c == null ? "null" : c.name) + " volume " + v.ToString("0.00", CultureInfo.InvariantCulture));
        }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { if (clip != null) Played(clip, volume); }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }
}
