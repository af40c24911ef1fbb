/*
 * Moves the player ball. Start reads the level's control type, applies the selected skin and
 * spawns the ball. The control type fills a list of actions that each screen touch runs in order,
 * such as a jump followed by a sideways push. Score events flip the push direction and grow a
 * perfect streak that starts tail and then fire particles. Time-out and time-out-cancel events
 * detach and reattach touch handling.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BallController : Singleton<BallController> {

    public BallView view;
    public ParticleSystem tailPar;
    public ParticleSystem firePar;

    public CircleCollider2D circle2D;
    public Rigidbody2D rigid2D;

    /// <summary>
    /// Actions run on each touch in the order added; nothing here clears the list, so every
    /// SetBallControll call appends more.
    /// </summary>
    private List<UserContact> _userInteractList = new List<UserContact>();

    /// <summary>
    /// Set only for the gravity control types; both stay 0 for smash and hanging.
    /// </summary>
    private float _moveForce;
    private float _bounceUpForce;
    public float _smashUpForce = 200f;
    public float _smashRightForce = 150f;

    private delegate void UserContact();
    private Action _dismissCallback;

    private int perfectStreak;
    /// <summary>
    /// Flips on each score, reversing the sideways push after every basket.
    /// </summary>
    private bool _isForwardAction = true;

    /// <summary>
    /// Alternates between 0 and 1, so touches alternate up and right pushes.
    /// </summary>
    private int _smashCount = 0;

    /// <summary>
    /// False until the spawn delay ends, so earlier touches are ignored.
    /// </summary>
    private bool isActionable = false;

    private void Start()
    {
        circle2D = gameObject.GetComponent<CircleCollider2D>();
        rigid2D = gameObject.GetComponent<Rigidbody2D>();

        SetConfiguration(GameManager.Instance.LevelInfo);
        SetSkin(ItemHolder.Instance.GetBallItem(GameManager.Instance.userInfo.currentBallItemName));
        Spawm();
    }

	private void OnEnable() {

		AddListener ();
	}

    private void OnDisable()
    {
		RemoveListener ();
    }

	private void RemoveListener() {
		UserInteractManager.OnUserTouch -= OnUserTouchOnScreen;
		GameEventBroadcaster.Instance.RemoveScoreListener(OnScore);
		GameEventBroadcaster.OnTimeOutBroadcast -= OnTimeOut;
		GameEventBroadcaster.OnTimeOutCancelBroadcast -= OnTimeOutCancel;

		GameEventBroadcaster.OnContactTheSpineBroadcast -= OnTouchSpine;
	}

	private void AddListener() {
		UserInteractManager.OnUserTouch += OnUserTouchOnScreen;
		GameEventBroadcaster.Instance.AddScoreListener(OnScore);
		GameEventBroadcaster.OnTimeOutBroadcast += OnTimeOut;
		GameEventBroadcaster.OnTimeOutCancelBroadcast += OnTimeOutCancel;

		GameEventBroadcaster.OnContactTheSpineBroadcast += OnTouchSpine;
	}

	private void OnTouchSpine() {
		rigid2D.velocity = Vector3.zero;
	}

    private void OnTimeOut()
    {
        UserInteractManager.OnUserTouch -= OnUserTouchOnScreen;
    }

    private void OnTimeOutCancel()
    {
        UserInteractManager.OnUserTouch += OnUserTouchOnScreen;
    }

    public void SetConfiguration(LevelInfo info)
    {
        SetBallControll(info.controllerType);
        SetSkin(ItemHolder.Instance.GetBallItem(GameManager.Instance.userInfo.currentBallItemName));
    }

    /// <summary>
    /// Physics stays off for START_GAME_DURATION (0.5 s), then UseGravity gives the first jump and
    /// touches are accepted. The optional callback runs right away, not after that delay;
    /// dismissCallback is only stored.
    /// </summary>
    public void Spawm(Action dismissCallback = null, Action callback = null)
    {
        Show();

        rigid2D.simulated = false;
        DOVirtual.DelayedCall(Constant.START_GAME_DURATION, () =>
        {
            rigid2D.simulated = true;
            UseGravity();
            isActionable = true;
        });
        _dismissCallback = dismissCallback;

        if (callback != null)
        {
            callback();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
		// Removing before adding keeps each handler subscribed once, even right after OnEnable.
		RemoveListener ();
		AddListener ();
        transform.position = Vector2.zero;
    }

    public void Hide()
    {
		RemoveListener ();
    }

    public void SetSkin(BallItem item)
    {
        view.SetSkin(item);
    }

    /// <summary>
    /// Example: three perfect scores in a row give streaks 1, 2 and 3. The second starts the tail,
    /// and the third starts fire tinted with the skin's fireColor. Any non-perfect score resets the
    /// streak and stops both.
    /// </summary>
    private void OnScore(int score, bool isPerfect)
    {
        _isForwardAction = !_isForwardAction;

        if (isPerfect)
        {
            perfectStreak++;
            if (perfectStreak >= 3 && !firePar.isPlaying)
            {
                var main = firePar.main;
                main.startColor = view.ballItem.fireColor;
                firePar.Play();
            }
            else if (perfectStreak >= 2 && !tailPar.isPlaying)
            {
                tailPar.Play();
            }
        }
        else
        {
            perfectStreak = 0;
            tailPar.Stop();
            firePar.Stop();
        }
    }

    private void GoForward()
    {
        // Scaled by the absolute gravity scale like the jump, and signed by _isForwardAction;
        // GoBack is the mirror.
        rigid2D.AddForce(new Vector2(_moveForce * Mathf.Abs(rigid2D.gravityScale) * (_isForwardAction ? +1 : -1), 0));
    }

    private void GoBack()
    {
        rigid2D.AddForce(new Vector2(-_moveForce * Mathf.Abs(rigid2D.gravityScale) * (_isForwardAction ? +1 : -1), 0));
    }

    private void UseGravity()
    {
        // Zeroing velocity first makes every jump the same height whatever the fall speed; the
        // positive scale makes gravity pull down again.
        rigid2D.velocity = Vector2.zero;
        rigid2D.gravityScale = Mathf.Abs(rigid2D.gravityScale);
        rigid2D.AddForce(new Vector2(0, _bounceUpForce * Mathf.Abs(rigid2D.gravityScale)));
    }

    private void UseReverseGravity()
    {
        // Mirror of UseGravity: gravity pulls up and the impulse points down.
        rigid2D.velocity = Vector2.zero;
        rigid2D.gravityScale = -Mathf.Abs(rigid2D.gravityScale);
        rigid2D.AddForce(new Vector2(0, -_bounceUpForce * Mathf.Abs(rigid2D.gravityScale)));
    }

    private void UseHangingBall()
    {
        RopeController.Instance.CutTheRope();
    }

    private void UseSmashBall()
    {
        if (_smashCount == 0)
        {
            // With the default forces and a gravity scale of 1, odd touches push up by 200 and
            // even touches push right by 150.
            rigid2D.AddForce(new Vector2(0, _smashUpForce * Mathf.Abs(rigid2D.gravityScale)));
            _smashCount++;
        }
        else
        {
            rigid2D.AddForce(new Vector2(_smashRightForce * Mathf.Abs(rigid2D.gravityScale), 0));
            _smashCount = 0;
        }
    }

    private void OnUserTouchOnScreen()
    {
        if (!isActionable)
            return;

        _userInteractList.ForEach(fn =>
        {
            fn();
        });
    }

    private void SetBallControll(BallControllType type)
    {
        switch (type)
        {
            case BallControllType.SMASH:
                SetSmashBall();
                break;
            case BallControllType.HANGING:
                SetHangingBall();
                break;
            case BallControllType.GRAVITY_RIGHT:
                SetGravityBall(false, false);
                break;
            case BallControllType.GRAVITY_LEFT:
                SetGravityBall(false, true);
                break;
            case BallControllType.REVERSE_GRAVITY_LEFT:
                SetGravityBall(true, true);
                break;
            case BallControllType.REVERSE_GRAVITY_RIGHT:
                SetGravityBall(true, false);
                break;
        }
    }

    private void SetSmashBall()
    {
        _userInteractList.Add(UseSmashBall);
    }

    private void SetHangingBall()
    {
        RopeController.Instance.Show();
        RopeController.Instance.Reset();
        RopeController.Instance.AttachBall(this);
        _userInteractList.Add(UseHangingBall);
    }

    private void SetGravityBall(bool isReverseGravity, bool isForceToLeft)
    {
        // Adding the gravity action before the push means each touch jumps first and then pushes
        // sideways.
        _moveForce = 55;
        _bounceUpForce = 220;

        if (isReverseGravity)
        {
            _userInteractList.Add(UseReverseGravity);
        }
        else
        {
            _userInteractList.Add(UseGravity);
        }

        if (isForceToLeft)
        {
            _userInteractList.Add(GoBack);
        }
        else
        {
            _userInteractList.Add(GoForward);
        }
    }
}
