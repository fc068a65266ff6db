namespace BunnyBonker
{
    /// <summary>
    /// Members without a value count up from ScaleIn at zero.
    /// </summary>
    enum TransitionType : int
    {
        /// <summary>
        /// Scaling a UILocalizer from 0.0 to 1.0
        /// </summary>
        ScaleIn = 0,

        /// <summary>
        /// Scaling a UILocalizer from 1.0 to 0.0
        /// </summary>
        ScaleOut,

        /// <summary>
        /// Moving a frame onto the screen
        /// </summary>
        MoveIn,

        /// <summary>
        /// Moving a frame off the screen
        /// </summary>
        MoveOut,

        /// <summary>
        /// First a move in, then a bounce
        /// </summary>
        DropDown,

        /// <summary>
        /// Appended after DropDown, so the earlier values keep their ints.
        /// </summary>
        MoveUp
    }
}
