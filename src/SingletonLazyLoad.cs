/*
 * Gives each type T one instance, made on first access when none exists: Instance creates a bare
 * GameObject and adds T, and Awake records it, moves it to the scene root, names it after the type
 * and runs AwakeEx. A copy placed in a scene that wakes first becomes the instance instead; later
 * copies destroy themselves.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class SingletonLazyLoad<T> : BaseBehaviour
    where T : SingletonLazyLoad<T>
{
	protected static T instance;

	private static object _lock = new object();
	private static bool applicationIsQuitting = false;

	public static T Instance {
		get {
			// Set only when the application quits; a scene unload destroys the object, and the
			// next call creates a new one.
			if (applicationIsQuitting) {
				Debug.LogWarning ("[Singleton] Instance '" + typeof(T) +
				"' already destroyed on application quit." +
				" Won't create again - returning null.");
				return null;
			}

			lock (_lock) {
					if (instance == null) {
						GameObject singleton = new GameObject ();
						// AddComponent runs Awake before returning, so the instance is already
						// registered and named when this assignment repeats it.
						instance = singleton.AddComponent<T> ();
					}
				return instance;
			}
		}
	}

	public static bool HasInstance {
		get { 
            return !applicationIsQuitting && instance != null; 
            
        }
	}
	
	void Awake () {
		if (instance == null || instance == this)
        {
            instance = this as T;
            this.gameObject.transform.SetParent(null);
            this.gameObject.name = typeof(T).ToString() + "_Singleton";
            AwakeEx();
        } else {
			DestroyImmediate (gameObject);
		}
	}

    protected virtual void AwakeEx()
    {
        Debug.LogFormat("<color=#028F95>[{0}] AwakeEx</color>", GetType().ToString());
    }
    public void OnApplicationQuit()
	{
		// Unity calls this on quit; the flag is static per T, so from then on Instance returns
		// null and HasInstance is false.
		applicationIsQuitting = true;
	}
}
