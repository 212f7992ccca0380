// A stand-in for the engine's runtime services: Resources reads the Resources folder beside the
// running program, the frame time is set by whoever plays the engine's part, and GUI.Label writes its
// text to standard output in place of drawing it.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset (string text)
        {
            this.text = text;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The asset at that path, without its extension, under Resources: a prefab placeholder
        /// (a list of component type names, one a line) as a GameObject, any other file as a
        /// TextAsset; null where nothing of that type is there.
        /// </summary>
        public static T Load<T> (string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            if (file == null)
            {
                return null;
            }
            if (Path.GetExtension(file) != ".prefab")
            {
                return new TextAsset(File.ReadAllText(file)) as T;
            }
            var prefab = new GameObject(Path.GetFileNameWithoutExtension(file));
            foreach (string typeName in File.ReadAllLines(file).Where(line => line.Trim() != ""))
            {
                prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies()
                    .Select(assembly => assembly.GetType(typeName.Trim()))
                    .First(type => type != null));
            }
            return prefab as T;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Application
    {
        public static bool isMobilePlatform => false;

        // The folder the game may write to; whoever plays the engine's part may point it elsewhere.
        public static string persistentDataPath = AppContext.BaseDirectory;
    }

    public enum TextAnchor
    {
        UpperLeft
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label (Rect position, string text, GUIStyle style)
        {
            Console.WriteLine(text);
        }
    }
}
