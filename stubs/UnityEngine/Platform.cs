// Stand-in for Unity's platform services, camera, colliders, sound and assets; the engine itself is not rebuilt.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android, LinuxPlayer }

    public enum SystemLanguage { English, Japanese, Korean, Unknown }

    /// <summary>Settable where a test or the player must choose.</summary>
    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage = FromCulture(CultureInfo.CurrentUICulture);
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Coordination");

        /// <summary>The save folder; created when first asked for.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        static SystemLanguage FromCulture(CultureInfo culture)
        {
            switch (culture.TwoLetterISOLanguageName)
            {
                case "ko": return SystemLanguage.Korean;
                case "ja": return SystemLanguage.Japanese;
                case "en": return SystemLanguage.English;
                default: return SystemLanguage.Unknown;
            }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    public static class Input
    {
        /// <summary>Only "Cancel" (the back key) exists here; the player presses it.</summary>
        public static bool GetButtonDown(string buttonName) { return buttonName == "Cancel" && Engine.cancelDown; }
    }

    public enum TouchScreenKeyboardType { Default, NamePhonePad }

    /// <summary>The on-screen keyboard: the player types into the open one, which then closes.</summary>
    public class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard current;

        public string text;
        public bool active;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default)
        {
            return current = new TouchScreenKeyboard { text = text, active = true };
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class Collider : Component { }

    /// <summary>A box at the sum of local positions up the hierarchy, sized by size (centred).</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.worldPosition, b = other.transform.worldPosition;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>There is no sound device: it keeps and logs what it plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>The volume of the last clip played once.</summary>
        public float lastOneShotVolume { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Sound: " + name + " plays " + clip.name + (loop ? " looped" : "") + " at volume " + volume);
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastOneShotVolume = volumeScale;
            Debug.Log("Sound: " + name + " plays " + clip.name + " once at volume " + volumeScale);
        }
    }
}
