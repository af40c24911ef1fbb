using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of the inventory's ball list, holding its ball slots.
/// </summary>
public class BallScrollView_Item : MonoBehaviour
{
    public List<BallScrollView_Item_Item> items = new List<BallScrollView_Item_Item>();

    /// <summary>
    /// Slots past the end of the given balls get null, which hides them.
    /// </summary>
    public void SetUp(List<BallItem> balls, Action<BallScrollView_Item_Item> callback)
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].SetUp(i < balls.Count ? balls[i] : null, callback);
        }
    }

    public void DeselectAllBalls()
    {
        items.ForEach(i => { i.SetPicked(false); });
    }
}
