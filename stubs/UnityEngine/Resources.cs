// Stand-in for UnityEngine.Resources and the asset types it hands out (TextAsset, Texture,
// Texture2D, Sprite, AudioClip): prefab views from the table, text files under ResourcesPath,
// and blank placeholders for art.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>Loads assets by path below Engine.ResourcesPath (without extension).</summary>
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>A view from the table (its prefab), else a text file as TextAsset, else a blank placeholder of the asked type.</summary>
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.FullName;
            Object found;
            if (Engine.assets.TryGetValue(key, out found) && found != null) return found;
            found = Find(path, type);
            if (found != null) Engine.assets[key] = found;
            return found;
        }

        static Object Find(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            bool any = type == typeof(Object);
            if (any || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                Object cached;
                if (!Engine.assets.TryGetValue("view|" + path, out cached))
                    Engine.assets["view|" + path] = cached = Engine.BuildView(path);
                GameObject view = cached as GameObject;
                if (view != null) return any || type == typeof(GameObject) ? view : (Object)view.EngFindOrAdd(type);
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string root = Engine.ResourcesPath;
                if (root != null)
                    foreach (string ext in new[] { ".txt", ".json", ".bytes", ".csv", "" })
                        if (File.Exists(Path.Combine(root, path + ext)))
                            return new TextAsset(File.ReadAllBytes(Path.Combine(root, path + ext))) { name = name };
                if (!any) return null;
            }
            if (any || typeof(Texture).IsAssignableFrom(type)) return new Texture2D { name = name };
            if (type == typeof(GameObject)) return new GameObject(name, false) { engPlaceholder = true };
            if (typeof(Component).IsAssignableFrom(type))
                return Engine.CanAdd(type) ? new GameObject(name, false) { engPlaceholder = true }.EngAdd(type) : null;
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
            {
                Object art = (Object)Activator.CreateInstance(type, true);
                art.name = name;
                return art;
            }
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { engDone = true }; }
    }

    /// <summary>A text file of the resources folder.</summary>
    public class TextAsset : Object
    {
        readonly byte[] mBytes;

        internal TextAsset(byte[] bytes) { mBytes = bytes; }

        public byte[] bytes { get { return mBytes; } }

        /// <summary>The file decoded as UTF-8 (a byte-order mark is dropped).</summary>
        public string text { get { using (StreamReader r = new StreamReader(new MemoryStream(mBytes), System.Text.Encoding.UTF8, true)) return r.ReadToEnd(); } }
    }

    /// <summary>An image; placeholders are blank 500x500 (the size of the game's hero pictures).</summary>
    public class Texture : Object
    {
        public int width { get; set; } = 500;
        public int height { get; set; } = 500;
    }

    public class Texture2D : Texture { }

    public class Sprite : Object { }

    public class AudioClip : Object { }
}
