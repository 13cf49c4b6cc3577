// Stand-in for the engine's Transform and RectTransform: a parent/child hierarchy with local
// position, rotation and scale. World position composes the parents' positions and scales
// (rotation is kept per object but does not turn the children).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Vector3 local;
		Vector3 scale = new Vector3(1f, 1f, 1f);
		Quaternion turn = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public Transform root
		{
			get {
				Transform t = this;
				while(t.parentTransform != null) t = t.parentTransform;
				return t;
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Vector3 localPosition
		{
			get { return local; }
			set { local = value; }
		}

		public Vector3 localScale
		{
			get { return scale; }
			set { scale = value; }
		}

		public Vector3 lossyScale
		{
			get {
				Vector3 s = scale;
				for(Transform t = parentTransform; t != null; t = t.parentTransform) {
					s = new Vector3(s.x * t.scale.x, s.y * t.scale.y, s.z * t.scale.z);
				}
				return s;
			}
		}

		public Vector3 position
		{
			get {
				if(parentTransform == null) return local;
				Vector3 p = parentTransform.position;
				Vector3 s = parentTransform.lossyScale;
				return new Vector3(p.x + local.x * s.x, p.y + local.y * s.y, p.z + local.z * s.z);
			}
			set {
				if(parentTransform == null) {
					local = value;
					return;
				}
				Vector3 p = parentTransform.position;
				Vector3 s = parentTransform.lossyScale;
				local = new Vector3(Divide(value.x - p.x, s.x), Divide(value.y - p.y, s.y), Divide(value.z - p.z, s.z));
			}
		}

		static float Divide(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public Quaternion rotation
		{
			get { return turn; }
			set { turn = value; }
		}

		public Quaternion localRotation
		{
			get { return turn; }
			set { turn = value; }
		}

		public Vector3 eulerAngles
		{
			get { return turn.eulerAngles; }
			set { turn = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if(newParent == parentTransform) return;
			Vector3 world = position;
			Vector3 worldScale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			Detach();
			if(newParent != null) AttachTo(newParent);
			if(worldPositionStays) {
				position = world;
				Vector3 s = parentTransform == null ? new Vector3(1f, 1f, 1f) : parentTransform.lossyScale;
				scale = new Vector3(Divide(worldScale.x, s.x), Divide(worldScale.y, s.y), Divide(worldScale.z, s.z));
			}
			if(!wasActive && gameObject.activeInHierarchy && !gameObject.template) EngineLoop.Awaken(gameObject);
		}

		internal void AttachTo(Transform newParent)
		{
			parentTransform = newParent;
			newParent.children.Add(this);
		}

		internal void Detach()
		{
			if(parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = null;
		}

		public void SetSiblingIndex(int index)
		{
			// Without a parent this does nothing and GetSiblingIndex gives 0, unlike Unity, which
			// orders root objects within their scene.
			if(parentTransform == null) return;
			List<Transform> siblings = parentTransform.children;
			siblings.Remove(this);
			siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
		}

		public int GetSiblingIndex()
		{
			return parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
		}

		// Finds a descendant by a relative path of child names, inactive ones included.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach(string part in path.Split('/')) {
				if(part == string.Empty) continue;
				Transform next = null;
				foreach(Transform child in t.children) {
					if(child.gameObject.objectName == part && !child.destroyed) {
						next = child;
						break;
					}
				}
				if(next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string path)
		{
			return Find(path);
		}

		public bool IsChildOf(Transform other)
		{
			for(Transform t = this; t != null; t = t.parentTransform) {
				if(t == other) return true;
			}
			return false;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}

		internal override void CopyTo(Component copy)
		{
			Transform t = (Transform)copy;
			t.local = local;
			t.scale = scale;
			t.turn = turn;
			if(this is RectTransform r) ((RectTransform)t).sizeDelta = r.sizeDelta;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			// This is simply localPosition here; Unity measures anchoredPosition from the anchors'
			// reference point.
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Rect rect
		{
			// Always centred on the object, as if the pivot were (0.5, 0.5), with sizeDelta as its
			// size whatever the anchors; Unity takes both the pivot and the anchors into account.
			get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
		}
	}
}
