/*
 * Reads the first touch each frame and raises two static events. OnUserTouch fires when a touch
 * begins, if touch is enabled. OnUserDrag fires once the touch has moved more than 100 pixels from
 * its start, with true for a rightward move. Both events start with empty handlers, so raising
 * them needs no null check.
 */
using UnityEngine;
using System;

public class UserInteractManager : SingletonDontDestroy<UserInteractManager> {

	public static event Action OnUserTouch = () => {};
	public static event Action<bool> OnUserDrag = (bool isDragToRight) => {};

	private Vector2 beginTouchPos = Vector2.zero;
	private float distanceToAbleDrag = 100f;
	private bool isAbleToDrag = true;

	private bool _isAbleToTouch = true;

	public void SetTouchable(bool isTouchable){
		_isAbleToTouch = isTouchable;
	}

	void Update(){
		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) {
			Log ("On broadcast user have just touched");
			// Disabling touch blocks only this event; the start position is still recorded, so
			// drags still fire.
			if (_isAbleToTouch)
				OnUserTouch ();
			beginTouchPos = Input.GetTouch (0).position;
		} else if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Moved) {
			Vector2 distance = Input.GetTouch (0).position - beginTouchPos;
			// The distance is in screen pixels; a move of (60, 80) is exactly 100, which does not
			// pass the strict greater-than check.
			float range = Mathf.Sqrt (distance.x * distance.x + distance.y * distance.y);
			if (isAbleToDrag && range > distanceToAbleDrag) {
				// Fires once per touch; the flag clears when the touch ends or is cancelled.
				OnUserDrag ((distance.x > 0));
				isAbleToDrag = false;
			}
		} else if (Input.touchCount > 0 && (Input.GetTouch (0).phase == TouchPhase.Ended || Input.GetTouch (0).phase == TouchPhase.Canceled)) {
			isAbleToDrag = true;
		}
	}

}
