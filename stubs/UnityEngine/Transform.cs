// Stand-in for UnityEngine.Transform (Unity engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Local position, rotation and scale; world values go through the parents (world = parent * T * R * S * local).
	public class Transform : Component
	{
		internal Vector3 m_LocalPosition = Vector3.zero;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		internal Transform(GameObject owner)
		{
			m_GameObject = owner;
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		// Product of the local scales up the chain (rotation ignored, as Unity's approximation for the simple cases).
		public Vector3 lossyScale
		{
			get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
				return (object)m_Parent == null ? local : m_Parent.localToWorldMatrix * local;
			}
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get { return localToWorldMatrix.inverse; }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
			return (object)m_Parent == null ? p : m_Parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = (object)m_Parent == null ? position : m_Parent.InverseTransformPoint(position);
			Vector3 q = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
			return new Vector3(SafeDiv(q.x, m_LocalScale.x), SafeDiv(q.y, m_LocalScale.y), SafeDiv(q.z, m_LocalScale.z));
		}

		// Space.Self: moves along its own axes.
		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		// Keeps the world position, rotation and scale when worldPositionStays.
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (!Alive(newParent))
			{
				newParent = null;
			}
			if ((object)newParent == (object)m_Parent || m_GameObject.destroyed)
			{
				return;
			}
			for (Transform t = newParent; (object)t != null; t = t.m_Parent)
			{
				if ((object)t == (object)this)
				{
					Debug.LogError("Cannot parent '" + name + "' under itself or one of its children.");
					return;
				}
			}
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			Vector3 worldScale = lossyScale;
			GameObject go = m_GameObject;
			bool wasInScene = go.inScene;
			if ((object)m_Parent != null)
			{
				m_Parent.m_Children.Remove(this);
			}
			else if (go.isSceneRoot)
			{
				Scene.RemoveRoot(go);
			}
			m_Parent = newParent;
			if ((object)newParent != null)
			{
				newParent.m_Children.Add(this);
			}
			else if (wasInScene)
			{
				Scene.AddRoot(go);
			}
			if (worldPositionStays)
			{
				position = worldPos;
				rotation = worldRot;
				Vector3 parentScale = (object)newParent == null ? Vector3.one : newParent.lossyScale;
				m_LocalScale = new Vector3(SafeDiv(worldScale.x, parentScale.x), SafeDiv(worldScale.y, parentScale.y), SafeDiv(worldScale.z, parentScale.z));
			}
			Scene.RefreshTree(go);
		}

		// Counts inactive children too.
		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index)
		{
			// An index out of range throws the list's ArgumentOutOfRangeException here; Unity
			// throws its own exception for a child out of bounds.
			return m_Children[index];
		}

		// A direct child by name ("a/b" walks down a path), inactive ones included.
		public Transform Find(string name)
		{
			Transform current = this;
			string[] parts = name.Split('/');
			for (int p = 0; p < parts.Length && (object)current != null; p++)
			{
				Transform next = null;
				List<Transform> children = current.m_Children;
				for (int i = 0; i < children.Count; i++)
				{
					if (children[i].m_GameObject.name == parts[p])
					{
						next = children[i];
						break;
					}
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		internal override void CopyEngineState(Component source)
		{
			Transform src = (Transform)source;
			m_LocalPosition = src.m_LocalPosition;
			m_LocalRotation = src.m_LocalRotation;
			m_LocalScale = src.m_LocalScale;
		}

		private static float SafeDiv(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}
	}
}
