// Plain stand-in for Unity's engine (UnityEngine): audio clips and sources. Plays no sound; every
// play writes one console line with the game time, the object's name and the clip's name.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>
        /// The clip holds no samples: channels and stream are ignored, and only the name and the
        /// length (samples divided by frequency) are kept.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };

        /// <summary>A clip named by its file and as long as the samples of its data chunk.</summary>
        internal static AudioClip FromWav(string file)
        {
            using var r = new BinaryReader(File.OpenRead(file));
            r.ReadBytes(12);
            int rate = 0, align = 1, data = 0;
            while (r.BaseStream.Position + 8 <= r.BaseStream.Length)
            {
                string id = new string(r.ReadChars(4));
                int size = r.ReadInt32();
                long next = r.BaseStream.Position + size + (size & 1);
                if (id == "fmt ") { r.ReadInt16(); r.ReadInt16(); rate = r.ReadInt32(); r.ReadInt32(); align = r.ReadInt16(); }
                if (id == "data") data = size;
                r.BaseStream.Position = next;
            }
            return Create(Path.GetFileNameWithoutExtension(file), data / Math.Max(align, 1), 1, Math.Max(rate, 1), false);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public int priority = 128;
        public bool bypassReverbZones;
        public bool playOnAwake = true;
        bool playing;
        float startAt;

        public bool isPlaying => playing && clip != null && Time.time >= startAt && (loop || Time.time < startAt + clip.length);

        public void Play() => PlayDelayed(0);

        public void PlayDelayed(float delay)
        {
            if (!isActiveAndEnabled) { Host.Log("Can not play a disabled audio source: " + name); return; }
            playing = true;
            startAt = Time.time + delay;
            Host.Log($"{Time.time:F2} {name} plays {(clip == null ? "nothing" : clip.name)}");
        }

        public void Stop() => playing = false;

        internal override void OnBecameEnabled() { if (playOnAwake && clip != null) Play(); }
        internal override void OnBecameDisabled() => Stop();
    }

    public class AudioReverbZone : Behaviour { }
}
