// Part of the UnityEngine stand-in: Object.Instantiate's deep copy, following what Unity serializes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // IsNotSerialized / TypeAttributes.Serializable read [NonSerialized] / [Serializable]

namespace UnityEngine
{
	// Copied: public and [SerializeField] instance fields (not static, const, readonly or [NonSerialized]) holding
	// primitives, strings, enums, UnityEngine structs, Object references (remapped into the copy when they point
	// inside the copied tree), [Serializable] classes/structs (deep), and arrays / List<T> of those. Other fields keep
	// what the new component's constructor gave them. Null stays null.
	internal static class Cloner
	{
		private enum Kind
		{
			None,
			Direct,
			ObjectRef,
			SerializableClass,
			SerializableStruct,
			Array,
			List
		}

		private sealed class FieldPlan
		{
			internal FieldInfo field;
			internal Kind kind;
			internal Type type;
			internal Kind elemKind;
			internal Type elemType;
		}

		private const int MaxDepth = 10;
		private static readonly Dictionary<Type, FieldPlan[]> plans = new Dictionary<Type, FieldPlan[]>();

		internal static Object Instantiate(Object original, bool posed, Vector3 position, Quaternion rotation)
		{
			if (!Object.Alive(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject srcRoot = original as GameObject;
			if ((object)srcRoot == null && original is Component)
			{
				srcRoot = ((Component)original).gameObject;
			}
			if ((object)srcRoot == null)
			{
				Object asset = original.CloneAsset();
				asset.name = original.name + "(Clone)";
				return asset;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject root = CloneTree(srcRoot, map, sources);
			root.name = srcRoot.name + "(Clone)";
			for (int i = 0; i < sources.Count; i++)
			{
				Component src = sources[i];
				Component dst = (Component)map[src];
				CopyFields(src, dst, src.GetType(), map, 0);
				dst.CopyEngineState(src);
			}
			Transform rt = root.transform;
			Transform st = srcRoot.transform;
			rt.m_LocalPosition = posed ? position : st.position;
			rt.m_LocalRotation = posed ? rotation : st.rotation;
			rt.m_LocalScale = st.m_LocalScale;
			Scene.AddRoot(root);
			Scene.RefreshTree(root);
			Object result;
			return map.TryGetValue(original, out result) ? result : root;
		}

		// New detached objects and components (constructed normally), children linked, nothing awake yet.
		private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject dst = new GameObject(src.name, false);
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.layer = src.layer;
			dst.tag = src.tag;
			map[src] = dst;
			map[src.transform] = dst.transform;
			sources.Add(src.transform);
			List<Component> comps = src.components;
			for (int i = 1; i < comps.Count; i++)
			{
				Component sc = comps[i];
				if (sc.destroyed)
				{
					continue;
				}
				Component dc = (Component)Activator.CreateInstance(sc.GetType(), true);
				dc.m_GameObject = dst;
				dst.components.Add(dc);
				map[sc] = dc;
				sources.Add(sc);
			}
			List<Transform> children = src.transform.m_Children;
			for (int i = 0; i < children.Count; i++)
			{
				if (children[i].m_GameObject.destroyed)
				{
					continue;
				}
				GameObject child = CloneTree(children[i].m_GameObject, map, sources);
				child.transform.m_Parent = dst.transform;
				dst.transform.m_Children.Add(child.transform);
			}
			return dst;
		}

		private static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
		{
			FieldPlan[] plan = PlanFor(type);
			for (int i = 0; i < plan.Length; i++)
			{
				FieldPlan p = plan[i];
				object value = p.field.GetValue(src);
				p.field.SetValue(dst, CopyValue(value, p.kind, p.type, p.elemKind, p.elemType, map, depth));
			}
		}

		private static object CopyValue(object value, Kind kind, Type type, Kind elemKind, Type elemType, Dictionary<Object, Object> map, int depth)
		{
			// Null comes back as null for every kind, including [Serializable] classes; Unity's
			// serializer has no null for such class fields and gives the copy a new empty instance
			// instead.
			if (value == null)
			{
				return null;
			}
			switch (kind)
			{
				case Kind.Direct:
					return value;
				case Kind.ObjectRef:
				{
					Object mapped;
					return map.TryGetValue((Object)value, out mapped) ? mapped : value;
				}
				case Kind.SerializableStruct:
				{
					// value is already a boxed copy; deep-copy its fields in place.
					if (depth < MaxDepth)
					{
						CopyFields(value, value, type, map, depth + 1);
					}
					return value;
				}
				case Kind.SerializableClass:
				{
					if (depth >= MaxDepth)
					{
						return null;
					}
					object copy = NewInstance(type);
					CopyFields(value, copy, type, map, depth + 1);
					return copy;
				}
				case Kind.Array:
				{
					Array source = (Array)value;
					Array copy = Array.CreateInstance(elemType, source.Length);
					for (int i = 0; i < source.Length; i++)
					{
						copy.SetValue(CopyValue(source.GetValue(i), elemKind, elemType, Kind.None, null, map, depth + 1), i);
					}
					return copy;
				}
				case Kind.List:
				{
					IList source = (IList)value;
					IList copy = (IList)Activator.CreateInstance(type);
					for (int i = 0; i < source.Count; i++)
					{
						copy.Add(CopyValue(source[i], elemKind, elemType, Kind.None, null, map, depth + 1));
					}
					return copy;
				}
			}
			return value;
		}

		private static object NewInstance(Type type)
		{
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				return Activator.CreateInstance(type, true);
			}
			return RuntimeHelpers.GetUninitializedObject(type);
		}

		private static FieldPlan[] PlanFor(Type type)
		{
			FieldPlan[] plan;
			if (plans.TryGetValue(type, out plan))
			{
				return plan;
			}
			List<FieldPlan> list = new List<FieldPlan>();
			const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				FieldInfo[] fields = t.GetFields(flags);
				for (int i = 0; i < fields.Length; i++)
				{
					FieldInfo f = fields[i];
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
					{
						continue;
					}
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
					{
						continue;
					}
					Type elemType;
					Kind elemKind;
					Kind kind = Classify(f.FieldType, true, out elemKind, out elemType);
					if (kind == Kind.None)
					{
						continue;
					}
					list.Add(new FieldPlan { field = f, kind = kind, type = f.FieldType, elemKind = elemKind, elemType = elemType });
				}
			}
			plan = list.ToArray();
			plans[type] = plan;
			return plan;
		}

