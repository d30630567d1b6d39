// Stand-in for Unity's Collider and BoxCollider: no physics; a collider keeps whether it is enabled
// and a box keeps its center and size.
namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool colliderEnabled = true;

		public bool enabled
		{
			get { return colliderEnabled; }
			set { colliderEnabled = value; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
}
