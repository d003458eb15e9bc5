// Stand-in for UnityEngine.Resources and the assets it loads, read from the Resources folder that
// the build copies beside the program. A .prefab file is a view in plain text, one node a line:
// its path under the root ("." for the root) and the names of its components; a "!" before the
// path saves that node inactive. A component may carry the values a prefab saves for its number
// fields, as "TweenAlpha:from=1,to=0". It loads as a GameObject asset that Instantiate copies into the
// scene. Text and data files load as TextAsset, images as Texture (or Sprite), sounds as AudioClip:
// there is no renderer or sound device, so these hold no pixels or samples.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static string root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(root, path);
            if (!Directory.Exists(folder))
            {
                T one = Load<T>(path);
                return one == null ? new T[0] : new T[] { one };
            }
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load<T>(path + "/" + Path.GetFileNameWithoutExtension(f)))
                .Where(a => a != null).ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            loaded.Clear();
            return new AsyncOperation { isDone = true };
        }

        private static Object Load(string path, Type type)
        {
            string dir = Path.GetDirectoryName(Path.Combine(root, path));
            string stem = Path.GetFileName(path);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(dir, stem + ".*").OrderBy(f => f, StringComparer.Ordinal))
            {
                if (Path.GetFileNameWithoutExtension(file) != stem)
                {
                    continue;
                }
                string key = file + "|" + type.Name;
                Object asset;
                if (!loaded.TryGetValue(key, out asset))
                {
                    asset = Read(file, type);
                    if (asset == null)
                    {
                        continue;
                    }
                    loaded[key] = asset;
                }
                return asset;
            }
            return null;
        }

        private static Object Read(string file, Type type)
        {
            return Build(Path.GetFileNameWithoutExtension(file), Path.GetExtension(file).ToLowerInvariant(), File.ReadAllBytes(file), type);
        }

        /// <summary>The asset of a file's bytes, of the kind its extension tells; null when it is not of the type.</summary>
        internal static Object Build(string name, string ext, byte[] bytes, Type type)
        {
            Object asset;
            if (ext == ".prefab")
            {
                asset = BuildView(name, Encoding.UTF8.GetString(bytes).Split('\r', '\n'));
            }
            else if (ext == ".png" || ext == ".jpg")
            {
                asset = type == typeof(Sprite) ? new Sprite() : (Object)new Texture();
            }
            else if (ext == ".wav" || ext == ".ogg" || ext == ".mp3")
            {
                asset = new AudioClip();
            }
            else
            {
                asset = new TextAsset { bytes = bytes };
            }
            asset.name = name;
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        private static GameObject BuildView(string name, string[] lines)
        {
            GameObject rootObject = new GameObject(name, false, true);
            rootObject.isAsset = true;
            foreach (string line in lines)
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                {
                    continue;
                }
                bool active = !parts[0].StartsWith("!");
                string nodePath = parts[0].TrimStart('!');
                GameObject node = rootObject;
                if (nodePath != ".")
                {
                    foreach (string part in nodePath.Split('/'))
                    {
                        Transform child = node.transform.Find(part);
                        if (child == null)
                        {
                            GameObject made = new GameObject(part, false, true);
                            made.transform.AttachTo(node.transform);
                            child = made.transform;
                        }
                        node = child.gameObject;
                    }
                }
                node.SetActive(active);
                for (int i = 1; i < parts.Length; i++)
                {
                    string[] saved = parts[i].Split(':');
                    Component c = node.AddComponent(FindType(saved[0]));
                    for (int j = 1; j < saved.Length; j++)
                    {
                        foreach (string pair in saved[j].Split(','))
                        {
                            string[] kv = pair.Split('=');
                            c.GetType().GetField(kv[0]).SetValue(c, float.Parse(kv[1], System.Globalization.CultureInfo.InvariantCulture));
                        }
                    }
                }
            }
            return rootObject;
        }

        private static Type FindType(string name)
        {
            // The component may live in an assembly that nothing has loaded yet, so the
            // references of the loaded assemblies are searched too.
            var seen = new HashSet<string>();
            var queue = new Queue<System.Reflection.Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                var assembly = queue.Dequeue();
                if (!seen.Add(assembly.FullName))
                {
                    continue;
                }
                Type t = assembly.GetType(name) ?? assembly.GetType("UnityEngine." + name);
                if (t != null && typeof(Component).IsAssignableFrom(t))
                {
                    return t;
                }
                foreach (var reference in assembly.GetReferencedAssemblies())
                {
                    if (!seen.Contains(reference.FullName))
                    {
                        try
                        {
                            queue.Enqueue(System.Reflection.Assembly.Load(reference));
                        }
                        catch (System.IO.IOException)
                        {
                        }
                    }
                }
            }
            throw new InvalidOperationException("No component type " + name);
        }
    }

    /// <summary>Reads a local file or a file:/// url at once; a missing file leaves an error.</summary>
    public class WWW
    {
        public WWW(string url)
        {
            string path = url;
            if (path.StartsWith("file://"))
            {
                path = path.Substring("file://".Length);
                if (path.StartsWith("//"))
                {
                    path = path.Substring(1);
                }
            }
            name = Path.GetFileNameWithoutExtension(path);
            try
            {
                bytes = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public bool isDone { get { return true; } }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }

        private readonly string name;
        private AssetBundle bundle;

        /// <summary>The bundle read from the downloaded bytes, made once.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && bytes != null)
                {
                    bundle = new AssetBundle(name, bytes);
                }
                return bundle;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Loads the named scene: the scenes are not written, so each is an empty one, ready on the next frame.</summary>
    public static class SceneManager
    {
        private static readonly List<KeyValuePair<string, AsyncOperation>> pending = new List<KeyValuePair<string, AsyncOperation>>();

        public static string activeSceneName { get; private set; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            pending.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
            return op;
        }

        internal static void FinishLoads()
        {
            foreach (var load in pending)
            {
                activeSceneName = load.Key;
                load.Value.isDone = true;
                Debug.Log("Scene loaded: " + load.Key);
            }
            pending.Clear();
        }
    }
}
