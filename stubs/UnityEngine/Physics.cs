// Stand-in for UnityEngine's physics: a Rigidbody moves by its velocity and the forces put on it, once per
// fixed step; there is no built-in gravity and nothing collides. A body whose collider has a material and
// stands on a box collider (within a unit below it) is held up by it and slowed by the material's friction
// under gravity's weight: dynamicFriction2 along frictionDirection2 (the body's own axis), dynamicFriction
// across it (or every way). A raycast hits only the enabled box colliders of active objects on the layers
// it asks for (the ground a track lays out).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public sealed class Rigidbody : Component
	{
		static readonly List<Rigidbody> all = new List<Rigidbody>();
		Vector3 force;

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool isKinematic { get; set; }
		public Vector3 centerOfMass { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		static Rigidbody() { EngineHost.OnReset += all.Clear; }
		public Rigidbody() { all.Add(this); }

		public void AddForce(Vector3 f) { force += f; }
		public void AddRelativeForce(Vector3 f) { force += transform.rotation * f; }

		internal static void StepAll(float dt)
		{
			all.RemoveAll(b => !b);
			foreach (Rigidbody b in all.ToArray())
				if (!b.isKinematic && b.gameObject.activeInHierarchy) b.Step(dt);
		}

		void Step(float dt)
		{
			velocity = (velocity + force / mass * dt) * Mathf.Clamp01(1f - drag * dt);
			Collider body = gameObject.Existing(typeof(Collider)) as Collider;
			RaycastHit ground;
			if (body != null && body.material != null && Physics.Raycast(transform.position + Vector3.up * 0.5f, -Vector3.up, out ground, 1.5f, ~0))
				velocity = Friction(body.material, ground.normal, dt);
			angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			force = Vector3.zero;
			transform.position += velocity * dt;
			Vector3 w = angularVelocity * dt;
			if (w != Vector3.zero) transform.rotation = Quaternion.AngleAxis(w.magnitude * Mathf.Rad2Deg, w) * transform.rotation;
		}

		// the velocity on the ground: nothing into it, and each sliding part slowed by its friction
		Vector3 Friction(PhysicMaterial m, Vector3 normal, float dt)
		{
			float into = Vector3.Dot(velocity, normal), slow = Physics.gravity.magnitude * dt;
			Vector3 slide = velocity - normal * into, along = Vector3.zero;
			Vector3 axis = transform.rotation * m.frictionDirection2;
			axis = (axis - normal * Vector3.Dot(axis, normal)).normalized;
			if (axis != Vector3.zero)
			{
				along = axis * Vector3.Dot(slide, axis);
				slide -= along;
				along = Slowed(along, m.dynamicFriction2 * slow);
			}
			return along + Slowed(slide, m.dynamicFriction * slow) + normal * Mathf.Max(into, 0f);
		}

		static Vector3 Slowed(Vector3 v, float by) { return v.magnitude <= by ? Vector3.zero : v - v.normalized * by; }
	}

	public class Collider : Component
	{
		PhysicMaterial own;
		public bool enabled { get; set; } = true;
		// a material set here is this collider's own copy (as Unity makes one for a collider that changes it)
		public PhysicMaterial material { get { return own; } set { own = value == null ? null : (PhysicMaterial)value.Copy(); } }
	}
	public sealed class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}
	public sealed class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
	}

	public enum PhysicMaterialCombine { Average, Multiply, Minimum, Maximum }
	public sealed class PhysicMaterial : Object
	{
		public float dynamicFriction { get; set; } = 0.6f;
		public float staticFriction { get; set; } = 0.6f;
		public float dynamicFriction2 { get; set; }
		public float staticFriction2 { get; set; }
		public Vector3 frictionDirection2 { get; set; }
		public float bounciness { get; set; }
		public PhysicMaterialCombine frictionCombine { get; set; }
		public PhysicMaterialCombine bounceCombine { get; set; }
	}

	public sealed class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
	}
	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}
	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			direction = direction.normalized;
			bool found = false;
			foreach (GameObject go in EngineHost.objects)
			{
				BoxCollider box = go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0 ? go.Existing(typeof(BoxCollider)) as BoxCollider : null;
				float t;
				int axis;
				if (box == null || !box.enabled || !Enter(box, origin, direction, out t, out axis) || t > distance) continue;
				distance = t;
				found = true;
				float side = axis > 0 ? 1f : -1f;
				Vector3 n = axis == 1 || axis == -1 ? new Vector3(side, 0f, 0f) : axis == 2 || axis == -2 ? new Vector3(0f, side, 0f) : new Vector3(0f, 0f, side);
				hit = new RaycastHit { point = origin + direction * t, normal = box.transform.rotation * n, distance = t };
			}
			return found;
		}

		// Where the ray enters the box (slab test in the box's own space, where the box spans -size/2..size/2),
		// and through which face: axis 1..3 for x..z, signed by the face's side.
		static bool Enter(BoxCollider box, Vector3 origin, Vector3 direction, out float enter, out int axis)
		{
			Transform t = box.transform;
			Vector3 lp = t.InverseTransformPoint(origin), ld = t.InverseTransformPoint(origin + direction) - lp;
			float[] p = { lp.x, lp.y, lp.z }, d = { ld.x, ld.y, ld.z }, size = { box.size.x, box.size.y, box.size.z };
			enter = 0f;
			axis = 0;
			float exit = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float half = size[i] / 2f;
				if (Mathf.Abs(d[i]) < 1e-6f)
				{
					if (Mathf.Abs(p[i]) > half) return false;
					continue;
				}
				float a = (-half - p[i]) / d[i], b = (half - p[i]) / d[i];
				int face = (i + 1) * (d[i] > 0 ? -1 : 1);
				if (a > b) { float x = a; a = b; b = x; }
				if (a > enter) { enter = a; axis = face; }
				exit = Mathf.Min(exit, b);
				if (enter > exit) return false;
			}
			return axis != 0;
		}
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		// the project's layer names are not known: each name gets the next user layer (8..31)
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public static int NameToLayer(string layerName)
		{
			int i = names.IndexOf(layerName);
			if (i < 0 && names.Count < 32) { names.Add(layerName); i = names.Count - 1; }
			return i;
		}
	}
}
