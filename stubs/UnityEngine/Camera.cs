// Stand-in for Unity's Camera: nothing is rendered; an orthographic camera that maps screen points
// (Screen's size) to world points around its position by plain math.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;

		/// <summary>The scene's enabled cameras on active objects, in scene order.</summary>
		public static Camera[] allCameras => PlayerLoop.AllObjects(typeof(Camera), false).Cast<Camera>().ToArray();

		/// <summary>Width over height of the screen.</summary>
		public float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;

		/// <summary>Screen pixels (x, y) to the world point they show; z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = orthographicSize, halfWidth = orthographicSize * aspect;
			float nx = Screen.width > 0 ? position.x / Screen.width : 0.5f;
			float ny = Screen.height > 0 ? position.y / Screen.height : 0.5f;
			Vector3 c = transform.position;
			return new Vector3(c.x + (nx * 2f - 1f) * halfWidth, c.y + (ny * 2f - 1f) * halfHeight, c.z + position.z);
		}

		/// <summary>The inverse of ScreenToWorldPoint.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float halfHeight = orthographicSize, halfWidth = orthographicSize * aspect;
			Vector3 c = transform.position;
			float nx = halfWidth > 0f ? ((position.x - c.x) / halfWidth + 1f) * 0.5f : 0.5f;
			float ny = halfHeight > 0f ? ((position.y - c.y) / halfHeight + 1f) * 0.5f : 0.5f;
			return new Vector3(nx * Screen.width, ny * Screen.height, position.z - c.z);
		}
	}
}