		private static Kind Classify(Type t, bool allowCollections, out Kind elemKind, out Type elemType)
		{
			elemKind = Kind.None;
			elemType = null;
			if (t.IsPrimitive || t.IsEnum || t == typeof(string))
			{
				return Kind.Direct;
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				return Kind.ObjectRef;
			}
			if (allowCollections && t.IsArray && t.GetArrayRank() == 1)
			{
				Kind k;
				Type dummy;
				elemType = t.GetElementType();
				k = Classify(elemType, false, out elemKind, out dummy);
				elemKind = k;
				return k == Kind.None ? Kind.None : Kind.Array;
			}
			if (allowCollections && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Kind k;
				Type dummy;
				elemType = t.GetGenericArguments()[0];
				k = Classify(elemType, false, out elemKind, out dummy);
				elemKind = k;
				return k == Kind.None ? Kind.None : Kind.List;
			}
			if (t.IsValueType)
			{
				if (t.Namespace == "UnityEngine")
				{
					return Kind.Direct;
				}
				return IsSerializableCustom(t) ? Kind.SerializableStruct : Kind.None;
			}
			if (t.IsClass && IsSerializableCustom(t))
			{
				return Kind.SerializableClass;
			}
			return Kind.None;
		}

		private static bool IsSerializableCustom(Type t)
		{
			if ((t.Attributes & TypeAttributes.Serializable) == 0 || t.IsAbstract || t.IsGenericType || t.IsArray)
			{
				return false;
			}
			if (typeof(Delegate).IsAssignableFrom(t) || t.Assembly == typeof(object).Assembly)
			{
				return false;
			}
			return t.Namespace == null || !t.Namespace.StartsWith("System", StringComparison.Ordinal);
		}
	}
}
