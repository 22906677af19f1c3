// Stand-in for Unity 3's UnityEngine: immediate-mode GUI that draws nothing but records what it would draw (Engine.Drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleCenter, LowerLeft }

	// Not part of Unity: one drawn element. kind: "Label", "Button", "Box", "DrawTexture" (or "Slider"); text: the text,
	// or the texture's name for DrawTexture and texture buttons; rect: in screen (GUI) coordinates, group offsets applied.
	public class GuiItem
	{
		public string kind;
		public string text;
		public Rect rect;
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text) { this.text = text ?? ""; }
	}

	public class GUIStyle
	{
		public int fontSize = 16;
		public TextAnchor alignment = TextAnchor.UpperLeft;

		// No fonts here: a character is fontSize * 0.6 wide and a line fontSize * 1.2 high.
		public Vector2 CalcSize(GUIContent content)
		{
			if (content == null) return new Vector2(0, 0);
			string[] lines = (content.text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines) if (l.Length > longest) longest = l.Length;
			return new Vector2(longest * fontSize * 0.6f, lines.Length * fontSize * 1.2f);
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static Color contentColor = Color.white;

		static List<GuiItem> record = new List<GuiItem>();
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;
		static bool clickUsed;

		internal static void BeginPass()
		{
			record = new List<GuiItem>();
			groups.Clear();
			offset = new Vector2(0, 0);
			clickUsed = false;
			color = contentColor = Color.white;
		}
		internal static List<GuiItem> EndPass() { return record; }
		internal static void Reset() { BeginPass(); }

		static Rect ToScreen(Rect r) { return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height); }
		static Rect Add(string kind, string text, Rect r)
		{
			Rect s = ToScreen(r);
			record.Add(new GuiItem { kind = kind, text = text ?? "", rect = s });
			return s;
		}
		static string NameOf(Texture t) { return t == null ? "" : t.name; }

		public static void Label(Rect position, string text) { Add("Label", text, position); }
		public static void Label(Rect position, string text, GUIStyle style) { Add("Label", text, position); }

		public static void Box(Rect position, string text) { Add("Box", text, position); }

		public static void DrawTexture(Rect position, Texture image) { Add("DrawTexture", NameOf(image), position); }

		// True in the frame of a host click inside the button (only the first button drawn under the click takes it).
		public static bool Button(Rect position, string text, GUIStyle style) { return Pressed(Add("Button", text, position)); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Pressed(Add("Button", NameOf(image), position)); }
		static bool Pressed(Rect r)
		{
			Vector2 p = Input.guiClick;
			if (clickUsed || !Input.clickThisFrame || p.x < r.x || p.x >= r.x + r.width || p.y < r.y || p.y >= r.y + r.height) return false;
			clickUsed = true;
			return true;
		}

		// Sliders cannot be dragged here: the value comes back unchanged.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Add("Slider", value.ToString(System.Globalization.CultureInfo.InvariantCulture), position);
			return value;
		}

		public static void BeginGroup(Rect position) { groups.Push(offset); offset = new Vector2(offset.x + position.x, offset.y + position.y); }
		public static void EndGroup() { if (groups.Count > 0) offset = groups.Pop(); }
	}
}
