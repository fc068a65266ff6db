// Stand-in for GoKit's tween properties (GoKit tween library): AbstractTweenProperty, PositionTweenProperty and
// the properties GoTweenConfig builds (scale, euler angles, shake, path, color by name).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public abstract class AbstractTweenProperty
{
	internal virtual bool IsValidTarget(object target)
	{
		return target is Transform;
	}

	// Reads the start values; called when the tween starts running (after its delay).
	internal abstract void Prepare(object target);

	// Sets the value for the eased progress t (0 = start, 1 = end).
	internal abstract void Apply(float t);
}

internal enum TransformChannel
{
	Position,
	LocalPosition,
	LocalScale,
	Euler,
	LocalEuler
}

// A Vector3 of a Transform going from its start to an end (absolute, or start + value when relative).
public class TransformVectorProperty : AbstractTweenProperty
{
	private readonly TransformChannel channel;
	private readonly Vector3 value;
	private readonly bool relative;
	private Transform transform;
	private Vector3 start;
	private Vector3 end;

	internal TransformVectorProperty(TransformChannel channel, Vector3 value, bool isRelative)
	{
		this.channel = channel;
		this.value = value;
		relative = isRelative;
	}

	internal override void Prepare(object target)
	{
		transform = (Transform)target;
		start = Get(transform, channel);
		end = relative ? start + value : value;
	}

	internal override void Apply(float t)
	{
		Set(transform, channel, start + (end - start) * t);
	}

	internal static Vector3 Get(Transform tr, TransformChannel channel)
	{
		switch (channel)
		{
			case TransformChannel.Position: return tr.position;
			case TransformChannel.LocalPosition: return tr.localPosition;
			case TransformChannel.LocalScale: return tr.localScale;
			case TransformChannel.Euler: return tr.eulerAngles;
			default: return tr.localEulerAngles;
		}
	}

	internal static void Set(Transform tr, TransformChannel channel, Vector3 v)
	{
		switch (channel)
		{
			case TransformChannel.Position: tr.position = v; break;
			case TransformChannel.LocalPosition: tr.localPosition = v; break;
			case TransformChannel.LocalScale: tr.localScale = v; break;
			case TransformChannel.Euler: tr.eulerAngles = v; break;
			default: tr.localEulerAngles = v; break;
		}
	}
}

public class PositionTweenProperty : TransformVectorProperty
{
	public PositionTweenProperty(Vector3 endValue, bool isRelative = false, bool useLocalPosition = false)
		: base(useLocalPosition ? TransformChannel.LocalPosition : TransformChannel.Position, endValue, isRelative)
	{
	}
}

// Every frameMod-th update moves the position to start + a random offset within +-magnitude, shrinking as the
// tween runs out; at the end it is back at the start.
internal class ShakeTweenProperty : AbstractTweenProperty
{
	private readonly Vector3 magnitude;
	/// <summary>
	/// Only the position or local position is shaken in this stub; GoKit's shake property can also
	/// shake scale and euler angles.
	/// </summary>
	private readonly TransformChannel channel;
	private readonly int frameMod;
	private Transform transform;
	private Vector3 start;
	private int frame;

	internal ShakeTweenProperty(Vector3 magnitude, int frameMod, bool useLocal)
	{
		this.magnitude = magnitude;
		this.frameMod = Math.Max(1, frameMod);
		channel = useLocal ? TransformChannel.LocalPosition : TransformChannel.Position;
	}

	internal override void Prepare(object target)
	{
		transform = (Transform)target;
		start = TransformVectorProperty.Get(transform, channel);
		frame = 0;
	}

	internal override void Apply(float t)
	{
		if (t >= 1f)
		{
			TransformVectorProperty.Set(transform, channel, start);
			return;
		}
		frame++;
		if (frame % frameMod != 0)
		{
			return;
		}
		float left = 1f - t;
		Vector3 offset = new Vector3(
			UnityEngine.Random.Range(-magnitude.x, magnitude.x) * left,
			UnityEngine.Random.Range(-magnitude.y, magnitude.y) * left,
			UnityEngine.Random.Range(-magnitude.z, magnitude.z) * left);
		TransformVectorProperty.Set(transform, channel, start + offset);
	}
}

// World position along a spline; relative adds the position the tween starts from to every node.
internal class PositionPathTweenProperty : AbstractTweenProperty
{
	private readonly GoSpline path;
	private readonly bool relative;
	private Transform transform;
	private Vector3 offset;

	internal PositionPathTweenProperty(GoSpline path, bool isRelative)
	{
		this.path = path;
		relative = isRelative;
	}

	internal override bool IsValidTarget(object target)
	{
		return target is Transform && path != null;
	}

	internal override void Prepare(object target)
	{
		transform = (Transform)target;
		offset = relative ? transform.position : Vector3.zero;
	}

	internal override void Apply(float t)
	{
		transform.position = offset + path.getPointOnPath(t);
	}
}

// A Color property or field, found by name on any object (looked up by reflection, cached per type).
internal class ColorTweenProperty : AbstractTweenProperty
{
	private static readonly Dictionary<(Type, string), MemberInfo> members = new Dictionary<(Type, string), MemberInfo>();
	private readonly string propertyName;
	private readonly Color value;
	private readonly bool relative;
	private object target;
	private MemberInfo member;
	private Color start;
	private Color end;

	internal ColorTweenProperty(string propertyName, Color value, bool isRelative)
	{
		this.propertyName = propertyName;
		this.value = value;
		relative = isRelative;
	}

	internal override bool IsValidTarget(object target)
	{
		return target != null && Find(target.GetType(), propertyName) != null;
	}

	internal override void Prepare(object target)
	{
		this.target = target;
		member = Find(target.GetType(), propertyName);
		start = Read();
		end = relative ? new Color(start.r + value.r, start.g + value.g, start.b + value.b, start.a + value.a) : value;
	}

	internal override void Apply(float t)
	{
		Color c = new Color(start.r + (end.r - start.r) * t, start.g + (end.g - start.g) * t,
			start.b + (end.b - start.b) * t, start.a + (end.a - start.a) * t);
		if (member is PropertyInfo p)
		{
			p.SetValue(target, c);
		}
		else
		{
			((FieldInfo)member).SetValue(target, c);
		}
	}

	private Color Read()
	{
		if (member is PropertyInfo p)
		{
			return (Color)p.GetValue(target);
		}
		return (Color)((FieldInfo)member).GetValue(target);
	}

	private static MemberInfo Find(Type type, string name)
	{
		if (name == null)
		{
			return null;
		}
		lock (members)
		{
			MemberInfo found;
			if (members.TryGetValue((type, name), out found))
			{
				return found;
			}
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(name, flags);
				if (p != null && p.PropertyType == typeof(Color) && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
				{
					found = p;
				}
				else
				{
					FieldInfo f = t.GetField(name, flags);
					if (f != null && f.FieldType == typeof(Color) && !f.IsInitOnly)
					{
						found = f;
					}
				}
			}
			members[(type, name)] = found;
			return found;
		}
	}
}
