/*
 * Keeps the player's settings and progress in PlayerPrefs, one key per value: the whole UserInfo
 * goes in as a single JSON string, while the switches and counters are plain ints. Every getter
 * supplies a default for a key never written, so a fresh install reads music and vibration as on,
 * counters as 0 and a starter UserInfo. Setters overwrite the stored value outright, so keeping a
 * maximum is up to the caller.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DataUtil
{

    /// <summary>
    /// The key strings are what ties stored data to each value; renaming one leaves the earlier
    /// saved value unreachable, and the getter falls back to its default.
    /// </summary>
    private const string USER_SAVE_KEY = "user_save_key";
    private const string VIBRATE_SAVE_KEY = "vibrate_save_key";
    private const string MUSIC_SAVE_KEY = "music_save_key";
    private const string NUMBER_OF_PLAYED_GAME_KEY = "number_of_played_game_key";
    private const string MAX_PERFECT_STREAK_KEY = "max_perfect_streak_key";
    private const string MAX_SCORE_WITHOUT_TOUCH_BORDER_KEY = "max_score_without_touch_the_border";
    private const string BASKET_SCORED_KEY = "basket_scored_key";
    private const string NUMBER_OF_PERFECTS_KEY = "number_of_perfect_key";
    private const string BEST_SCORE_KEY = "best_score_key";

    public static UserInfo LoadUserInfo()
    {
        string data = PlayerPrefs.GetString(USER_SAVE_KEY, string.Empty);
        // Nothing is stored yet, so this returns a starter profile that owns only Ball_Default and
        // Hoop_Blue, has those two selected, and sits at stage 1 with no stars; it is not written
        // to PlayerPrefs until SaveUserInfo is called.
        if (string.IsNullOrEmpty(data))
        {
            
            return new UserInfo()
            {
                currentBallItemName = "Ball_Default",
                currentHoopItemName = "Hoop_Blue",
                stars = 0,
                unlockedBalls = new List<string>(){"Ball_Default"},
                unlockedHoops = new List<string>(){"Hoop_Blue"},
                highestStage = 1
            };
        }

        UserInfo userInfo = JsonUtility.FromJson<UserInfo>(data);
        return userInfo;
    }

    public static void SaveUserInfo(UserInfo info)
    {
        string infoData = JsonUtility.ToJson(info);
        Debug.Log($"DataUtil: SaveUserInfo [{infoData}]");
        PlayerPrefs.SetString(USER_SAVE_KEY,infoData);
    }

    public static void SetVibrate(bool isVibrate)
    {
        // Stored as 1 or 0; GetVibrate treats only 1 as on, and a missing key reads as 1, so
        // vibration starts enabled.
        PlayerPrefs.SetInt(VIBRATE_SAVE_KEY, isVibrate == true? 1 : 0);
    }
    public static bool GetVibrate()
    {
        return PlayerPrefs.GetInt(VIBRATE_SAVE_KEY, 1) == 1;
    }

    public static void SetMusic(bool isOn)
    {
        PlayerPrefs.SetInt(MUSIC_SAVE_KEY, isOn == true? 1 : 0);
    }
    public static bool GetMusic()
    {
        // Same rule as vibration: music counts as on until a 0 has been stored.
        return PlayerPrefs.GetInt(MUSIC_SAVE_KEY, 1) == 1;
    }

    public static void SetBestScore(int bestSocre)
    {
        PlayerPrefs.SetInt(BEST_SCORE_KEY, bestSocre);
    }

    public static int GetBestScore()
    {
        return PlayerPrefs.GetInt(BEST_SCORE_KEY, 0);
    }


    public static int GetNumberOfPlayedGame()
    {
        return PlayerPrefs.GetInt(NUMBER_OF_PLAYED_GAME_KEY, 0);
    }

    public static void SetNumberOfPlayedGame(int number)
    {
        PlayerPrefs.SetInt(NUMBER_OF_PLAYED_GAME_KEY, number);
    }


    public static int GetMaxPerfectStreak()
    {
        return PlayerPrefs.GetInt(MAX_PERFECT_STREAK_KEY, 0);
    }

    public static void SetMaxPerfectStreak(int number)
    {
        PlayerPrefs.SetInt(MAX_PERFECT_STREAK_KEY, number);
    }

    public static int GetNumberOfPerfects()
    {
        return PlayerPrefs.GetInt(NUMBER_OF_PERFECTS_KEY, 0);
    }

    public static void SetNumberOfPerfects(int number)
    {
        PlayerPrefs.SetInt(NUMBER_OF_PERFECTS_KEY, number);
    }


    
    public static int GetMaxScoreWithoutTouchBorder()
    {
        return PlayerPrefs.GetInt(MAX_SCORE_WITHOUT_TOUCH_BORDER_KEY, 0);
    }

    public static void SetMaxScoreWithoutTouchBorder(int number)
    {
        PlayerPrefs.SetInt(MAX_SCORE_WITHOUT_TOUCH_BORDER_KEY, number);
    }

    public static int GetNumberOfScoredBasket()
    {
        return PlayerPrefs.GetInt(BASKET_SCORED_KEY, 0);
    }

    public static void SetNumberOfScoredBasket(int number)
    {
        PlayerPrefs.SetInt(BASKET_SCORED_KEY, number);
    }
}
