/*
 * Player profile saved as JSON by DataUtil; the constructor starts with empty names, empty but
 * non-null lists, stage 1 and no stars, while maxScore keeps 0.
 */
using System.Collections.Generic;

public class UserInfo
{
    public string currentBallItemName;
    public string currentHoopItemName;
    public int maxScore;
    public int highestStage;
    public int stars;
    public List<string> unlockedBalls;
    public List<string> unlockedHoops;
    
    public UserInfo()
    {
        this.currentBallItemName = string.Empty;
        this.currentHoopItemName = string.Empty;
        this.stars = 0;
        this.highestStage = 1;
        this.unlockedBalls = new List<string>();
        this.unlockedHoops = new List<string>();
    }
}
