/*
 * Nine anchor points in row-major order, 0 to 8, followed by None at 9.
 */
namespace GarsaLio
{
    public enum Anchor : int
    {
        /// <summary>
        /// For values 0 to 8, value / 3 gives the row and value % 3 gives the column.
        /// </summary>
        UpperLeft = 0,
        UpperCenter,
        UpperRight,

        MiddleLeft,
        MiddleCenter,
        MiddleRight,

        LowerLeft,
        LowerCenter,
        LowerRight,
        None
    }

    
}
