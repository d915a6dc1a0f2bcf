// Plain stand-in of Unity's assets and sound (UnityEngine): Resources reads the files under
// Resources/ beside the program; AudioSource has no sound device and prints one line for each clip
// it plays, with the volume heard.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public static class Resources
    {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>The file at this path without its extension, as a T; else null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.GetDirectoryName(Path.Combine(Root, path));
            if (!Directory.Exists(folder)) return null;
            return Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Select(Read<T>).FirstOrDefault(a => a != null);
        }

        /// <summary>Every T in the folder and the folders below it.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(Read<T>).Where(a => a != null).ToArray();
        }

        static T Read<T>(string file) where T : Object
        {
            string extension = Path.GetExtension(file).ToLowerInvariant();
            Object asset = null;
            if (typeof(T) == typeof(TextAsset) && (extension == ".json" || extension == ".txt"))
                asset = new TextAsset { text = File.ReadAllText(file) };
            else if (typeof(T) == typeof(Sprite) && extension == ".png")
                asset = new Sprite();
            else if (typeof(T) == typeof(AudioClip) && extension == ".wav")
            {
                // A canonical WAV header: bytes per second at offset 28, the data's size at offset 40.
                byte[] header = new byte[44];
                using (FileStream stream = File.OpenRead(file)) stream.ReadExactly(header);
                asset = new AudioClip { length = (float)BitConverter.ToInt32(header, 40) / BitConverter.ToInt32(header, 28) };
            }
            if (asset != null) asset.name = Path.GetFileNameWithoutExtension(file);
            return (T)asset;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        bool paused;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            paused = false;
            Print(clip);
        }

        public void Stop() { isPlaying = false; paused = false; }

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= paused;
            paused = false;
        }

        public void PlayOneShot(AudioClip clip) => Print(clip);

        void Print(AudioClip played)
        {
            if (played != null)
                Console.WriteLine("🔊 " + played.name + " (volume " +
                    (AudioListener.volume * volume).ToString("0.##", CultureInfo.InvariantCulture) + ")");
        }
    }
}
