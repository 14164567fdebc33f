// Stand-in for Unity 4's immediate-mode GUI, input and screen: it records what is drawn, and a
// button fires on the release frame of a click inside it, the first one drawn taking it.
namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        internal bool Contains(float px, float py)
        {
            return px >= x && px < x + width && py >= y && py < y + height;
        }
    }

    public class Texture : Object
    {
    }

    public class GUIStyle
    {
        public string name;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
    }

    public static class GUI
    {
        public static GUISkin skin;
        internal static bool taken;

        public static void DrawTexture(Rect position, Texture image)
        {
            Engine.drawn.Add(image.name);
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            return Button(position, image.name, style);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Engine.drawn.Add("[" + (text == "" ? style.name : text) + "]");
            if (taken || !Input.mouseUp || !position.Contains(Input.mouseX, Input.mouseY))
            {
                return false;
            }
            return taken = true;
        }
    }

    public enum KeyCode
    {
        None,
        Return,
        Escape,
        Space
    }

    public static class Input
    {
        internal static KeyCode down, up;
        internal static bool mouseUp;
        internal static float mouseX, mouseY;

        public static bool anyKey { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == down;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return key == up;
        }
    }

    public static class Screen
    {
        public static int width, height;

        /// <summary>
        /// Unity's Screen.width and height are read-only and take a new resolution only after the
        /// frame ends; here they are plain fields set at once.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
