/*
 * Fills the two text fields of one leaderboard row used by MenuLeaderBoard_SP: rank and time, and
 * name, or dashed placeholders.
 */
using System;
using TMPro;
using UnityEngine;

public class MenuLeaderBoard_SP_Item : MonoBehaviour
{
    public TextMeshProUGUI TMP1;
    public TextMeshProUGUI TMP2;
    public void SetText1(int rank, int frameNums)
    {
        string rankStr = rank.ToString().PadRight(4, ' ');
        string space = "                          ";
        // Frames become ticks at 60 per second, since 1,000,000/6 ticks is 1/60 s: 3600 frames
        // print 01:00:00. The long literal keeps the product in 64 bits.
        long ticks = frameNums * 1000000L /6;
        DateTime gameTime = new DateTime(ticks);
        string timeStr = gameTime.ToString("mm:ss:ff");
        TMP1.text = rankStr + space  + timeStr;
    }
    public void SetText2(string name)
    {
        TMP2.text = name;
    }
    public void SetDefaultText()
    {
        TMP1.text = "----                          --:--:--";
        TMP2.text = "---------------------";
    }
}
