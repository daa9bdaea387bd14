// Stand-in for the Unity engine (UnityEngine): AudioSource, AudioClip, AudioListener (a played clip is recorded as "sound", with the volume heard when not 1).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        public float length { get; }
        /// <summary>
        /// frequency and channels are fixed values for every clip, unlike Unity, where they come
        /// from the imported audio data.
        /// </summary>
        public int frequency => 44100;
        public int samples => (int)(length * 44100);
        public int channels => 2;
    }

    public class AudioBehaviour : Behaviour { }

    public sealed class AudioListener : AudioBehaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public sealed class AudioSource : AudioBehaviour
    {
        double endsAt = -1;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public float time { get; set; }
        public int priority { get; set; } = 128;
        // Playing until the clip's length has passed (unscaled time), or until stopped when looping.
        public bool isPlaying => endsAt >= 0 && (loop || Engine.unscaledTime < endsAt);

        bool CanPlay()
        {
            if (enabled && gameObject.activeInHierarchy) return true;
            Engine.Record("warn", "Can not play a disabled audio source");
            return false;
        }
        public void Play()
        {
            if (clip is null || !CanPlay()) return;
            Engine.Record("sound", Heard(clip, mute ? 0 : volume));
            endsAt = Engine.unscaledTime + clip.length / System.Math.Max(0.01f, System.Math.Abs(pitch));
        }
        /// <summary>
        /// The delay is ignored here and in PlayDelayed, so the sound is recorded at once; Unity
        /// starts playback only after the delay.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { if (clip is not null && CanPlay()) Engine.Record("sound", Heard(clip, (mute ? 0 : volume) * volumeScale)); }
        public void Stop() => endsAt = -1;
        public void Pause() => endsAt = -1;
        /// <summary>
        /// UnPause does nothing here, and Pause above ends playback like Stop, so a paused source
        /// never resumes, unlike Unity.
        /// </summary>
        public void UnPause() { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { if (clip is not null) Engine.Record("sound", Heard(clip, volume)); }
        // The clip's name, and the volume heard (scaled by the listener's) when it is not full.
        static string Heard(AudioClip clip, float volume)
        {
            volume *= AudioListener.volume;
            return volume == 1f ? clip.name : clip.name + " (" + volume.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
        }

        internal override void Hook(string message)
        {
            if (message == "OnEnable" && playOnAwake && Application.isPlaying) Play();
            if (message == "OnDisable") Stop();
        }
    }
}
