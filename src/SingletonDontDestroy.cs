/*
 * Same first-one-wins rule as Singleton, but the kept object is marked to survive scene loads, so
 * copies placed in later scenes destroy themselves in Awake.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class SingletonDontDestroy<T> : BaseBehaviour
        where T : SingletonDontDestroy<T>
{
    protected static T instance;

    public static T Instance
    {
        get { return instance; }
    }

    public static bool HasInstance
    {
        get { return instance != null; }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this as T;

            DontDestroyOnLoad(gameObject);

            AwakeEx();
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    protected virtual void AwakeEx()
    {
    }

    
}
