/*
 * Transition ids, where only NullTransition, value 0, is defined.
 */
namespace GarsaLio
{
	public enum Transition
	{
		NullTransition,
	}
}
