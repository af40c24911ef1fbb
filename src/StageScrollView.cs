/*
 * Paged level picker: levels are split into pages holding as many levels as the page prefab has
 * slots, each page gets a dot, and drags move between pages. SetItemIndex tweens earlier pages to
 * the left waiting point, the current page to the holder and later pages to the right point, then
 * lights only the matching dot. Start sizes the point rect, shortens the view by the banner
 * height, builds the pages and shows the first.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Vexe.Runtime.Types;

public class StageScrollView : BaseBehaviour
{
    public GameObject stageScrollViewItemPrefab;
    public Transform stageHolder;
    public GameObject dotItemPrefab;
    public Transform dotsHolder;
    public RectTransform backgroundRect;
    public RectTransform pointRect;
    public Transform leftWaitingPoint;
    public Transform rightWaitingPoint;
    public float scrollingTime = 0.75f;
    public List<StageScrollView_Item> itemList = new List<StageScrollView_Item>();
    public List<DotItem> dotList = new List<DotItem>();

    private int _currentIndex = 0;

    private void Start()
    {
        CalculateLeftAndRightPoint();
        ReupdateScrollViewHeight();
        SetUp(SingletonDontDestroy<LevelHolder>.Instance.listLevel);
        SetItemIndex(0);
    }

    void CalculateLeftAndRightPoint()
    {
        // Width is 2.6 times the background width, height 1.
        pointRect.sizeDelta = new Vector2(backgroundRect.rect.width * 2.6f, 1f);
    }

    private void OnEnable()
    {
        UserInteractManager.OnUserDrag += UserDrag;
    }

    private void OnDisable()
    {
        UserInteractManager.OnUserDrag -= UserDrag;
    }

    void UserDrag(bool isToRight)
    {
        // Dragging right goes back a page; the field is stepped first, then SetItemIndex stores
        // the clamped value back into it.
        int index = isToRight ? --_currentIndex : ++_currentIndex;
        index = Mathf.Clamp(index, 0, itemList.Count - 1);
        SetItemIndex(index);
    }

    public void SetUp(List<LevelItem> items)
    {
        // Page size comes from the prefab's slot count, e.g. 12 slots and 30 levels give pages of
        // 12, 12 and 6.
        int levelPerPage = stageScrollViewItemPrefab.GetComponent<StageScrollView_Item>().GetNumberOfLevel();
        List<LevelItem> itemNeedToAdd = new List<LevelItem>();
        foreach (var item in items)
        {
            itemNeedToAdd.Add(item);
            if (itemNeedToAdd.Count == levelPerPage)
            {
                // A copy is passed because the buffer is cleared and reused.
                AddItem(new List<LevelItem>(itemNeedToAdd));
                itemNeedToAdd.Clear();
            }
        }

        if (itemNeedToAdd.Count > 0)
        {
            AddItem(itemNeedToAdd);
        }
    }

    private void ReupdateScrollViewHeight()
    {
        RectTransform viewport = GetComponent<RectTransform>();
        viewport.sizeDelta = new Vector2(viewport.sizeDelta.x,
            viewport.sizeDelta.y - SingletonDontDestroy<AdManager>.Instance.GetBannerHeight());
    }

    private void AddItem(List<LevelItem> levelItems)
    {
        StageScrollView_Item item = CreateItem();
        // New pages start parked at the right waiting point until SetItemIndex moves them.
        item.transform.position = rightWaitingPoint.position;
        item.SetUp(levelItems);
        itemList.Add(item);
        dotList.Add(CreateDotItem());
    }

    private StageScrollView_Item CreateItem()
    {
        GameObject itemObj = GameObject.Instantiate(stageScrollViewItemPrefab, stageHolder);
        return itemObj.GetComponent<StageScrollView_Item>();
    }

    private DotItem CreateDotItem()
    {
        GameObject itemObj = GameObject.Instantiate(dotItemPrefab, dotsHolder);
        return itemObj.GetComponent<DotItem>();
    }

    public void SetItemIndex(int index)
    {
        if (itemList.Count <= 0)
        {
            return;
        }

        // Indices past the end fall back to the last page.
        if (index >= itemList.Count)
        {
            SetItemIndex(itemList.Count - 1);
            return;
        }

        _currentIndex = index;
        // Each page tweens over scrollingTime seconds to its side of the current one.
        for (int i = 0; i < index; i++)
        {
            itemList[i].transform.DOMove(leftWaitingPoint.position, scrollingTime);
        }

        itemList[index].transform.DOMove(stageHolder.position, scrollingTime);
        for (int i = index + 1; i < itemList.Count; i++)
        {
            itemList[i].transform.DOMove(rightWaitingPoint.position, scrollingTime);
        }

        dotList.ForEach(d => { d.SetActive(false); });
        dotList[index].SetActive(true);
    }
}
