// Stands in for the MobilePaint painting-canvas package: paints a Texture2D from the mouse, with undo and saving.
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using System.Collections.Generic;

namespace unitycoder_MobilePaint
{
    public class MobilePaint : MonoBehaviour
    {
        enum DrawMode { Brush, Fill, Shapes, Pattern }

        // A texture's pixels, read once; patterns repeat across the canvas.
        class Pixels
        {
            readonly Color[] colors;
            public readonly int width, height;
            public Pixels(Texture2D t) { colors = t.GetPixels(); width = t.width; height = t.height; }
            public Color this[int x, int y] => colors[y * width + x];
            public Color Tiled(int x, int y) => this[x % width, y % height];
        }

        public bool enableTouch = true;
        public Color paintColor;
        public Color clearColor = Color.white;
        public int brushSize = 10;
        public bool useCrayonPattern, useGlitterPattern, useLockArea;
        public int selectedBrush, selectedPattern;
        public int texWidth = 400, texHeight = 400;
        public Texture2D[] customBrushes, customPatterns;
        public Texture2D crayonTexture, glitterTexture;
        public Texture2D tex;

        DrawMode mode;
        Color[] pixels;
        bool[] lockMask;
        Pixels crayon, glitter, stamp, pattern;
        Stack<Color[]> undo, redo;
        bool pressed;
        int lastX, lastY;

        void Awake()
        {
            // Made here, as Instantiate copies private fields and a copy must not share the stacks.
            undo = new Stack<Color[]>();
            redo = new Stack<Color[]>();
            tex = new Texture2D(texWidth, texHeight);
            Clear();
            if (!GlobalValues.isContinue) return;
            int image = GlobalValues.user_selected_image;
            string work = image + "_" + GlobalValues.worksSpriteName;
            bool fromWorks = !string.IsNullOrEmpty(GlobalValues.worksSpriteName);
            string outline = fromWorks ? Path.Combine(GlobalValues.myWorkOutlinesDirName, work) : Path.Combine(GlobalValues.myOutlinesDirName, "outline" + image + ".png");
            string back = fromWorks ? Path.Combine(GlobalValues.myWorkBacksDirName, work) : Path.Combine(GlobalValues.myBacksDirName, "back" + image + ".png");
            foreach (string file in SceneManager.GetActiveScene().name == "Learning" ? new[] { back, outline } : new[] { outline, back })
            {
                string path = Path.Combine(Application.persistentDataPath, file);
                if (!File.Exists(path)) continue;
                tex.LoadImage(File.ReadAllBytes(path));
                break;
            }
        }

        public void SetDrawModeBrush() { mode = DrawMode.Brush; }
        public void SetDrawModeFill() { mode = DrawMode.Fill; }
        public void SetDrawModeShapes() { mode = DrawMode.Shapes; }
        public void SetDrawModePattern() { mode = DrawMode.Pattern; }

        public void ReadCrayonPattern() { crayon = new Pixels(crayonTexture); }
        public void ReadGlitterPattern() { glitter = new Pixels(glitterTexture); }
        public void ReadCurrentCustomBrush() { stamp = new Pixels(customBrushes[selectedBrush]); }
        public void ReadCurrentCustomPattern() { pattern = new Pixels(customPatterns[selectedPattern]); }

        void Update()
        {
            if (!enableTouch || !Input.GetMouseButton(0))
            {
                pressed = false;
                return;
            }
            // Screen coordinates are used directly as texture pixels; MobilePaint instead raycasts
            // its canvas mesh to find the pixel under the pointer.
            Vector3 p = Input.mousePosition;
            int x = (int)System.Math.Floor(p.x), y = (int)System.Math.Floor(p.y);
            if (Input.GetMouseButtonDown(0))
            {
                pressed = OnCanvas(x, y);
                if (!pressed) return;
                undo.Push(tex.GetPixels());
                redo.Clear();
                GlobalValues.needToSave = true;
                Manager.enableUndo();
                Manager.disableRedo();
                pixels = tex.GetPixels();
                lockMask = useLockArea ? Region(x, y) : null;
                if (mode == DrawMode.Fill) FloodFill(x, y);
                else if (mode == DrawMode.Shapes) Stamp(x, y);
                else Disc(x, y);
                Commit();
            }
            else if (pressed && mode != DrawMode.Fill && mode != DrawMode.Shapes)
            {
                Line(lastX, lastY, x, y);
                Commit();
            }
            lastX = x;
            lastY = y;
        }

        ColoringManager Manager => FindObjectOfType<ColoringManager>();

        bool OnCanvas(int x, int y) => x >= 0 && y >= 0 && x < tex.width && y < tex.height;

        bool Writable(int x, int y) => OnCanvas(x, y) && (lockMask == null || lockMask[y * tex.width + x]);

        Color Tint(int x, int y)
        {
            if (useCrayonPattern) return paintColor * crayon.Tiled(x, y);
            if (useGlitterPattern) return paintColor * glitter.Tiled(x, y);
            return paintColor;
        }

