// Stand-in for UnityEngine's colliders: world boxes and spheres from the transform's position and scale.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		internal virtual bool containsXY(Vector3 p)
		{
			Bounds b = bounds;
			return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
		}

		internal virtual bool overlaps(Collider other)
		{
			if (other is SphereCollider) return other.overlaps(this);
			return bounds.Intersects(other.bounds);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// Rotation is ignored here, unlike Unity, whose bounds enclose the rotated box.
		/// </summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z),
					new Vector3(size.x * s.x, size.y * s.y, size.z * s.z));
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		private float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)); } }

		private Vector3 worldCenter { get { Vector3 s = transform.lossyScale; return transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z); } }

		public override Bounds bounds { get { float d = 2 * worldRadius; return new Bounds(worldCenter, new Vector3(d, d, d)); } }

		internal override bool containsXY(Vector3 p)
		{
			Vector3 c = worldCenter;
			return new Vector2(p.x - c.x, p.y - c.y).magnitude <= worldRadius;
		}

		internal override bool overlaps(Collider other)
		{
			Bounds b = other.bounds;
			Vector3 c = worldCenter;
			Vector3 nearest = new Vector3(Mathf.Clamp(c.x, b.min.x, b.max.x), Mathf.Clamp(c.y, b.min.y, b.max.y), Mathf.Clamp(c.z, b.min.z, b.max.z));
			float reach = worldRadius + (other is SphereCollider ? ((SphereCollider)other).worldRadius : 0);
			if (other is SphereCollider) nearest = ((SphereCollider)other).worldCenter;
			return (nearest - c).magnitude <= reach;
		}
	}
}
