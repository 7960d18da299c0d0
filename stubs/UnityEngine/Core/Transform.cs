// Stand-in for the Unity engine: Transform and RectTransform (placement and hierarchy; no layout engine).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return m_Parent == null ? v : m_Parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
			return Divide(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
		}
		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_Parent) return;
			for (Transform t = p; t != null; t = t.m_Parent)
				if (t == this) {
					Debug.LogError("Cannot make " + name + " a child of its own descendant");
					return;
				}
			bool wasActive = m_GameObject.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (m_Parent != null) m_Parent.children.Remove(this);
			m_Parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				localScale = p == null ? scale : Divide(scale, p.lossyScale);
			}
			Runtime.ParentChanged(m_GameObject, wasActive);
		}

		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// A child by name, or a descendant by a path such as "Panel/Button" (inactive ones too).
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }

		public void SetSiblingIndex(int index)
		{
			// A root object keeps its place here; in Unity a root's sibling index orders it among
			// the scene's root objects.
			if (m_Parent == null) return;
			m_Parent.children.Remove(this);
			m_Parent.children.Insert(Mathf.Clamp(index, 0, m_Parent.children.Count), this);
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		internal virtual void CopyFrom(Transform src)
		{
			localPosition = src.localPosition;
			localRotation = src.localRotation;
			localScale = src.localScale;
		}
	}

	public sealed class RectTransform : Transform
	{
		internal RectTransform() { }

		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

		// The size is sizeDelta plus the anchors' share of the parent's rect.
		public Rect rect
		{
			get {
				Vector2 size = sizeDelta;
				if (m_Parent is RectTransform p) {
					Rect pr = p.rect;
					size = new Vector2(size.x + (anchorMax.x - anchorMin.x) * pr.width, size.y + (anchorMax.y - anchorMin.y) * pr.height);
				}
				// The rect always starts at 0,0 here; in Unity its position is offset by the
				// pivot, so a 100 by 100 rect with the default centre pivot starts at -50,-50.
				return new Rect(0, 0, size.x, size.y);
			}
		}

		internal override void CopyFrom(Transform src)
		{
			base.CopyFrom(src);
			if (src is RectTransform r) {
				sizeDelta = r.sizeDelta;
				anchorMin = r.anchorMin;
				anchorMax = r.anchorMax;
			}
		}
	}
}
