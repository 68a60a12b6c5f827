// Stands in for the Unity engine's textures, cameras, storage, input and time. There is no renderer:
// cameras, render textures and the screen hold blank pixels.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { RGBA32, ARGB32 }

    public class Texture2D : Object
    {
        Color[] pixels;
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        // Rows run from the bottom, as in Unity.
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
        public void Apply() { }

        // Copies from RenderTexture.active or the screen, both blank here.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
                for (int x = destX; x < Math.Min(width, destX + (int)source.width); x++)
                    pixels[y * width + x] = Color.clear;
        }

        public byte[] EncodeToPNG()
        {
            var data = new byte[width * height * 4];
            for (int i = 0; i < pixels.Length; i++)
            {
                Color c = pixels[(height - 1 - i / width) * width + i % width];
                int o = i * 4;
                data[o] = ToByte(c.r); data[o + 1] = ToByte(c.g); data[o + 2] = ToByte(c.b); data[o + 3] = ToByte(c.a);
            }
            using var stream = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        // Takes the size of the image, as Unity does.
        public bool LoadImage(byte[] data)
        {
            var image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            width = image.Width;
            height = image.Height;
            pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++)
            {
                int o = i * 4;
                pixels[(height - 1 - i / width) * width + i % width] =
                    new Color(image.Data[o] / 255f, image.Data[o + 1] / 255f, image.Data[o + 2] / 255f, image.Data[o + 3] / 255f);
            }
            return true;
        }

        static byte ToByte(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255);
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
    }

    public class RenderTexture : Object
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize;
        public RenderTexture targetTexture;
        public static Camera main => Engine.Objects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            var shot = new Texture2D(Screen.width, Screen.height);
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), shot.EncodeToPNG());
        }
    }

    // Kept in a file under persistentDataPath, so the values last between runs.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file)) return null;
            var texture = new Texture2D(2, 2) { name = Path.GetFileName(path) };
            texture.LoadImage(File.ReadAllBytes(file));
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = "data";
        public static string identifier => "com.example.drawing";
        // These machines have no browser or store: the address is printed.
        public static void OpenURL(string url) => Console.WriteLine("url: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
    }

    public static class Input
    {
        static bool down, wasDown;
        public static Vector3 mousePosition { get; private set; }
        public static Vector2 mouseScrollDelta { get; private set; }
        public static bool GetMouseButton(int button) => down;
        public static bool GetMouseButtonDown(int button) => down && !wasDown;

        internal static void Next(Vector3 position, bool pressed, float scroll)
        {
            wasDown = down;
            down = pressed;
            mousePosition = position;
            mouseScrollDelta = new Vector2(0, scroll);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => 0.02f;
    }
}
