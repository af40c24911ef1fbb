/*
 * Turns a score into rich-text sprite tags, one per digit; for example, 42 becomes a tag for
 * sprite "4" followed by one for sprite "2".
 */
using UnityEngine;

public static class BasketUtil {
    public static string GetScoreText(int score)
    {
        string text = string.Empty;
        foreach (char c in score.ToString())
        {
            text += "<sprite name=\"" + c + "\">";
        }
        return text;
    }
}
