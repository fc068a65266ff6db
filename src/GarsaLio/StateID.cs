namespace GarsaLio
{
	/// <summary>
	/// Available state Ids of an enemy
	/// </summary>
	public enum StateID
	{
		/// <summary>
		/// Listed first, so it is zero and the default of an unset state.
		/// </summary>
		NullStateID,

		Deactivated,
		Jump,
		Peek,
		Look,
		Hide,
		Throw,
		Hit,
		Dying
	}
}
