// Stand-in for Unity's Resources and assets. Text assets come from the Resources folder beside
// the build; pictures and sounds, which are not here, are blank placeholders; a prefab path gives
// an object carrying the script named by its last segment, its serialized fields filled with
// new child objects in place of the prefab's wiring; a file <path>.prefab beside them names the
// components those objects carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The folder text assets are read from.</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        const int FillDepth = 3;

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            foreach (string ext in new[] { ".xml", ".txt", ".bytes", ".json" })
            {
                string file = Path.Combine(root, path + ext);
                if (File.Exists(file) && type.IsAssignableFrom(typeof(TextAsset)))
                    return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            string last = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(Texture).IsAssignableFrom(type) && type != typeof(Object)) return new Texture2D(1, 1) { name = last };
            if (type == typeof(AudioClip)) return new AudioClip { name = last };
            if (prefabs.TryGetValue(path, out Object cached) && cached)
                return type.IsInstanceOfType(cached) ? cached : ((GameObject)cached).GetComponent(type);
            Type script = ComponentNamed(last);
            if (script == null) return null;
            var prefab = new GameObject(last, true);
            Fill(prefab.AddComponent(script), 0);
            Wire(prefab, Path.Combine(root, path + ".prefab"));
            prefabs[path] = prefab;
            return type.IsInstanceOfType(prefab) ? prefab : prefab.GetComponent(type);
        }

        static Type ComponentNamed(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false))
                .FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
        }

        /// <summary>Adds components to the prefab's objects: a line each, the object's path under
        /// the prefab (made if missing), then the names of its components, or Component.field=value for a
        /// value the prefab sets: an enum by name, or for a list, the paths of its objects under this one,
        /// ';' between.</summary>
        static void Wire(GameObject prefab, string file)
        {
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length < 2) continue;
                GameObject target = At(prefab.transform, words[0]).gameObject;
                foreach (string component in words.Skip(1))
                {
                    string[] set = component.Split('.', '=');
                    if (set.Length < 3) { Fill(target.AddComponent(ComponentNamed(component)), 1); continue; }
                    Component c = target.GetComponent(ComponentNamed(set[0]));
                    FieldInfo f = c.GetType().GetField(set[1]);
                    f.SetValue(c, Value(f.FieldType, set[2], target.transform));
                }
            }
        }

        static object Value(Type type, string value, Transform under)
        {
            if (type.IsEnum) return Enum.Parse(type, value);
            if (!type.IsGenericType) return Convert.ChangeType(value, type);
            var list = (System.Collections.IList)Activator.CreateInstance(type);
            foreach (string path in value.Split(';')) list.Add(At(under, path).gameObject.GetComponent(type.GetGenericArguments()[0]));
            return list;
        }

        /// <summary>The object at the path, a step NAME[N] being the Nth child of that name; the missing ones are made.</summary>
        static Transform At(Transform t, string path)
        {
            foreach (string step in path.Split('/'))
            {
                int open = step.EndsWith("]") ? step.LastIndexOf('[') : -1;
                string name = open < 0 ? step : step.Substring(0, open);
                int n = open < 0 ? 1 : int.Parse(step.Substring(open + 1, step.Length - open - 2));
                List<Transform> same = t.Cast<Transform>().Where(c => c.name == name).ToList();
                for (int i = same.Count; i < n; i++)
                {
                    var child = new GameObject(name, true);
                    child.transform.SetParent(t);
                    same.Add(child.transform);
                }
                t = same[n - 1];
            }
            return t;
        }

        /// <summary>Gives each empty public field of an object or script type a new child object.</summary>
        static void Fill(Component c, int depth)
        {
            if (depth >= FillDepth) return;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                bool isObject = t == typeof(GameObject);
                if (!isObject && (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract)) continue;
                if (f.GetValue(c) is Object existing && existing) continue;
                var child = new GameObject(f.Name, true);
                child.transform.SetParent(c.transform);
                if (isObject) { f.SetValue(c, child); continue; }
                Component made = t == typeof(Transform) ? child.transform : child.AddComponent(t);
                f.SetValue(c, made);
                Fill(made, depth + 1);
            }
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
        public TextAsset(byte[] bytes) { this.bytes = bytes; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 }

    /// <summary>A blank picture of the given size: RGB pixels, rows from the bottom as Unity keeps them.</summary>
    public class Texture2D : Texture
    {
        readonly byte[] pixels;

        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new byte[width * height * 3]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        /// <summary>Copies the screen's pixels; nothing is drawn on the screen here, so they read black.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { Array.Clear(pixels, 0, pixels.Length); }

        /// <summary>GPU compression: the pixels stay as they are here.</summary>
        public void Compress(bool highQuality) { }

        public byte[] EncodeToPNG()
        {
            var data = new MemoryStream();
            using (var z = new System.IO.Compression.ZLibStream(data, System.IO.Compression.CompressionLevel.Fastest, true))
                for (int y = height - 1; y >= 0; y--) { z.WriteByte(0); z.Write(pixels, y * width * 3, width * 3); }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", Int(width).Concat(Int(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body) crc = Table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            png.Write(Int(data.Length));
            png.Write(body);
            png.Write(Int((int)~crc));
        }

        static readonly uint[] Table = Enumerable.Range(0, 256).Select(n =>
        {
            uint c = (uint)n;
            for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            return c;
        }).ToArray();

        static byte[] Int(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
    }

    public class AudioClip : Object { }
    public class Font : Object { }
    public class Shader : Object { }
}
