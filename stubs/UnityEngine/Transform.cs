// Stand-in for UnityEngine (Unity 4): Transform (hierarchy, local and world position, rotation, scale).
// Not Unity's code; written from the game's calls.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps local position, rotation and scale with a parent link and child list, deriving world
	/// values by recursing up the parent chain; reparenting re-solves the local values so the world
	/// pose holds.
	/// </summary>
	public class Transform : Component
	{
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value.Normalized(); } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentField == null ? lp : parentField.TransformPoint(lp); }
			set { lp = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentField == null ? lr : parentField.rotation * lr; }
			set { lr = parentField == null ? value.Normalized() : Quaternion.Inverse(parentField.rotation) * value.Normalized(); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>
		/// Multiplies parent and local scales per axis, ignoring rotation, whereas Unity derives
		/// lossyScale from the full world matrix, so results differ under rotated non-uniform
		/// scaling.
		/// </summary>
		public Vector3 lossyScale { get { return parentField == null ? ls : Vector3.Scale(parentField.lossyScale, ls); } }

		// Unity 4's `transform.parent = p` keeps the world position, rotation and scale.
		public Transform parent { get { return parentField; } set { SetParent(value); } }

		void SetParent(Transform p)
		{
			if (ReferenceEquals(p, parentField)) return;
			for (Transform t = p; t != null; t = t.parentField)
				if (ReferenceEquals(t, this)) { Debug.LogError("Cannot make " + name + " a child of itself"); return; }
			bool wasActive = go.activeInHierarchy;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (parentField != null) parentField.children.Remove(this);
			parentField = p;
			if (p != null) p.children.Add(this);
			position = wp;
			rotation = wr;
			ls = p == null ? ws : Vector3.Divide(ws, p.lossyScale);
			Engine.Reparented(go, wasActive);
		}

		// A child by name, or by a path of names split by '/'.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (!c.destroyed && c.go.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = lp + lr * Vector3.Scale(ls, p);
			return parentField == null ? q : parentField.TransformPoint(q);
		}

		public Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 p = parentField == null ? w : parentField.InverseTransformPoint(w);
			return Vector3.Divide(Quaternion.Inverse(lr) * (p - lp), ls);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public void Rotate(Vector3 eulerAngles) { lr = (lr * Quaternion.Euler(eulerAngles)).Normalized(); }
	}
}
