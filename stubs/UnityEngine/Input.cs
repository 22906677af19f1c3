// Stand-in for Unity 3's UnityEngine: Input (keys, virtual buttons, mouse) as the host delivers it, KeyCode, Touch.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// Keys held this frame come from the host (Engine.SetKey / Engine.Click); Down = held now and not last frame,
	// Up = held last frame and not now. The left mouse button is KeyCode.Mouse0.
	// Virtual buttons: "Jump" = Z or the left mouse button, "Attack" = X.
	public static class Input
	{
		static readonly HashSet<KeyCode> hostHeld = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> fresh = new HashSet<KeyCode>();
		static HashSet<KeyCode> now = new HashSet<KeyCode>();
		static HashSet<KeyCode> before = new HashSet<KeyCode>();
		static Vector3 mouse;
		static bool clickPending;
		static Vector2 clickAt;
		// The GUI point (top-left origin) of this frame's click, if any.
		internal static bool clickThisFrame;
		internal static Vector2 guiClick;

		static readonly Dictionary<string, KeyCode[]> buttons = new Dictionary<string, KeyCode[]>
		{
			{ "Jump", new[] { KeyCode.Z, KeyCode.Mouse0 } },
			{ "Attack", new[] { KeyCode.X } },
		};

		internal static void SetKey(KeyCode key, bool down)
		{
			if (down) { hostHeld.Add(key); fresh.Add(key); }
			else hostHeld.Remove(key);
		}
		internal static void Click(float x, float y) { clickPending = true; clickAt = new Vector2(x, y); }

		internal static void BeginFrame()
		{
			now = new HashSet<KeyCode>(hostHeld);
			now.UnionWith(fresh);
			fresh.Clear();
			clickThisFrame = clickPending;
			if (clickPending)
			{
				now.Add(KeyCode.Mouse0);
				guiClick = clickAt;
				mouse = new Vector3(clickAt.x, Screen.height - clickAt.y, 0);
				clickPending = false;
			}
		}
		internal static void EndFrame() { before = now; }

		internal static void Reset()
		{
			hostHeld.Clear();
			fresh.Clear();
			now = new HashSet<KeyCode>();
			before = new HashSet<KeyCode>();
			mouse = new Vector3();
			clickPending = clickThisFrame = false;
		}

		public static bool GetKey(KeyCode key) { return now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return now.Contains(key) && !before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !now.Contains(key) && before.Contains(key); }

		public static bool GetButton(string buttonName) { return Any(now, buttonName); }
		public static bool GetButtonDown(string buttonName) { return Any(now, buttonName) && !Any(before, buttonName); }
		public static bool GetButtonUp(string buttonName) { return !Any(now, buttonName) && Any(before, buttonName); }
		static bool Any(HashSet<KeyCode> set, string buttonName)
		{
			KeyCode[] keys;
			if (!buttons.TryGetValue(buttonName, out keys))
			{
				Debug.LogError("Input Button " + buttonName + " is not setup.");
				return false;
			}
			foreach (KeyCode k in keys) if (set.Contains(k)) return true;
			return false;
		}

		public static bool anyKey { get { return now.Count > 0; } }
		// Screen coordinates (bottom-left origin) of the last click.
		public static Vector3 mousePosition { get { return mouse; } }
		// The host delivers no touches.
		public static Touch[] touches { get { return new Touch[0]; } }
	}
}
