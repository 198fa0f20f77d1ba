// Stand-in for the Unity 4 engine's Transform: a real hierarchy with local and world position,
// rotation and scale, Translate and Rotate in local axes, LookAt, and lookup of children by path.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentLocal(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParentLocal(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		Vector3 LossyScale
		{
			get
			{
				Vector3 s = localScale;
				for (Transform t = parentTransform; t != null; t = t.parentTransform)
					s = new Vector3(s.x * t.localScale.x, s.y * t.localScale.y, s.z * t.localScale.z);
				return s;
			}
		}

		public Vector3 position
		{
			get
			{
				if (parentTransform == null) return localPosition;
				Vector3 s = parentTransform.LossyScale;
				Vector3 l = localPosition;
				return parentTransform.position + parentTransform.rotation * new Vector3(l.x * s.x, l.y * s.y, l.z * s.z);
			}
			set
			{
				if (parentTransform == null) { localPosition = value; return; }
				Vector3 s = parentTransform.LossyScale;
				Vector3 l = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				localPosition = new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
			}
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public int childCount { get { return children.Count; } }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.gameObject.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }
	}
}
