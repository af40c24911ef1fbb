using UnityEngine;
using Vexe.Runtime.Types;

public class SingletonLazyLoadDontDestroy<T> : BaseBehaviour
    where T : SingletonLazyLoadDontDestroy<T>
{
	/// <summary>
	/// Instance creates a bare GameObject on demand when none exists, except after the flag below
	/// has been set.
	/// </summary>
	protected static T instance;
	private static object _lock = new object();
	private static bool applicationIsQuitting = false;

	public static T Instance {
		get {
			// Once the application quits, Instance returns null for good.
			if (applicationIsQuitting) {
				Debug.LogWarning ("[Singleton] Instance '" + typeof(T) +
				"' already destroyed on application quit." +
				" Won't create again - returning null.");
				return null;
			}

			// Creating the object through AddComponent runs Awake right away, and Awake then sets
			// instance to that same object.
			lock (_lock) {
					if (instance == null) {
						GameObject singleton = new GameObject ();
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
		// The check against this lets the instance that Instance just created pass through Awake.
		if (instance == null || instance == this)
        {
            instance = this as T;
            // Unparented first, because DontDestroyOnLoad works only on root objects.
            this.gameObject.transform.SetParent(null);
            DontDestroyOnLoad (gameObject);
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
		// Set when the application quits, not when a duplicate is removed in Awake, and it shuts
		// off Instance from then on.
		applicationIsQuitting = true;
	}
}
