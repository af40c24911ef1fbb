/*
 * Shows both spines only when the current level has them, passes their ball-contact callbacks on
 * to the game event broadcaster, and tweens them to the left and right screen edge points over
 * half a second. For levels without spines, both are hidden and no callbacks are registered.
 */
using DG.Tweening;
using UnityEngine;

public class PineController : MonoBehaviour {

	public Spine left;
	public Spine right;

	// Use this for initialization
	void Start () {
		if(!SingletonDontDestroy<GameManager>.Instance.LevelInfo.isHaveSpine){
			left.gameObject.SetActive(false); right.gameObject.SetActive(false); return;
		}
		left.gameObject.SetActive(true); right.gameObject.SetActive(true);

		left.SetContactCallback(OnTriggerTheBall);
		right.SetContactCallback(OnTriggerTheBall);
		ReupdatePineposition();
	}
	
	void ReupdatePineposition () {
		left.transform.DOMove(new Vector2(SceneUtil.LeftWorldPoint().x, SceneUtil.LeftWorldPoint().y), .5f).SetEase (Ease.OutBack);
		right.transform.DOMove(new Vector2(SceneUtil.RightWorldPoint().x, SceneUtil.RightWorldPoint().y), .5f).SetEase (Ease.OutBack);
	}

	void OnTriggerTheBall(){
		SingletonDontDestroy<GameEventBroadcaster>.Instance.OnContactTheSpine();
	}
}
