// Stand-in for Unity's engine (UnityEngine): colliders as shapes with bounds; nothing is simulated.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;

		public abstract Bounds bounds { get; }

		protected Vector3 AbsoluteScale
		{
			get
			{
				var s = transform.lossyScale;
				return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			// Rotation is ignored here. Unity's bounds enclose the rotated box.
			get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, AbsoluteScale)); }
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		public override Bounds bounds
		{
			get
			{
				var s = AbsoluteScale;
				return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z))));
			}
		}
	}
}