        void Disc(int cx, int cy)
        {
            if (!OnCanvas(cx, cy)) return;
            int r = brushSize;
            for (int y = cy - r; y <= cy + r; y++)
                for (int x = cx - r; x <= cx + r; x++)
                    if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= r * r && Writable(x, y))
                        pixels[y * tex.width + x] = mode == DrawMode.Pattern ? pattern.Tiled(x, y) : Tint(x, y);
        }

        void Line(int x0, int y0, int x1, int y1)
        {
            // One disc per pixel of the longer axis leaves no gaps.
            int steps = System.Math.Max(System.Math.Abs(x1 - x0), System.Math.Abs(y1 - y0));
            for (int i = 1; i <= steps; i++)
                Disc(Mathf.RoundToInt(Mathf.Lerp(x0, x1, i / (float)steps)), Mathf.RoundToInt(Mathf.Lerp(y0, y1, i / (float)steps)));
        }

        void FloodFill(int x, int y)
        {
            if (!useCrayonPattern && !useGlitterPattern && pixels[y * tex.width + x] == paintColor) return;
            // A lock mask, taken at the same pixel, is this very region.
            bool[] region = lockMask ?? Region(x, y);
            for (int i = 0; i < pixels.Length; i++)
                if (region[i])
                    pixels[i] = Tint(i % tex.width, i / tex.width);
        }

        void Stamp(int cx, int cy)
        {
            int left = cx - stamp.width / 2, bottom = cy - stamp.height / 2;
            for (int sy = 0; sy < stamp.height; sy++)
                for (int sx = 0; sx < stamp.width; sx++)
                    if (stamp[sx, sy].a > 0 && Writable(left + sx, bottom + sy))
                        pixels[(bottom + sy) * tex.width + left + sx] = stamp[sx, sy] * paintColor;
        }

        // The 4-connected pixels of the same colour as the one at (x, y).
        bool[] Region(int x, int y)
        {
            int w = tex.width;
            var inside = new bool[pixels.Length];
            var todo = new Stack<int>();
            Color target = pixels[y * w + x];
            void Visit(int nx, int ny)
            {
                if (!OnCanvas(nx, ny) || inside[ny * w + nx] || pixels[ny * w + nx] != target) return;
                inside[ny * w + nx] = true;
                todo.Push(ny * w + nx);
            }
            Visit(x, y);
            while (todo.Count > 0)
            {
                int i = todo.Pop(), px = i % w, py = i / w;
                Visit(px - 1, py);
                Visit(px + 1, py);
                Visit(px, py - 1);
                Visit(px, py + 1);
            }
            return inside;
        }

        void Commit()
        {
            tex.SetPixels(pixels);
            tex.Apply();
        }

        void Clear()
        {
            pixels = new Color[tex.width * tex.height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = clearColor;
            Commit();
        }

        public void DoUndo()
        {
            if (!Step(undo, redo)) return;
            Manager.enableRedo();
            if (undo.Count == 0) Manager.disableUndo();
        }

        public void DoReDO()
        {
            if (!Step(redo, undo)) return;
            Manager.enableUndo();
            if (redo.Count == 0) Manager.disableRedo();
        }

        bool Step(Stack<Color[]> from, Stack<Color[]> to)
        {
            if (from.Count == 0) return false;
            to.Push(tex.GetPixels());
            pixels = from.Pop();
            Commit();
            return true;
        }

        public void ClearImage()
        {
            undo.Push(tex.GetPixels());
            redo.Clear();
            Clear();
            Manager.enableUndo();
            Manager.disableRedo();
        }

        public void Save() { SaveTo(GlobalValues.myOutlinesDirName, "outline", GlobalValues.myWorkOutlinesDirName); }

        public void SaveImage() { SaveTo(GlobalValues.myBacksDirName, "back", GlobalValues.myWorkBacksDirName); }

        void SaveTo(string dir, string prefix, string worksDir)
        {
            int image = GlobalValues.user_selected_image;
            byte[] png = tex.EncodeToPNG();
            string works = image + "_" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png";
            WriteFile(dir, prefix + image + ".png", png);
            WriteFile(GlobalValues.myIconsDirName, "icon" + image + ".png", png);
            WriteFile(GlobalValues.myWorkIconsDirName, works, png);
            WriteFile(worksDir, works, png);
        }

        static void WriteFile(string dir, string file, byte[] data)
        {
            string path = Path.Combine(Application.persistentDataPath, dir);
            Directory.CreateDirectory(path);
            File.WriteAllBytes(Path.Combine(path, file), data);
        }

        public void updateWorks()
        {
            int image = GlobalValues.user_selected_image;
            // The canvas is what Save just wrote as the icon, so it is copied rather than read back.
            var icon = new Texture2D(tex.width, tex.height);
            icon.SetPixels(tex.GetPixels());
            Sprite sprite = Sprite.Create(icon, new Rect(0, 0, icon.width, icon.height), new Vector2(0.5f, 0.5f));
            sprite.name = image.ToString();
            GlobalValues.loaded_sprites[image] = sprite;
            GlobalValues.isWorksLoaded = true;
        }
    }
}
