using System;

/// <summary>
/// The current time in milliseconds, for measuring how long a call takes.
/// </summary>
public class SystemTime
{
    public static double time
    {
        get { return DateTime.Now.Ticks / (double)TimeSpan.TicksPerMillisecond; }
    }
}
