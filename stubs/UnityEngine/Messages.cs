// Part of the UnityEngine stand-in: finds and calls the script messages (Awake, Update, ...) by name, like Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// The message methods of one behaviour class: for each name, the declaration nearest the runtime type
	// (any access) with the right parameters. A base's method of that name is hidden by a derived one.
	internal sealed class MessageTable
	{
		private static readonly Dictionary<Type, MessageTable> cache = new Dictionary<Type, MessageTable>();
		private static readonly Type[] NoArgs = Type.EmptyTypes;
		private static readonly Type[] ColliderArg = new Type[] { typeof(Collider) };

		internal readonly MethodInfo Awake, OnEnable, OnDisable, Start, Update, LateUpdate, FixedUpdate;
		internal readonly MethodInfo OnDestroy, OnTriggerEnter, OnGUI, OnDrawGizmos, OnDrawGizmosSelected;

		private MessageTable(Type type)
		{
			Awake = Find(type, "Awake", NoArgs);
			OnEnable = Find(type, "OnEnable", NoArgs);
			OnDisable = Find(type, "OnDisable", NoArgs);
			Start = Find(type, "Start", NoArgs);
			Update = Find(type, "Update", NoArgs);
			LateUpdate = Find(type, "LateUpdate", NoArgs);
			FixedUpdate = Find(type, "FixedUpdate", NoArgs);
			OnDestroy = Find(type, "OnDestroy", NoArgs);
			OnTriggerEnter = Find(type, "OnTriggerEnter", ColliderArg);
			OnGUI = Find(type, "OnGUI", NoArgs);
			OnDrawGizmos = Find(type, "OnDrawGizmos", NoArgs);
			OnDrawGizmosSelected = Find(type, "OnDrawGizmosSelected", NoArgs);
		}

		internal static MessageTable For(Type type)
		{
			MessageTable table;
			if (!cache.TryGetValue(type, out table))
			{
				table = new MessageTable(type);
				cache[type] = table;
			}
			return table;
		}

		private static MethodInfo Find(Type type, string name, Type[] args)
		{
			const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, flags, null, args, null);
				if (m != null && !m.IsGenericMethodDefinition)
				{
					return m;
				}
			}
			return null;
		}
	}

	internal static class Messages
	{
		internal static MessageTable TableOf(MonoBehaviour b)
		{
			if (b.messages == null)
			{
				b.messages = MessageTable.For(b.GetType());
			}
			return b.messages;
		}

		// Per-instance delegates for the per-frame messages (made once, when first enabled).
		internal static void Bind(MonoBehaviour b)
		{
			MessageTable t = TableOf(b);
			if (b.updateCall == null && t.Update != null)
			{
				b.updateCall = MakeCall(b, t.Update);
			}
			if (b.lateUpdateCall == null && t.LateUpdate != null)
			{
				b.lateUpdateCall = MakeCall(b, t.LateUpdate);
			}
			if (b.fixedUpdateCall == null && t.FixedUpdate != null)
			{
				b.fixedUpdateCall = MakeCall(b, t.FixedUpdate);
			}
			if (b.guiCall == null && t.OnGUI != null)
			{
				b.guiCall = MakeCall(b, t.OnGUI);
			}
		}

		private static Action MakeCall(MonoBehaviour b, MethodInfo m)
		{
			if (m.ReturnType == typeof(void))
			{
				return (Action)m.CreateDelegate(typeof(Action), b);
			}
			return () => m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		// Calls a per-frame delegate; an exception is logged like Unity's console and the frame goes on.
		internal static void Run(Action call)
		{
			try
			{
				call();
			}
			catch (Exception e)
			{
				Engine.LogException(e);
			}
		}

		// Calls a message; an IEnumerator result (e.g. IEnumerator Start) runs as a coroutine.
		internal static void Call(MonoBehaviour b, MethodInfo m)
		{
			if (m == null)
			{
				return;
			}
			try
			{
				object result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
				IEnumerator routine = result as IEnumerator;
				if (routine != null)
				{
					b.StartCoroutine(routine);
				}
			}
			catch (Exception e)
			{
				Engine.LogException(e);
			}
		}

		internal static void Call(MonoBehaviour b, MethodInfo m, object arg)
		{
			if (m == null)
			{
				return;
			}
			object[] args = new object[] { arg };
			try
			{
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Engine.LogException(e);
			}
		}
	}
}
