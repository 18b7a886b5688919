// Stand-in for UnityEngine.Resources: a file Resources/<path>.<ext> beside the program loads as a TextAsset;
// art, audio and materials asked for by type are blank placeholders named after the path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        private static string FindFile(string path)
        {
            string full = Path.Combine(Root, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(full);
            foreach (var f in Directory.GetFiles(dir))
            {
                if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                if (Path.GetFileNameWithoutExtension(f) == stem) return f;
            }
            return null;
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            string file = FindFile(path);
            if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            // Unity's Resources.Load gives null when no asset is found. Here a Sprite, AudioClip,
            // Material or Texture2D request gets a blank object named after the path's last part,
            // whether or not a file exists.
            return Placeholder(path, systemTypeInstance);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var result = new List<T>();
            string dir = Path.Combine(Root, path.Replace('\\', '/'));
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir))
                foreach (var f in Directory.GetFiles(dir))
                    if (!f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                        result.Add((T)(Object)new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileNameWithoutExtension(f) });
            return result.ToArray();
        }

        // Art and audio aren't shipped: a request by their type gets a blank one.
        private static Object Placeholder(string path, Type type)
        {
            Object blank = null;
            if (type == typeof(Sprite)) blank = Sprite.Blank();
            else if (type == typeof(AudioClip) || type == typeof(Material) || type == typeof(Texture2D))
                blank = (Object)Activator.CreateInstance(type);
            if (blank != null) blank.name = Path.GetFileName(path);
            return blank;
        }
    }
}
