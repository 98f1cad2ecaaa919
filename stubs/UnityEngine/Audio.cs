// Stand-in for the Unity engine's sound device: AudioClip holds samples, AudioSource prints a line
// where the device would play, and Microphone hears a WAV file that the host plugs in.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples, channels, frequency;
        float[] data;

        public float length { get { return (float)samples / frequency; } }
        float[] Data { get { return data ?? (data = new float[samples * channels]); } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            // This stub ignores _3D and stream, whereas in Unity they make the clip positional and
            // streamed.
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }

        /// <summary>Reads from the sample offset on, wrapping round the clip's end.</summary>
        public bool GetData(float[] data, int offsetSamples)
        {
            for (int i = 0; i < data.Length; i++) data[i] = Data[(offsetSamples * channels + i) % Data.Length];
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            for (int i = 0; i < data.Length; i++) Data[(offsetSamples * channels + i) % Data.Length] = data[i];
            return true;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1, pitch = 1, pan;
        float started = -1;

        /// <summary>
        /// Unlike in Unity, pitch does not change how fast the clip runs out here: isPlaying and
        /// time go by Time.time alone.
        /// </summary>
        public bool isPlaying { get { return started >= 0 && clip != null && (loop || Time.time - started < clip.length); } }
        public float time { get { return isPlaying ? (Time.time - started) % clip.length : 0; } }

        public void Play()
        {
            if (clip == null) return;
            started = Time.time;
            Say(clip);
        }

        public void Stop()
        {
            if (isPlaying) Console.WriteLine(name + ": stops");
            started = -1;
        }

        public void PlayOneShot(AudioClip clip) { Say(clip); }

        void Say(AudioClip c) { Console.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}: plays {1} ({2:0.00} s)", name, c.name, c.length)); }
    }

    /// <summary>No devices until the host plugs in a 16-bit PCM WAV file, which it then hears.</summary>
    public static class Microphone
    {
        static string device;
        static float[] wav;
        static int wavRate;
        static AudioClip clip;
        static float startTime;
        static int written;

        public static string[] devices { get { return device == null ? new string[0] : new[] { device }; } }

        /// <summary>Plugs in a microphone that hears the file, or unplugs it for null.</summary>
        public static void Plug(string wavPath)
        {
            device = wavPath == null ? null : Path.GetFileName(wavPath);
            clip = null;
            if (wavPath == null) return;
            byte[] b = File.ReadAllBytes(wavPath);
            int channels = 1;
            for (int p = 12; p + 8 <= b.Length; p += 8 + BitConverter.ToInt32(b, p + 4))
            {
                string id = Encoding.ASCII.GetString(b, p, 4);
                if (id == "fmt ")
                {
                    channels = BitConverter.ToInt16(b, p + 10);
                    wavRate = BitConverter.ToInt32(b, p + 12);
                }
                else if (id == "data")
                {
                    wav = new float[Math.Min(BitConverter.ToInt32(b, p + 4), b.Length - p - 8) / (2 * channels)];
                    for (int i = 0; i < wav.Length; i++) wav[i] = BitConverter.ToInt16(b, p + 8 + i * 2 * channels) / 32768f;
                    break;
                }
            }
        }

        /// <summary>
        /// deviceName and loop are ignored, and writing always wraps round the clip, whereas Unity
        /// stops a non-looping recording once the clip is full.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
            startTime = Time.time;
            written = 0;
            return clip;
        }

        public static int GetPosition(string deviceName)
        {
            Hear();
            return clip == null ? 0 : written % clip.samples;
        }

        public static void End(string deviceName)
        {
            Hear();
            clip = null;
        }

        // Writes what the file holds up to this moment, by nearest sample; silence once it ends.
        static void Hear()
        {
            if (clip == null) return;
            int now = (int)((Time.time - startTime) * clip.frequency);
            var one = new float[1];
            for (; written < now; written++)
            {
                long source = (long)written * wavRate / clip.frequency;
                one[0] = source < wav.Length ? wav[source] : 0;
                clip.SetData(one, written % clip.samples);
            }
        }
    }
}
