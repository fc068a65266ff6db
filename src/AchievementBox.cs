/*
 * Fills one achievement panel when the menu changes from the score screen to the achievement
 * screen. OnEnable subscribes OnMenuChange with the notification center. On that change,
 * UpdateScore looks up the achievement definition and asks ScoreManager whether it is unlocked. It
 * then writes the title, requirement and progress texts and toggles the lock icon.
 */
using System;
using System.Linq;
using UnityEngine;
using BunnyBonker;

public class AchievementBox : MonoBehaviour
{
    public AchievementEnum achievement;

    public GameObject lockedIcon;
    public tk2dTextMesh title;
    public tk2dTextMesh requirement;
    public tk2dTextMesh textObjective;

    void OnEnable()
    {
        NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(OnMenuChange), NotificationType.OnChangeMenu);
    }

    void OnMenuChange(Notification note)
    {
        // Every OnChangeMenu notification is expected to be a MenuNotification; any other
        // notification type makes this cast throw InvalidCastException.
        MenuNotification menuNote = (MenuNotification)note;
        if(menuNote.from == Menus.Score && menuNote.to == Menus.Achievement)
        {
            UpdateScore();
        }
    }

    void UpdateScore()
    {
        Achievement achDef = Achievement.GetFromEnum(achievement);
        bool isUnlocked = ScoreManager.Instance.IsAchievementUnlocked(achDef, achDef.GetStatType());

        title.text = achDef.GetName().ToUpper();
        title.Commit();

        if (isUnlocked)
        {
            requirement.text = achDef.GetTxtUnlocked().ToUpper();
        }
        else
        {
            requirement.text = achDef.GetTxtObjective().ToUpper();

            string txtAchievement = String.Empty;
            // The three best-level achievements show the best level reached; every other
            // achievement shows current stat over target, for example 12 / 50.
            if (achDef.GetEnum() == AchievementEnum.SafariHunter)
            {
                int bestLevelScore = ScoreManager.Instance.GetStatScore(StatType.SavannahBestLevel);
                txtAchievement = "BEST LEVEL: " + bestLevelScore;
            }
            else if (achDef.GetEnum() == AchievementEnum.PirateKing)
            {
                int bestLevelScore = ScoreManager.Instance.GetStatScore(StatType.AtSeaBestLevel);
                txtAchievement = "BEST LEVEL: " + bestLevelScore;
            }
            else if (achDef.GetEnum() == AchievementEnum.SpaceMan)
            {
                int bestLevelScore = ScoreManager.Instance.GetStatScore(StatType.InSpaceBestLevel);
                txtAchievement = "BEST LEVEL: " + bestLevelScore;
            }
            else
            {
                txtAchievement = ScoreManager.Instance.GetStatScore(achDef.GetStatType()) + " / " + achDef.GetScoreToUnlock(); 
            }
            
            // Progress text is only written while the achievement is locked; an unlocked panel
            // keeps whatever textObjective already held.
            textObjective.text = txtAchievement.ToUpper();
            textObjective.Commit();
        }

        requirement.Commit();

        if(isUnlocked)
        {
            lockedIcon.SetActive(false);
        }
        else
        {
            lockedIcon.SetActive(true);
        }
    }   
}
