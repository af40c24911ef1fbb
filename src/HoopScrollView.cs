/*
 * Builds the hoop shop list: one full-width row per hoop, sized so about 2.3 rows show, with the
 * view shortened by the ad banner height. Taps come back through OnTouchItem: an unlocked hoop
 * becomes the picked one in every row and in the game, while a locked hoop offers a star purchase
 * when the player has enough stars, or a message saying they do not.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HoopScrollView : MonoBehaviour
{
    public GameObject hoopItemPrefab;
    public RectTransform content;
    public RectTransform viewport;
    public GameObject view;
    private List<HoopScrollView_Item> items = new List<HoopScrollView_Item>();

    private void Start()
    {
        UpdateGridCellSize();
        ReupdateScrollViewHeight();

        SetUp(SingletonDontDestroy<ItemHolder>.Instance.hoopItems);
    }

    public void SetUp(List<HoopItem> items)
    {
        for (int i = 0; i < items.Count; i++)
        {
            HoopScrollView_Item item = CreateItem();
            item.SetUp(items[i], OnTouchItem);

            this.items.Add(item);
            // Content height is recomputed after each row as row count times cell height.
            ReupdateViewPort();
        }
    }

    private void UpdateGridCellSize()
    {
        GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
        RectTransform viewport = this.viewport.GetComponent<RectTransform>();

        // Full viewport width and 1/2.3 of its height, e.g. a 920-high viewport gives 400-high
        // cells.
        grid.cellSize = new Vector2(viewport.rect.width / 1, viewport.rect.height / 2.3f);
    }

    private void ReupdateViewPort()
    {
        if (items.Count <= 0)
        {
            return;
        }

        RectTransform contentRect = content.GetComponent<RectTransform>();
        GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
        float size = grid.cellSize.y;
        contentRect.sizeDelta = new Vector2(contentRect.sizeDelta.x, size * items.Count);
    }

    private void ReupdateScrollViewHeight()
    {
        RectTransform viewport = GetComponent<RectTransform>();
        // Subtracts the banner height from this object's own height; Start runs it once.
        viewport.sizeDelta = new Vector2(viewport.sizeDelta.x,
            viewport.sizeDelta.y - SingletonDontDestroy<AdManager>.Instance.GetBannerHeight());
    }

    private HoopScrollView_Item CreateItem()
    {
        GameObject itemObj = GameObject.Instantiate(hoopItemPrefab);
        itemObj.transform.SetParent(content);
        return itemObj.GetComponent<HoopScrollView_Item>();
    }

    public void OnTouchItem(HoopScrollView_Item item)
    {
        if (item.isUnlocked)
        {
            // Clears the mark on every row so only the tapped hoop ends up picked.
            items.ForEach(i => { i.SetPicked(false); });

            item.SetPicked(true);
            SingletonDontDestroy<GameManager>.Instance.SetPickedHoop(item.hoopItem);
        }
        else
        {
            int userStar = SingletonDontDestroy<GameManager>.Instance.userInfo.stars;

            // The price check uses the star count at tap time; on OK the hoop is bought through
            // GameManager and this row's look is updated.
            if (userStar >= item.hoopItem.price)
            {
                string mess = "Unlock with " + "<color=orange>" + item.hoopItem.price + "</color>" + " Stars";
                SingletonDontDestroy<PopupManager>.Instance.ShowYesNo(mess, "OK", "Cancel", () =>
                {
                    SingletonDontDestroy<GameManager>.Instance.BuyHoop(item.hoopItem);
                    // Unlocked only redraws the row and sets its flag; it does not pick the hoop.
                    item.Unlocked();
                }, null);
            }
            else
            {
                SingletonDontDestroy<PopupManager>.Instance.ShowMessage("You do not have enought stars", "OK", null);
            }
        }
    }

    public void OnToggle(Toggle toggle)
    {
        view.SetActive(toggle.isOn);
    }
}
