// Stand-in for UnityEngine.Coroutine, YieldInstruction, WaitForSeconds and AsyncOperation (Unity engine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	// A running coroutine; yielding it waits until it has finished.
	public sealed class Coroutine : YieldInstruction
	{
		internal const int WaitFrame = 0, WaitTime = 1, WaitRoutine = 2;

		internal readonly MonoBehaviour owner;
		internal readonly List<IEnumerator> stack = new List<IEnumerator>(2);
		internal readonly string methodName;
		internal bool done;
		internal int waitKind;
		internal double resumeAt;
		internal Coroutine waitFor;
		internal int lastFrame;
		internal List<Coroutine> waiters;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Add(routine);
			// Unity's StopCoroutine(string) stops only coroutines started with
			// StartCoroutine(string); this stub records the iterator method name for every
			// coroutine, so StopCoroutine(name) also stops ones started from an IEnumerator.
			methodName = IteratorMethodName(routine);
		}

		// The compiler names an iterator class "<MethodName>d__N".
		private static string IteratorMethodName(IEnumerator routine)
		{
			string typeName = routine.GetType().Name;
			int open = typeName.IndexOf('<');
			int close = typeName.IndexOf('>');
			if (open >= 0 && close > open && typeName.IndexOf("d__", close, StringComparison.Ordinal) == close + 1)
			{
				return typeName.Substring(open + 1, close - open - 1);
			}
			return typeName;
		}
	}

	// Resumes after that much scaled game time.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// Yielding one resumes the next frame.
	public class AsyncOperation : YieldInstruction
	{
	}

	// Runs every coroutine: resumed after Update each frame.
	internal static class Coroutines
	{
		private static readonly List<Coroutine> active = new List<Coroutine>();
		private static Coroutine[] snapshot = new Coroutine[16];
		private static readonly Predicate<Coroutine> isDone = c => c.done;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			active.Add(co);
			if (owner.coroutines == null)
			{
				owner.coroutines = new List<Coroutine>(2);
			}
			owner.coroutines.Add(co);
			Advance(co);
			return co;
		}

		// Runs until the next yield that waits (a nested IEnumerator runs at once as a sub-coroutine).
		private static void Advance(Coroutine co)
		{
			co.lastFrame = Engine.FrameCount;
			while (!co.done)
			{
				IEnumerator top = co.stack[co.stack.Count - 1];
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Engine.LogException(e);
					Finish(co);
					return;
				}
				if (co.done)
				{
					return;
				}
				if (!moved)
				{
					co.stack.RemoveAt(co.stack.Count - 1);
					if (co.stack.Count == 0)
					{
						Finish(co);
						return;
					}
					continue;
				}
				object yielded = top.Current;
				if (yielded == null)
				{
					co.waitKind = Coroutine.WaitFrame;
					return;
				}
				IEnumerator nested = yielded as IEnumerator;
				if (nested != null)
				{
					co.stack.Add(nested);
					continue;
				}
				WaitForSeconds wait = yielded as WaitForSeconds;
				if (wait != null)
				{
					co.waitKind = Coroutine.WaitTime;
					co.resumeAt = Time.timeExact + wait.seconds;
					return;
				}
				Coroutine other = yielded as Coroutine;
				if (other != null && !other.done)
				{
					co.waitKind = Coroutine.WaitRoutine;
					co.waitFor = other;
					if (other.waiters == null)
					{
						other.waiters = new List<Coroutine>(1);
					}
					other.waiters.Add(co);
					return;
				}
				// An AsyncOperation lands here and resumes next frame; in Unity, yielding one
				// waits until the operation has finished.
				co.waitKind = Coroutine.WaitFrame;
				return;
			}
		}

		private static void Finish(Coroutine co)
		{
			Stop(co);
			List<Coroutine> waiters = co.waiters;
			co.waiters = null;
			if (waiters == null)
			{
				return;
			}
			for (int i = 0; i < waiters.Count; i++)
			{
				Coroutine w = waiters[i];
				if (!w.done && w.waitFor == co)
				{
					w.waitFor = null;
					Advance(w);
				}
			}
		}

		internal static void Stop(Coroutine co)
		{
			if (co.done)
			{
				return;
			}
			co.done = true;
			if (co.owner.coroutines != null)
			{
				co.owner.coroutines.Remove(co);
			}
			// Anything waiting on a stopped coroutine resumes next frame.
			if (co.waiters != null)
			{
				for (int i = 0; i < co.waiters.Count; i++)
				{
					if (co.waiters[i].waitFor == co)
					{
						co.waiters[i].waitFor = null;
						co.waiters[i].waitKind = Coroutine.WaitFrame;
					}
				}
			}
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			List<Coroutine> list = owner.coroutines;
			if (list == null || list.Count == 0)
			{
				return;
			}
			Coroutine[] copy = list.ToArray();
			for (int i = 0; i < copy.Length; i++)
			{
				Stop(copy[i]);
			}
		}

		internal static void ResumeAll()
		{
			int n = active.Count;
			if (n == 0)
			{
				return;
			}
			if (snapshot.Length < n)
			{
				snapshot = new Coroutine[Math.Max(n, snapshot.Length * 2)];
			}
			active.CopyTo(snapshot);
			int frame = Engine.FrameCount;
			for (int i = 0; i < n; i++)
			{
				Coroutine co = snapshot[i];
				snapshot[i] = null;
				if (co.done || co.lastFrame >= frame)
				{
					continue;
				}
				GameObject go = co.owner.m_GameObject;
				if (co.owner.destroyed || !go.inScene || !go.activeCached)
				{
					Stop(co);
					continue;
				}
				bool due;
				switch (co.waitKind)
				{
					case Coroutine.WaitTime:
						due = Time.timeExact >= co.resumeAt - 1e-6;
						break;
					case Coroutine.WaitRoutine:
						due = co.waitFor == null || co.waitFor.done;
						break;
					default:
						due = true;
						break;
				}
				if (due)
				{
					Advance(co);
				}
			}
			active.RemoveAll(isDone);
		}

		internal static void Clear()
		{
			for (int i = 0; i < active.Count; i++)
			{
				active[i].done = true;
				if (active[i].owner.coroutines != null)
				{
					active[i].owner.coroutines.Clear();
				}
			}
			active.Clear();
		}
	}
}
