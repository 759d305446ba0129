// Engine stand-in: the immediate-mode GUI, the value types and the assets that src/ uses. Nothing is
// rendered: each OnGUI call's labels, textures and buttons are recorded so that the screen can be printed.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// One thing that OnGUI drew: a label's text, or a texture, panel or button by name, with its rect on
    /// the screen and its rotation.
    /// </summary>
    public class Drawn
    {
        public string kind;
        public string name;
        public Rect rect;
        public float rotation;

        public override string ToString()
        {
            string text = this.kind + " " + this.name + " at " + (int)this.rect.x + "," + (int)this.rect.y + " size " + (int)this.rect.width + "x" + (int)this.rect.height;
            return this.rotation == 0 ? text : text + " rotated " + this.rotation.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Draws and records labels, textures and buttons; a button is true when the frame's click falls
    /// inside it.
    /// </summary>
    public static class GUI
    {
        public static Matrix4x4 matrix;
        private static Vector2 origin;
        private static Stack<Vector2> groups = new Stack<Vector2>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (text == "")
            {
                GUI.Record("panel", style.normal.background, position);
            }
            else
            {
                GUI.Record("label", text.Replace("\n", ""), position);
            }
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Rect rect = GUI.Record("button", style.normal.background, position);
            return Engine.click.HasValue && rect.Contains(Engine.click.Value);
        }

        public static void DrawTexture(Rect position, Texture2D image)
        {
            GUI.Record("texture", image, position);
        }

        public static void BeginGroup(Rect position)
        {
            GUI.groups.Push(GUI.origin);
            GUI.origin = new Vector2(GUI.origin.x + position.x, GUI.origin.y + position.y);
        }

        public static void EndGroup()
        {
            GUI.origin = GUI.groups.Pop();
        }

        internal static void Reset()
        {
            GUI.matrix = Matrix4x4.identity;
            GUI.origin = new Vector2(0, 0);
            GUI.groups.Clear();
        }

        private static Rect Record(string kind, object thing, Rect position)
        {
            Texture2D texture = thing as Texture2D;
            Rect rect = new Rect(GUI.origin.x + position.x, GUI.origin.y + position.y, position.width, position.height);
            string name = thing is string ? (string)thing : texture == null ? "none" : texture.name;
            Engine.drawn.Add(new Drawn { kind = kind, name = name, rect = rect, rotation = GUI.matrix.rotation });
            return rect;
        }
    }

    /// <summary>
    /// GUI helpers.
    /// </summary>
    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            GUI.matrix.rotation += angle;
        }
    }

    /// <summary>
    /// The GUI transform; only its rotation is kept, as nothing is rendered.
    /// </summary>
    public struct Matrix4x4
    {
        public float rotation;

        public static Matrix4x4 identity
        {
            get { return new Matrix4x4(); }
        }
    }

    /// <summary>
    /// How a label or button looks.
    /// </summary>
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public int fontSize;
        public Font font;
        public FontStyle fontStyle;
        public TextAnchor alignment;
    }

    /// <summary>
    /// A style's background and text colour in one state.
    /// </summary>
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    /// <summary>
    /// A texture asset, named after its resource.
    /// </summary>
    public class Texture2D : Object
    {
    }

    /// <summary>
    /// A sound asset, named after its resource.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// A font asset, named after its resource.
    /// </summary>
    public class Font : Object
    {
    }

    /// <summary>
    /// A rectangle on the screen, from the top left.
    /// </summary>
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= this.x && point.x < this.x + this.width && point.y >= this.y && point.y < this.y + this.height;
        }
    }

    /// <summary>
    /// A point on the screen.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// A point or velocity in the world.
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude
        {
            get { return (float)System.Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    /// <summary>
    /// A colour.
    /// </summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public static Color red
        {
            get { return new Color { r = 1, a = 1 }; }
        }
    }

    /// <summary>
    /// Maths helpers.
    /// </summary>
    public static class Mathf
    {
        public static float Clamp01(float value)
        {
            return value < 0 ? 0 : value > 1 ? 1 : value;
        }

        public static int CeilToInt(float f)
        {
            return (int)System.Math.Ceiling(f);
        }

        public static int Min(int a, int b)
        {
            return a < b ? a : b;
        }
    }

    /// <summary>
    /// Keys.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    /// <summary>
    /// Font styles.
    /// </summary>
    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    /// <summary>
    /// Text alignment.
    /// </summary>
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }
}
