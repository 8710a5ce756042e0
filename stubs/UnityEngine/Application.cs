// Stand-in for the Unity engine: Application (platform, language, scene load, URLs, data folder).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>False unless the host or a test says otherwise; Host.Reset() sets it back.</summary>
        public static bool isMobilePlatform { get; set; }

        /// <summary>The current UI culture's language; Unknown for the invariant culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string name = CultureInfo.CurrentUICulture.EnglishName;
                int cut = name.IndexOf(" (", StringComparison.Ordinal);
                if (cut >= 0) name = name.Substring(0, cut);
                return Enum.TryParse(name, true, out SystemLanguage lang) && Enum.IsDefined(lang) ? lang : SystemLanguage.Unknown;
            }
        }

        /// <summary>The scene is loaded at the end of the current frame.</summary>
        public static void LoadLevel(int index) => Host.requestLoad(index);

        /// <summary>Nothing is opened here: the URL is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);

        static string _persistentDataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "physics-puzzle");

        /// <summary>Where PlayerPrefs keeps its file; setting it makes PlayerPrefs read that folder's file.</summary>
        public static string persistentDataPath
        {
            internal get => _persistentDataPath;
            set { _persistentDataPath = value; PlayerPrefs.reload(); }
        }
    }

    /// <summary>Only the languages the game's dictionary has (its ids match these names), and Unknown.</summary>
    public enum SystemLanguage { English, Portuguese, Unknown }
}
