/*
 * Builds the scrolling list of balls by packing the ball list into rows of up to three and
 * spawning one row prefab per group under the content transform. Start first sizes the grid cells
 * from the viewport and shrinks this view by the ad banner height, then fills the rows. Each new
 * row grows the content height to row count times cell height. Taps on any ball come back through
 * OnTouchItem, which either makes that ball the picked one across every row or shows reward info
 * for a locked ball.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallScrollView : MonoBehaviour
{
    public GameObject ballItemPrefab;
    public RectTransform content;
    public RectTransform viewport;
    public RectTransform background;
    public GameObject view;
    /// <summary>
    /// One entry per row, not per ball; its count drives the content height.
    /// </summary>
    private List<BallScrollView_Item> items = new List<BallScrollView_Item>();

    private void Start()
    {
        UpdateGridCellSize();
        ReupdateScrollViewHeight();

        SetUp(SingletonDontDestroy<ItemHolder>.Instance.ballItems);
    }

    public void SetUp(List<BallItem> items)
    {
        List<BallItem> itemNeedToAdd = new List<BallItem>();
        for (int i = 0; i < items.Count; i++)
        {
            itemNeedToAdd.Add(items[i]);
            // Groups of three: a copy is passed because the buffer is cleared and reused, so seven
            // balls give rows of 3, 3 and a final row of 1.
            if (itemNeedToAdd.Count >= 3)
            {
                CreateItemWithList(new List<BallItem>(itemNeedToAdd));
                itemNeedToAdd.Clear();
            }
        }

        if (itemNeedToAdd.Count > 0)
        {
            CreateItemWithList(itemNeedToAdd);
        }
    }

    private void UpdateGridCellSize()
    {
        GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
        RectTransform viewport = this.viewport.GetComponent<RectTransform>();

        // Each cell spans the full viewport width and 1/3.5 of its height, so about three and a
        // half rows show at once.
        grid.cellSize = new Vector2(viewport.rect.width / 1, viewport.rect.height / 3.5f);
    }

    private void ReupdateContentSize()
    {
        if (items.Count <= 0)
        {
            return;
        }

        RectTransform contentRect = content.GetComponent<RectTransform>();
        GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
        float size = grid.cellSize.y;
        // Content height becomes row count times cell height, e.g. 4 rows of 200 give 800; width
        // is kept.
        contentRect.sizeDelta = new Vector2(contentRect.sizeDelta.x, size * items.Count);
    }

    private void ReupdateScrollViewHeight()
    {
        RectTransform viewport = GetComponent<RectTransform>();
        viewport.sizeDelta = new Vector2(viewport.sizeDelta.x,
            viewport.sizeDelta.y - SingletonDontDestroy<AdManager>.Instance.GetBannerHeight());
    }

    private void CreateItemWithList(List<BallItem> ballItems)
    {
        BallScrollView_Item itemScroll = CreateItem();
        itemScroll.SetUp(ballItems, OnTouchItem);

        items.Add(itemScroll);
        ReupdateContentSize();
    }

    private BallScrollView_Item CreateItem()
    {
        GameObject itemObj = GameObject.Instantiate(ballItemPrefab);
        itemObj.transform.SetParent(content);

        return itemObj.GetComponent<BallScrollView_Item>();
    }

    public void OnTouchItem(BallScrollView_Item_Item item)
    {
        if (item.isUnlocked)
        {
            // Clears the mark in every row first so only the tapped ball ends up picked.
            items.ForEach(i => { i.DeselectAllBalls(); });

            item.SetPicked(true);
            SingletonDontDestroy<GameManager>.Instance.SetPickedBall(item.ballItem);
        }
        else
        {
            SingletonDontDestroy<PopupManager>.Instance.ShowRewardInfo(item.ballItem);
        }
    }

    public void OnToggle(Toggle toggle)
    {
        view.SetActive(toggle.isOn);
    }
}
