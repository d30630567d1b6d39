// Stand-in for Unity's Input, KeyCode and Touch: there is no input device, so no key, button or touch
// is ever down (typed commands stand in for taps).
namespace UnityEngine
{
	public enum KeyCode { None, Escape, F2, F3, F4, F5, F6, F7, F8 }

	public struct Touch { }

	public static class Input
	{
		public static Vector3 mousePosition => Vector3.zero;
		public static Touch[] touches => new Touch[0];
		public static float GetAxis(string axisName) => 0f;
		public static bool GetKeyDown(KeyCode key) => false;
		public static bool GetKeyUp(KeyCode key) => false;
		public static bool GetMouseButton(int button) => false;
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetMouseButtonUp(int button) => false;
	}
}
