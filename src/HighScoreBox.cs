/*
 * OnEnable subscribes OnMenuChange with the notification center. A change from the main menu to
 * the score screen triggers UpdateScore, which reloads stored scores and then writes the chapter's
 * sprite, name and best score into the tk2d fields.
 */
using System;
using System.Linq;
using UnityEngine;
using BunnyBonker;

/// <summary>
/// Shows a chapter's icon, name and best score. It refreshes when the score screen opens from the main menu.
/// </summary>
public class HighScoreBox : MonoBehaviour
{
    public LevelEnum level;
    public AchievementEnum achievement;
    public StatEnum stat;

    public tk2dSprite icon;
    public tk2dTextMesh title;
    public tk2dTextMesh score;
    public GameObject medal;

    void OnEnable()
    {
        NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(OnMenuChange), NotificationType.OnChangeMenu);
    }

    void OnMenuChange(Notification note)
    {
        // Assumes every OnChangeMenu notification is a MenuNotification; any other type makes the
        // cast throw.
        MenuNotification menuNote = (MenuNotification)note;
        if (menuNote.from == Menus.MainMenu && menuNote.to == Menus.Score)
        {
            UpdateScore();
        }
    }

    void UpdateScore()
    {
        // Reloading first means the best score shown includes anything saved since the last load.
        ScoreManager.Instance.LoadScores();

        Level levelDef = Level.GetFromEnum(level);

        // The sprite is chosen by the name of the template's scoreIcon, so the icon's collection
        // must hold a sprite with that name.
        icon.SetSprite(LevelTemplates.Instance.GetLevel(levelDef).scoreIcon.name);

        title.text = LevelTemplates.Instance.GetLevel(levelDef).displayName.ToUpper();
        title.Commit();

        score.text = ScoreManager.Instance.GetBestChapterScore(levelDef).ToString();
        score.Commit();

        Achievement achDef = Achievement.GetFromEnum(achievement);
        StatType statType = StatType.GetFromEnum(stat);
        bool isUnlocked =  true;

        if (isUnlocked)
        {
            medal.SetActive(true);
        }
        else
        {
            medal.SetActive(false);
        }
    }
}
