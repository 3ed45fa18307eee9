// Stand-in for Unity's physics components: no simulation. A Rigidbody keeps a velocity that
// AddForce changes; colliders are shapes the host uses to send trigger and collision messages.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public bool isKinematic;
		public bool useGravity = true;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			float step = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1f;
			float perMass = mode == ForceMode.Force || mode == ForceMode.Impulse ? 1f / mass : 1f;
			velocity += force * (step * perMass);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		/// <summary>Whether a world point lies inside the shape.</summary>
		public virtual bool contains(Vector3 point) { return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override bool contains(Vector3 point)
		{
			Vector3 local = transform.InverseTransformPoint(point) - center;
			return Math.Abs(local.x) <= size.x / 2 && Math.Abs(local.y) <= size.y / 2 && Math.Abs(local.z) <= size.z / 2;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override bool contains(Vector3 point) { return (transform.InverseTransformPoint(point) - center).magnitude <= radius; }
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	/// <summary>A contact the host's physics reports: the other body, how fast they met, where.</summary>
	public class Collision
	{
		public Collider collider { get; set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.GetComponentInParent<Rigidbody>(); } }
		public Vector3 relativeVelocity { get; set; }
		public ContactPoint[] contacts { get; set; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}
}
