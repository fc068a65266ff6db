// Stand-in for UnityEngine's script attributes ExecuteInEditMode and Tooltip (Unity engine).
using System;

namespace UnityEngine
{
	// Marks a behaviour that Unity also runs in the editor; no effect here.
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	// Inspector hint for a field; no effect here.
	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}
}
