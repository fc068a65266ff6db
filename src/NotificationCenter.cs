using System.Collections.Generic;

public delegate void OnNotificationDelegate(Notification note);

/// <summary>
/// Keeps listeners per notification type and calls each of them, in the order they were added, for
/// every note of that type.
/// </summary>
public class NotificationCenter
{
    private static NotificationCenter instance;

    private Dictionary<NotificationType, List<OnNotificationDelegate>> listeners = new Dictionary<NotificationType, List<OnNotificationDelegate>>();

    public static NotificationCenter defaultCenter
    {
        get
        {
            if (instance == null)
            {
                instance = new NotificationCenter();
            }
            return instance;
        }
    }

    public void addListener(OnNotificationDelegate newListener, NotificationType type)
    {
        if (!listeners.ContainsKey(type))
        {
            listeners.Add(type, new List<OnNotificationDelegate>());
        }
        listeners[type].Add(newListener);
    }

    /// <summary>
    /// A listener added while a note is delivered gets the next note, not this one.
    /// </summary>
    public void postNotification(Notification note)
    {
        if (!listeners.ContainsKey(note.type))
        {
            return;
        }
        foreach (OnNotificationDelegate listener in listeners[note.type].ToArray())
        {
            listener(note);
        }
    }
}
