// Stand-in for the Unity engine's immediate-mode GUI: a control's rect is shifted by each open scroll view and mapped
// through GUI.matrix to the screen; a MouseDown inside a Button or TextField is taken by it, and a focused TextField
// takes the typed keys. On a Repaint each control is recorded in GUI.drawn for the host to print. A pass that leaves a
// scroll view open is an error, as in the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown, KeyDown, Repaint, Layout, Used }

	public class Event
	{
		public static Event current;
		public EventType type;
		public Vector2 mousePosition;
		public KeyCode keyCode;
		public char character;

		public void Use()
		{
			this.type = EventType.Used;
			return;
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState focused = new GUIStyleState();
		public bool wordWrap;
	}

	public class GUISkin
	{
		public GUIStyle box = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle textField = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Matrix4x4 matrix;
		public static List<(string kind, Rect rect, string text)> drawn = new List<(string kind, Rect rect, string text)>();
		private static Stack<Vector2> scrollOffsets = new Stack<Vector2>();
		// Controls are numbered in the order of a pass; 0 is none.
		private static int controlId;
		private static int keyboardControl;
		private static string nextControlName;
		private static Dictionary<string, int> namedControls = new Dictionary<string, int>();

		// Starts an OnGUI pass for the host's event, with the identity matrix and no open scroll view.
		public static void Begin(Event e)
		{
			Event.current = e;
			GUI.matrix = Matrix4x4.identity;
			GUI.scrollOffsets.Clear();
			GUI.controlId = 0;
			GUI.namedControls.Clear();
			// A click anywhere takes the focus off a field; a click in a field gives it back.
			if (e.type == EventType.MouseDown) GUI.keyboardControl = 0;
			if (e.type == EventType.Repaint) GUI.drawn.Clear();
			return;
		}

		// Ends an OnGUI pass that returned.
		public static void End()
		{
			if (GUI.scrollOffsets.Count != 0) throw new InvalidOperationException("The OnGUI pass left " + GUI.scrollOffsets.Count + " scroll view(s) open.");
			return;
		}

		public static void Box(Rect position, string text)
		{
			GUI.Control("Box", position, text);
			return;
		}

		public static void Label(Rect position, string text)
		{
			GUI.Control("Label", position, text);
			return;
		}

		public static bool Button(Rect position, string text)
		{
			return GUI.Clicked(GUI.Control("Button", position, text));
		}

		public static string TextField(Rect position, string text)
		{
			if (GUI.Clicked(GUI.Control("TextField", position, text))) GUI.keyboardControl = GUI.controlId;
			Event e = Event.current;
			if (GUI.keyboardControl != GUI.controlId || e.type != EventType.KeyDown) return text;
			e.Use();
			if (e.keyCode == KeyCode.Backspace) return text.Length == 0 ? text : text.Substring(0, text.Length - 1);
			return e.character == '\0' ? text : text + e.character;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			Vector2 offset = GUI.Offset();
			GUI.scrollOffsets.Push(new Vector2(offset.x + position.x - scrollPosition.x, offset.y + position.y - scrollPosition.y));
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			GUI.scrollOffsets.Pop();
			return;
		}

		public static void SetNextControlName(string name)
		{
			GUI.nextControlName = name;
			return;
		}

		public static void FocusControl(string name)
		{
			GUI.keyboardControl = name != null && GUI.namedControls.TryGetValue(name, out int id) ? id : 0;
			return;
		}

		// Numbers the control and gives its screen rect; a Repaint records it.
		private static Rect Control(string kind, Rect position, string text)
		{
			GUI.controlId++;
			if (GUI.nextControlName != null) GUI.namedControls[GUI.nextControlName] = GUI.controlId;
			GUI.nextControlName = null;
			Vector2 offset = GUI.Offset();
			Vector3 topLeft = GUI.matrix.MultiplyPoint(new Vector3(position.x + offset.x, position.y + offset.y, 0f));
			Vector3 bottomRight = GUI.matrix.MultiplyPoint(new Vector3(position.x + offset.x + position.width, position.y + offset.y + position.height, 0f));
			Rect screen = new Rect(topLeft.x, topLeft.y, bottomRight.x - topLeft.x, bottomRight.y - topLeft.y);
			if (Event.current.type == EventType.Repaint) GUI.drawn.Add((kind, screen, text));
			return screen;
		}

		// The shift of the innermost open scroll view.
		private static Vector2 Offset()
		{
			return GUI.scrollOffsets.Count == 0 ? new Vector2(0f, 0f) : GUI.scrollOffsets.Peek();
		}

		private static bool Clicked(Rect screen)
		{
			if (Event.current.type != EventType.MouseDown || !screen.Contains(Event.current.mousePosition)) return false;
			Event.current.Use();
			return true;
		}
	}
}
