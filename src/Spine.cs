/*
 * Calls the registered callback when a collider with a BallController enters its trigger; with no
 * callback set, nothing happens.
 */
using UnityEngine;

public class Spine : MonoBehaviour {

	private System.Action _onTouchBallcallback;

	public void SetContactCallback (System.Action callback){
		_onTouchBallcallback = callback;
	}

    void OnTriggerEnter2D(Collider2D col){
		if(col.GetComponent<BallController>() != null && _onTouchBallcallback != null){
			_onTouchBallcallback();
		}
	}
}
