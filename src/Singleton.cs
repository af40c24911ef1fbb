/*
 * Keeps the first awakened component of each type T as Instance and destroys the GameObject of any
 * later duplicate; AwakeEx runs only for the kept one. Nothing is created on demand.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class Singleton<T> : BaseBehaviour
        where T : Singleton<T>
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
