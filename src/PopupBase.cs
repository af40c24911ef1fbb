using System;
using UnityEngine;

/// <summary>
/// Base of every popup: it shows and hides itself with the manager's animation for its
/// AnimationType, and a hide callback runs once the popup has gone.
/// </summary>
public class PopupBase : MonoBehaviour
{
    public AnimationType AnimationType = AnimationType.SCALE;
    protected GameObject cachedGO;

    protected virtual void Awake()
    {
        cachedGO = gameObject;
    }

    public virtual void Show(Action didShowCallback = null)
    {
        if (cachedGO == null) return;
        Debug.Log("Show [" + cachedGO.name + "]PopupMgr");
        DoShow(didShowCallback, SingletonDontDestroy<PopupManager>.Instance.GetAnimationsByType(AnimationType));
    }

    public void Hide(Action callback = null)
    {
        if (cachedGO == null) return;
        Debug.Log("Hide [" + cachedGO.name + "]PopupMgr");
        DoHide(callback, SingletonDontDestroy<PopupManager>.Instance.GetAnimationsByType(AnimationType));
    }

    protected virtual void DoShow(Action callback, PopupManager.animationDelegate customAnimations = null)
    {
        cachedGO.SetActive(true);
        if (customAnimations != null)
        {
            customAnimations(cachedGO, true, callback);
        }
        else if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// The popup goes back to the manager before the callback runs; one already hidden goes back at
    /// once.
    /// </summary>
    protected virtual void DoHide(Action callback, PopupManager.animationDelegate customAnimations = null)
    {
        Action done = () =>
        {
            SingletonDontDestroy<PopupManager>.Instance.Hide(cachedGO);
            if (callback != null)
            {
                callback();
            }
        };

        if (customAnimations != null && cachedGO.activeSelf)
        {
            customAnimations(cachedGO, false, done);
        }
        else
        {
            done();
        }
    }
}
