/// <summary>
/// Base message: a type that listeners register under, plus an optional untyped userInfo payload.
/// </summary>
public class Notification
{
    public NotificationType type;
    public object userInfo;

    public Notification(NotificationType type)
    {
        this.type = type;
    }

    public Notification(NotificationType type, object userInfo)
    {
        this.type = type;
        this.userInfo = userInfo;
    }
}
