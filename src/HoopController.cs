/*
 * Drives one hoop on screen: it slides in from beyond a screen edge, then loops a movement chosen
 * by its LevelInfo hoop type inside a bounding box, and on Hide slides out and destroys itself.
 * Scores come from the HoopScoreChecker, which calls OnScore, and each is passed on, together with
 * this hoop, to the callback given in SetConfiguration. The skin is taken at Start from the user's
 * selected hoop item, and HoopView draws it and gives the score position. SetConfiguration and
 * SetBound must run before the slide-in ends, as the movement reads both.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Vexe.Runtime.Types;

public class HoopController : BaseBehaviour
{
    
    public SpriteRenderer perfectEffect;
    public LevelInfo _levelInfo;

    private Action<HoopController, bool, bool> _onScoreCallback;

    [Show]
    private void Spawn()
    {
        DoAnimate();
    }
    public Bounds _bound;
    public HoopScoreChecker scoreChecker;
    public HoopView hoopView;
    
    private bool _isMovingUp = false;

    private int _currentScoreGainFromThisHoop = 0;
    
    private void Start()
    {
        if (scoreChecker != null)
        {
            scoreChecker.SetTriggerCallback(OnScore);
        }
        SetSkin(SingletonDontDestroy<ItemHolder>.Instance.GetHoopItem(SingletonDontDestroy<GameManager>.Instance.userInfo.currentHoopItemName));
    }

    public void SetConfiguration(LevelInfo info, Action<HoopController,bool, bool> callBack = null)
    {
        this._levelInfo = info;
        this._onScoreCallback = callBack;
    }
    
    public void SetBallCollider(CapsuleCollider ballCol)
    {
       
    }

    public Vector3 GetScorePosition()
    {
        return hoopView.GetScorePosition();
    }

    private void SetSkin(HoopItem item)
    {
        hoopView.SetSkin(item);
    }

    public void SetBound(Bounds bound)
    {
        this._bound = bound;
    }

    public bool isDrawBound;
    
    public void SetHinge(bool isLeftSide)
    {
        hoopView.SetHinge(isLeftSide);
    }
    
    private void OnDrawGizmos()
    {
        if (!isDrawBound)
        {
            return;
        }
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(_bound.center, _bound.size);
    }

    /// <summary>
    /// Picks a random point inside _bound for the crazy movement; z stays 0.
    /// </summary>
    private Vector3 GetValidPosition()
    {
        return new Vector3()
        {
            x = UnityEngine.Random.Range(_bound.min.x, _bound.max.x),
            y = UnityEngine.Random.Range(_bound.min.y, _bound.max.y),
        };
    }

    public void ShowPerfectEffect()
    {
        perfectEffect.gameObject.SetActive(true);
        perfectEffect.transform.localScale = Vector3.one;
        // Fade and growth run together; the effect object is hidden once the longer 0.75 s scale
        // tween ends.
        perfectEffect.DOFade(0, .5f).SetEase(Ease.OutCubic);
        perfectEffect.transform.DOScale(new Vector3(10, 5, 1), .75f).SetEase(Ease.OutCubic).OnComplete(delegate
        {
            perfectEffect.gameObject.SetActive(false);
        });
    }

    private void DoAnimate()
    {
        switch (_levelInfo.hoopType)
        {
            case HoopType.NORMAL:
                break;
            case HoopType.CRAZY:
                DoCrazyHoop();
                break;
            case HoopType.HANGING_MODE:
                DoHangingHoop();
                break;
            case HoopType.MOVING:
                DoMovingHoop();
                break;
            default: break;
        }
        
    }

    private void DoCrazyHoop()
    {
        // Each move restarts itself on completion, so the hoop keeps jumping to new random points
        // until a DOKill stops it.
        gameObject.transform.DOMove(GetValidPosition(), Constant.HOOP_ACTION_DURATION).OnComplete(delegate
        {
            DoCrazyHoop();
        });
    }
    
    private void DoMovingHoop()
    {
        // Ping-pongs between the box corners, starting toward _bound.min because _isMovingUp
        // begins false; each completed leg flips the direction.
        gameObject.transform.DOMove(_isMovingUp ? _bound.max : _bound.min, Constant.HOOP_ACTION_DURATION).OnComplete(
            delegate
            {
                _isMovingUp = !_isMovingUp;
                DoMovingHoop();
            });
    }

    private void DoHangingHoop()
    {
       
    }

    void OnScore(bool isBallGoDown, bool isPerfect)
    {
        // Counts scores on this hoop; the callback is optional and is skipped when
        // SetConfiguration got none.
        _currentScoreGainFromThisHoop++;
        Log($"On score triggered: {(isBallGoDown ? "ball down" : "ball up")} {(isPerfect? " | Perfect" : "| ")}");
        if (_onScoreCallback != null)
        {
            _onScoreCallback.Invoke(this, isBallGoDown, isPerfect);
        }
    }

    [Show]
    public void Show()
    {
        
        Vector3 pos = transform.position;
        Vector3 outsidePos;
        // A negative x scale makes the hoop enter from past the left edge, otherwise from past the
        // right edge, offset by its own sprite width so it starts fully off screen; it then eases
        // back to where it stood and begins its movement loop.
        if (transform.localScale.x < 0)
        {
            outsidePos = new Vector2(SceneUtil.LeftWorldPoint().x - this.gameObject.GetComponent<SpriteRenderer>().bounds.size.x, pos.y);
        }
        else
        {
            outsidePos = new Vector2(SceneUtil.RightWorldPoint().x + this.gameObject.GetComponent<SpriteRenderer>().bounds.size.x, pos.y);
        }
        transform.position = outsidePos;
        transform.DOMove(pos, Constant.HOOP_APPEAR_DURATION).SetEase(Ease.OutBack).OnComplete(delegate
        {
            DoAnimate();
        });
    }

    [Show]
    public void Hide()
    {
        Vector3 outsidePos = transform.position;
        if (transform.localScale.x < 0)
        {
            outsidePos = new Vector2(SceneUtil.LeftWorldPoint().x - this.gameObject.GetComponent<SpriteRenderer>().bounds.size.x, outsidePos.y);
        }
        else
        {
            outsidePos = new Vector2(SceneUtil.RightWorldPoint().x + this.gameObject.GetComponent<SpriteRenderer>().bounds.size.x, outsidePos.y);
        }

        // Stops the looping movement tweens first so they cannot move the hoop while it slides
        // out; the object is destroyed when the slide ends.
        transform.DOKill();
        transform.DOMove(outsidePos, Constant.HOOP_APPEAR_DURATION).SetEase(Ease.InBack).OnComplete(delegate
        {
            perfectEffect.DOKill();
            Destroy(gameObject);
        });
    }
}
