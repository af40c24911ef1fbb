/*
 * One hoop row in the shop: shows the hoop, its background and, while locked, its star price, and
 * greys the artwork of locked hoops. Lock and current-hoop state come from the user info, and taps
 * go to the callback given at setup.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HoopScrollView_Item : MonoBehaviour
{
    public Image itemBackground;
    public Image ballAnimate;
    public TextMeshProUGUI priceText;
    public UIHoop hoop;
    public GameObject pickedMark;
    private Action<HoopScrollView_Item> touchItemCallback;
    public HoopItem hoopItem;
    public bool isUnlocked;

    public void SetUp(HoopItem item = null, Action<HoopScrollView_Item> callback = null)
    {
        touchItemCallback = callback;
        if (item == null)
        {
            gameObject.SetActive(false);
            return;
        }

        hoopItem = item;
        isUnlocked = SingletonDontDestroy<GameManager>.Instance.userInfo.unlockedHoops.Contains(item.name);
        // isUnlocked is set first because SetPicked reads it.
        SetPicked(SingletonDontDestroy<GameManager>.Instance.userInfo.currentHoopItemName.Equals(item.name));
        hoop.SetUp(item);

        if (isUnlocked)
        {
            // Hiding the price text's parent removes the whole price badge for owned hoops.
            priceText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            // Concatenating with string.Empty turns the int price into text.
            priceText.text = hoopItem.price + string.Empty;
        }

        itemBackground.sprite = hoopItem.adverBackground;

        SetDim(!isUnlocked);
    }

    public void Unlocked()
    {
        // Clears the dim and the price badge right after a purchase without rerunning SetUp.
        SetDim(false);
        priceText.transform.parent.gameObject.SetActive(false);
        isUnlocked = true;
    }

    public void SetDim(bool flag)
    {
        hoop.SetDim(flag);
        // Dimmed means a 50% grey tint at full alpha.
        itemBackground.color = flag ? new Color(0.5f, 0.5f, 0.5f, 1) : new Color(1, 1, 1, 1);
        ballAnimate.color = flag ? new Color(0.5f, 0.5f, 0.5f, 1) : new Color(1, 1, 1, 1);
    }

    public void SetPicked(bool flag)
    {
        if (isUnlocked)
        {
            pickedMark.SetActive(flag);
        }
        else
        {
            pickedMark.SetActive(false);
        }
    }

    public void OnTouchItem()
    {
        if (touchItemCallback != null)
        {
            touchItemCallback(this);
        }
    }
}
