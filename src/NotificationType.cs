/// <summary>
/// The kinds of note posted through NotificationCenter.
/// </summary>
public enum NotificationType
{
    OnPauseGame,
    OnResumeGame,
    OnChangeMenu,
    OnScoreUpdate
}
