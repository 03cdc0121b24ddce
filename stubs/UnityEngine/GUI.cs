// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUILayoutUtility) and Gizmos: inert; no control
// is ever clicked, changed or drawn.
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static Color color { get; set; } = Color.white;

		public static bool Button(Rect position, string text) { return false; }
		public static void Label(Rect position, string text) { }
		/// <summary>
		/// The window function is never called, so nothing drawn or handled inside a window runs;
		/// Unity calls it on each GUI pass.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return clientRect; }
		public static void FocusWindow(int windowID) { }
		public static void SetNextControlName(string name) { }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Space(float pixels) { }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return value; }
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) { return selected; }
	}

	public static class GUILayoutUtility
	{
		/// <summary>
		/// Always a 1×1 rect at the origin; Unity returns the rect of the last layout control.
		/// </summary>
		public static Rect GetLastRect() { return new Rect(0, 0, 1, 1); }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
