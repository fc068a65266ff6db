/*
 * Shows a level or chapter score panel. UpdateScoreBox reparents the box under a hook and
 * positions it. It then picks the score to count up and the second text line, spaces the two score
 * texts by digit count and sizes the background per panel type. AnimateIn then slides Win panels
 * up and starts ScoreCounter, which counts txtLine1 up from 0 to that score. UpdateScoreBox must
 * run first, since it sets scoreToAnimate.
 */
using System.Collections.Generic;
using BunnyBonker;
using UnityEngine;

public class ScoreBox : MonoBehaviour
{
    public GameObject scoreBoxHook_win;
    public GameObject scoreBoxHook_fail;
    public GameObject scoreBoxHook_complete;
    public GameObject scoreBoxHook_pie;

    public GameObject newBestScore;
    public tk2dTextMesh txtScore;
    public tk2dTextMesh txtLine1;
    public tk2dTextMesh txtLine2;
    /// <summary>
    /// Win panels start this far below the hook.
    /// </summary>
    float animScoreBoxY = 120f;
    public tk2dSlicedSprite background;

    /// <summary>
    /// Set by UpdateScoreBox and read by ScoreCounter.
    /// </summary>
    int scoreToAnimate;
    
    public System.Collections.IEnumerator ScoreCounter()
    {
        if(scoreToAnimate == 0)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.2f);

        float animLength = 0.5f;
        float counterSpeed = 0.005f;
        float totalSteps = animLength/counterSpeed;
        // About 100 ticks of 0.005 seconds cover 0.5 seconds. A score of 2550 therefore counts in
        // steps of 25, while any score under 100 counts by 1.
        int steps = (int)(scoreToAnimate/totalSteps);
        if(steps < 1)
            steps = 1;

        for(int i = 1; i <= scoreToAnimate; i++)
        {
            bool doBreak = false;
            int scoreStep = i*steps;
            // Past the end, the value is clamped and the loop stops after showing it. For 2550 in
            // steps of 25, the text shows 2550 at i = 102 and again at i = 103.
            if(scoreStep > scoreToAnimate)
            {
                scoreStep = scoreToAnimate;
                doBreak = true;
            }

            txtLine1.text = (scoreStep).ToString();
            txtLine1.Commit();

            yield return new WaitForSeconds(counterSpeed);

            if(doBreak)
                break;
        }
    }

    internal void UpdateScoreBox(GameObject hook, ScoreTotalType scoreType, ScorePanel scorePanel)
    {
        // Setting the parent keeps the world position, which is why the local position is reset
        // right after.
        this.transform.parent = hook.transform;

        Vector3 pos = transform.localPosition;
        pos.x = 0;

        if(scorePanel.scorePanel == ScorePanelType.Win)
        {
            pos.y = -animScoreBoxY;
        }
        else
        {
            pos.y = 0;
        }

        pos.z = 0;

        transform.localPosition = pos;

        string textLine1;
        string textLine2;
        switch(scoreType)
        {
            case ScoreTotalType.LevelTotal:
                scoreToAnimate = scorePanel.levelScore;
                textLine1 = "0";
                textLine2 = "OBJECTIVE " + scorePanel.levelObjective;
                newBestScore.SetActive(false);
                break;
            case ScoreTotalType.ChapterTotal:
                scoreToAnimate = scorePanel.chapterScore;
                textLine1 = "0";
                textLine2 = "BEST SCORE " + scorePanel.chapterBest;

                if (scorePanel.chapterScore > scorePanel.chapterBest)
                {
                    newBestScore.SetActive(true);
                }
                else
                {
                    newBestScore.SetActive(false);
                }
                break;
            default:
                // Any other total type shows blank text and leaves newBestScore as it was.
                scoreToAnimate = 0;
                textLine1 = "";
                textLine2 = "";
                break;
        }

        txtLine1.text = textLine1;
        txtLine1.Commit();

        txtLine2.text = textLine2;
        txtLine2.Commit();

        float scoreX;
        // Wider scores push both texts outward: a score of 1500 puts txtScore at x -100 and
        // txtLine1 at x 100.
        if (scoreToAnimate > 9999)
        {
             scoreX = 108;
        }
        else if (scoreToAnimate > 999)
        {
          scoreX = 100;
        }
        else
        {
            scoreX = 90;
        }

        pos = this.txtScore.gameObject.transform.localPosition;
        pos.x = -scoreX;
        this.txtScore.gameObject.transform.localPosition = pos;

        pos = this.txtLine1.gameObject.transform.localPosition;
        pos.x = scoreX;
        this.txtLine1.gameObject.transform.localPosition = pos;

        // Panel types other than these four keep the background's current size.
        if (scorePanel.scorePanel == ScorePanelType.Win)
        {
            background.dimensions = new Vector2(267, 144);
        }
        else if (scorePanel.scorePanel == ScorePanelType.Fail)
        {
            background.dimensions = new Vector2(267, 165);
        }
        else if (scorePanel.scorePanel == ScorePanelType.Complete)
        {
            background.dimensions = new Vector2(267, 130);
        }
        else if (scorePanel.scorePanel == ScorePanelType.Pie)
        {
            background.dimensions = new Vector2(267, 160);
        }
    }

    internal void AnimateIn(ScorePanel scorePanel)
    {
        if (scorePanel.scorePanel == ScorePanelType.Win)
        {
            HelperAnimate.Instance.MoveUp(gameObject, 0, 0.3f, false);
        }

        StartCoroutine(ScoreCounter());
    }
}
