// Stand-in for UnityEngine.Object and UnityEngine.SerializeField (Unity engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Marks a non-public field that Instantiate copies like a public one.
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public class Object
	{
		private static int nextId;
		private string m_Name = "";
		internal int instanceId = ++nextId;
		internal bool destroyed;
		internal bool destroyPending;

		public string name
		{
			get { return GetObjectName(); }
			set { SetObjectName(value); }
		}

		internal virtual string GetObjectName()
		{
			return m_Name;
		}

		internal virtual void SetObjectName(string value)
		{
			m_Name = value;
		}

		// Alive: not null and not destroyed.
		internal static bool Alive(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static implicit operator bool(Object exists)
		{
			return Alive(exists);
		}

		// Like Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = !Alive(x), yNull = !Alive(y);
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		public override string ToString()
		{
			if (destroyed)
			{
				return "null";
			}
			return name + " (" + GetType().FullName + ")";
		}

		// Copy of a non-scene object (material, texture, ...) for Instantiate.
		internal virtual Object CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.instanceId = ++nextId;
			copy.destroyPending = false;
			return copy;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, true, position, rotation);
		}

		// Deferred to the end of the frame, like Unity.
		public static void Destroy(Object obj)
		{
			Scene.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if ((object)go != null)
			{
				go.dontDestroyOnLoad = true;
			}
		}

		// Scene objects active in the hierarchy whose components (or which themselves) are of the type.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			Scene.Walk(true, go =>
			{
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				List<Component> comps = go.components;
				for (int i = 0; i < comps.Count; i++)
				{
					if (type.IsInstanceOfType(comps[i]))
					{
						found.Add(comps[i]);
					}
				}
				return false;
			});
			Object[] result = typeof(Object).IsAssignableFrom(type) ? (Object[])Array.CreateInstance(type, found.Count) : new Object[found.Count];
			for (int i = 0; i < found.Count; i++)
			{
				result[i] = found[i];
			}
			return result;
		}
	}
}
