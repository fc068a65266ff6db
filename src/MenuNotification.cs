/*
 * Notification for a menu change; the box classes compare from and to when deciding whether to
 * refresh.
 */
using System.Linq;
using BunnyBonker;

public class MenuNotification : Notification
{
    public Menus from;
    public Menus to;

    public MenuNotification(NotificationType type)
        : base(type)
    {
    }

    public MenuNotification(NotificationType type, Menus from, Menus to)
        : base(type)
    {
        this.from = from;
        this.to = to;
    }
}
