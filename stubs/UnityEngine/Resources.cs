// Stand-in for the Unity engine: Resources (assets the host added; text files of the output's Resources/ folder) and TextAsset.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The asset added at that path; else a TextAsset from Resources/&lt;path&gt;.json or .txt; else null.</summary>
        public static Object Load(string path) => Host.findAsset(path) ?? loadText(path);
        public static T Load<T>(string path) where T : Object => Load(path) as T;

        /// <summary>Every added asset under the folder, in the order added.</summary>
        public static Object[] LoadAll(string path) => Host.assetsUnder(path);

        static TextAsset loadText(string path)
        {
            foreach (var ext in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        internal TextAsset(string text) { this.text = text; }
        public string text { get; }
    }
}
