// Stand-in for UnityEngine's script attributes ExecuteInEditMode and Tooltip (Unity engine).
using System;

namespace UnityEngine
{
	// Marks a behaviour that Unity also runs in the editor; no effect here.
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	// Inspector hint for a field; keeps its text.
	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public readonly string tooltip;

		public TooltipAttribute(string tooltip)
		{
			this.tooltip = tooltip;
		}
	}
}
