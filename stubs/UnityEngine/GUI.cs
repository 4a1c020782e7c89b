// Stand-in for the Unity engine: the immediate-mode GUI. Nothing is drawn: each control records its
// kind, text or texture and screen rectangle, and answers a click or typing that falls inside it
// in the input pass, the second OnGUI pass of a frame.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Screen
    {
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
    }

    public static class GUI
    {
        public static GUISkin skin;

        internal static readonly List<string> drawn = new List<string>();
        internal static bool inputPass;
        internal static Vector2? click;
        internal static Vector2? typedAt;
        internal static string typed;
        private static readonly Stack<Vector2> offsets = new Stack<Vector2>();

        internal static void BeginPass(bool input)
        {
            inputPass = input;
            drawn.Clear();
            offsets.Clear();
            offsets.Push(Vector2.zero);
        }

        // Records the control at its screen rectangle and tells whether the point falls inside it.
        private static bool Draw(string kind, string text, Rect r, Vector2? point)
        {
            Vector2 o = offsets.Peek();
            float x = r.x + o.x, y = r.y + o.y;
            drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" at {2},{3} size {4}x{5}", kind, text, x, y, r.width, r.height));
            return inputPass && point.HasValue && point.Value.x >= x && point.Value.x < x + r.width
                && point.Value.y >= y && point.Value.y < y + r.height;
        }

        // A click is used up by the first control that takes it.
        private static bool Clicked(string kind, string text, Rect r)
        {
            if (!Draw(kind, text, r, click))
                return false;
            click = null;
            return true;
        }

        public static void Label(Rect position, string text) { Draw("Label", text, position, null); }

        public static void Label(Rect position, Texture2D image) { Draw("Label", image ? image.name : "", position, null); }

        public static bool Button(Rect position, string text) { return Clicked("Button", text, position); }

        public static bool Button(Rect position, Texture2D image) { return Clicked("Button", image ? image.name : "", position); }

        public static void BeginGroup(Rect position)
        {
            Vector2 o = offsets.Peek();
            offsets.Push(new Vector2(o.x + position.x, o.y + position.y));
        }

        public static void EndGroup() { offsets.Pop(); }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            BeginGroup(new Rect(position.x - scrollPosition.x, position.y - scrollPosition.y, 0, 0));
            return scrollPosition;
        }

        public static void EndScrollView() { EndGroup(); }

        // Lays the texts out in rows of xCount equal cells; a click on a cell selects it.
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
        {
            int rows = (texts.Length + xCount - 1) / xCount;
            float w = position.width / xCount, h = position.height / rows;
            for (int i = 0; i < texts.Length; i++)
                if (Clicked("Grid", texts[i], new Rect(position.x + i % xCount * w, position.y + i / xCount * h, w, h)))
                    selected = i;
            return selected;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            value = Mathf.Clamp(value, leftValue, rightValue);
            Vector2? at = click;
            if (Clicked("Slider", value.ToString("0.###", CultureInfo.InvariantCulture), position))
                value = leftValue + (at.Value.x - offsets.Peek().x - position.x) / position.width * (rightValue - leftValue);
            return value;
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            string answer = TextArea(position, text, "TextField");
            return answer.Length > maxLength ? answer.Substring(0, maxLength) : answer;
        }

        public static string TextArea(Rect position, string text) { return TextArea(position, text, "TextArea"); }

        // Typing replaces the text of the field it falls in.
        private static string TextArea(Rect position, string text, string kind)
        {
            if (!Draw(kind, text, position, typedAt))
                return text;
            typedAt = null;
            return typed;
        }
    }
}
