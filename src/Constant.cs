/// <summary>
/// Holds shared tuning values: store page addresses, ad frequency, timings in seconds for hoop and
/// game-start animations, a 0.97 time ratio, and a notification wait of 3600 seconds, which is one
/// hour.
/// </summary>
public static class Constant {
    
    public static string RATING_URL = "https://play.google.com/store/apps/details?id=com.velrarix.dunkshot";
	public static string MOREGAME_URL = "https://play.google.com/store/apps/developer?id=Panda+Dream";

    public static float STAGE_GAME_END_SHOW_DURATION = 3;
    public static int SHOW_ADS_PER_NUMBER_OF_GAMES = 1;

    public static float HOOP_ACTION_DURATION = 0.75f;
    public static float HOOP_APPEAR_DURATION = 0.5f;

    public static float TIME_DECREASE_RATIO = 0.97f;
    public static float START_GAME_DURATION = 0.5f;
    public static float WATCH_VIDEO_DURATION = 5;

    public static long NOTIFICATION_WAIT_TIME = 3600; // second
}
