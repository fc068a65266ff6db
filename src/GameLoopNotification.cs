/*
 * Notification carrying a from menu and a to menu; the one-argument constructor leaves both at
 * their defaults.
 */
using System.Linq;
using BunnyBonker;

public class GameLoopNotification : Notification
{
    public Menus from;
    public Menus to;

    public GameLoopNotification(NotificationType type)
        : base(type)
    {
    }

    public GameLoopNotification(NotificationType type, Menus from, Menus to)
        : base(type)
    {
        this.from = from;
        this.to = to;
    }
}
