// Stand-in for Unity's Input, KeyCode and Touch: there is no input device, so no key or button is
// ever down; a typed command that taps counts as one touch in the next frame.
namespace UnityEngine
{
	public enum KeyCode { Escape = 1, F2, F3, F4, F5, F6, F7, F8 }

	public struct Touch { }

	public static class Input
	{
		public static Vector3 mousePosition => Vector3.zero;
		static int touchFrame = -1;
		/// <summary>Stand-in only: a tap delivered by a typed command, seen in the next frame.</summary>
		public static void Touched() { touchFrame = Time.frameCount + 1; }
		public static Touch[] touches => new Touch[Time.frameCount == touchFrame ? 1 : 0];
		public static float GetAxis(string axisName) => 0f;
		public static bool GetKeyDown(KeyCode key) => false;
		public static bool GetKeyUp(KeyCode key) => false;
		public static bool GetMouseButton(int button) => false;
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetMouseButtonUp(int button) => false;
	}
}
