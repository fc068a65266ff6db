/// <summary>
/// Notification carrying a time value; the one-argument constructor leaves time at 0.
/// </summary>
public class TimerUpdateNotification : Notification
{
    public int time;

    public TimerUpdateNotification(NotificationType type)
        : base(type)
    {
    }

    public TimerUpdateNotification(NotificationType type, int time)
        : base(type)
    {
        this.time = time;
    }
}
