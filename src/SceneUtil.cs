/*
 * Converts screen edges, corners and centres into world points through Camera.main, and loads
 * scenes while resetting the banner ad. The screen points have z 0, so each result lies at the
 * camera's own depth; with an orthographic camera, x and y still mark the screen edges.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneUtil
{
    public static Vector3 LeftWorldPoint()
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height / 2f));
    }

    public static Vector3 RightWorldPoint()
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height / 2f));
    }

    public static Vector3 LeftTopWorldPoint()
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height));
    }
    public static Vector3 LeftBottomWorldPoint()
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(0, 0));
    }
    public static Vector3 RightTopWorldPoint()
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
    }
    public static Vector3 RightBottomWorldPoint()
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0));
    }

    public static Vector3 TopWorldPoint()
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height));
    }
    public static Vector3 BottomWorldPoint()
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f, 0));
    }

    public static void LoadScene(string sceneName)
    {
        // LoadScene finishes on the next frame, so the ad calls below run while the old scene is
        // still active; only a load of MainMenuScene re-allows the stage ad, and every load hides
        // and then reshows the banner.
        SceneManager.LoadScene(sceneName);
        if (SingletonDontDestroy<AdManager>.Instance != null)
        {
            if (sceneName.Equals("MainMenuScene"))
            {
                SingletonDontDestroy<AdManager>.Instance.isAbleToShowStageAd = true;
            }
            SingletonDontDestroy<AdManager>.Instance.HideBanner();
            SingletonDontDestroy<AdManager>.Instance.ShowBanner();
        }
    }
    
}
