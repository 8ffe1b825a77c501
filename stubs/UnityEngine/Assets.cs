// Stand-in for the Unity engine's assets (Sprite, Texture2D, TextAsset, Material, AudioClip, Resources):
// not Unity's code. Nothing is drawn: a texture keeps only its size. Resources.LoadAll reads the
// folder Resources/<path> under the working folder (.png as sprites, .txt as text assets).
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Takes the size from PNG data, as the image is decoded; other data is refused.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        /// <summary>In pixels from the rect's bottom left, as Unity gives it.</summary>
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { objectName = name, samples = lengthSamples, frequency = frequency };
    }

    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var folder = Path.Combine("Resources", path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder).OrderBy(f => f).Select(Load<T>).Where(a => a != null).ToArray();
        }

        static T Load<T>(string file) where T : Object
        {
            Object asset = null;
            if (typeof(T) == typeof(TextAsset) && file.EndsWith(".txt"))
                asset = new TextAsset(File.ReadAllText(file));
            else if (typeof(T) == typeof(Sprite) && file.EndsWith(".png"))
            {
                var texture = new Texture2D(0, 0);
                texture.LoadImage(File.ReadAllBytes(file));
                asset = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
            if (asset != null) asset.name = Path.GetFileNameWithoutExtension(file);
            return (T)asset;
        }
    }
}
