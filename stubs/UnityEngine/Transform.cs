// Stand-in for UnityEngine.Transform: the hierarchy (parent, children, path Find) and local/world placement.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform up_;
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return up_; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p; rotation = r;
				Vector3 ps = up_ != null ? up_.lossyScale : Vector3.one;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				go.Sync();
			}
		}
		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		internal void SetParentRaw(Transform p)
		{
			if (ReferenceEquals(p, up_)) return;
			for (Transform t = p; t != null; t = t.up_) if (ReferenceEquals(t, this)) return;
			if (up_ != null) up_.children.Remove(this);
			up_ = p;
			if (p != null) p.children.Add(this);
		}

		public Transform root { get { Transform t = this; while (t.up_ != null) t = t.up_; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		// Transform.Find: a path below this one, inactive objects included; a missing path is made blank,
		// except one naming a clone (only Instantiate makes those)
		public Transform Find(string name)
		{
			string[] parts = name.Split('/');
			Transform t = Matches(parts, 0).FirstOrDefault();
			// Unity's Find returns null for a missing path instead.
			return t != null || parts.Any(p => p.EndsWith("(Clone)")) ? t : Make(parts, 0);
		}
		public Transform FindChild(string name) { return Find(name); }

		internal IEnumerable<Transform> Matches(string[] parts, int i)
		{
			if (i == parts.Length) return new[] { this };
			return children.ToArray().Where(c => c.name == parts[i] && !c.go.destroyed).SelectMany(c => c.Matches(parts, i + 1));
		}

		internal Transform Make(string[] parts, int i)
		{
			Transform t = this;
			for (; i < parts.Length; i++)
			{
				Transform next = t.children.FirstOrDefault(c => c.name == parts[i] && !c.go.destroyed);
				if (next == null)
				{
					next = new GameObject(parts[i]).transform;
					next.go.layer = go.layer;
					next.SetParentRaw(t);
				}
				t = next;
			}
			return t;
		}

		internal Vector3 lossyScale { get { return up_ != null ? Vector3.Scale(up_.lossyScale, localScale) : localScale; } }
		public Vector3 position
		{
			get { return up_ != null ? up_.TransformPoint(localPosition) : localPosition; }
			set { localPosition = up_ != null ? up_.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation
		{
			get { return up_ != null ? up_.rotation * localRotation : localRotation; }
			set { localRotation = up_ != null ? Quaternion.Inverse(up_.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, q = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Div(q.x, s.x), Div(q.y, s.y), Div(q.z, s.z));
		}
		// about the object's own axes
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}
	}
}
