/*
 * Runs only in classic mode, where it spawns collectible stars inside spawmBounds. Start reads the
 * saved star total and starts a timer; eight seconds later one star appears. Touching a star adds
 * one to both the total and this round's count, saves through GameManager.UpdateStars and restarts
 * the timer. The timer restarts only on collection, so stars do not keep spawning on their own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vexe.Runtime.Extensions;
using Vexe.Runtime.Types;
using System;

public class StarManager : Singleton<StarManager>
{

    public int currentStars;
    public int currentGameStars;
    public GameObject starPrefab;
    public Transform starHolder;

    public Bounds spawmBounds;

    public bool isDrawBound;

    void Start()
    {
        // Outside classic mode, the object disables itself and no star spawns.
        if (!SingletonDontDestroy<GameManager>.Instance.IsClassicMode())
        {
            gameObject.SetActive(false);
            return;
        }
        currentStars = SingletonDontDestroy<GameManager>.Instance.userInfo.stars;
        currentGameStars = 0;
        StartCoroutine(StarSpawnCoroutine());
    }

    void OnDrawGizmos()
    {
        if (!isDrawBound) return;
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(spawmBounds.center, spawmBounds.size);
    }

    public List<StarController> stars = new List<StarController>();

    IEnumerator StarSpawnCoroutine()
    {
        yield return new WaitForSeconds(8f);
        SpawnStar();
    }

    [Show]
    void SpawnStar()
    {
        StarController star = CreateStar();
        star.transform.position = GetRandomPosition();
        star.Init(OnContactWithBall);
        star.Appear();
        stars.Add(star);
    }

    Vector3 GetRandomPosition()
    {
        // Picks a random point inside spawmBounds on the z = 0 plane.
        return new Vector3(UnityEngine.Random.Range(spawmBounds.min.x, spawmBounds.max.x), UnityEngine.Random.Range(spawmBounds.min.y, spawmBounds.max.y));
    }

    StarController CreateStar()
    {
        GameObject instance = Instantiate(starPrefab, starHolder);
        return instance.GetComponent<StarController>();
    }

    void OnContactWithBall(StarController star)
    {
        star.Disappear();
        // The ball may touch a star again while it disappears; it counts only once.
        if (!stars.Contains(star))
            return;
        stars.Remove(star);
        currentStars++;
        currentGameStars++;
        SingletonDontDestroy<GameManager>.Instance.UpdateStars(currentStars);
        // Stopping the coroutines first leaves a single pending spawn timer.
        StopAllCoroutines();
        StartCoroutine(StarSpawnCoroutine());
    }
}
