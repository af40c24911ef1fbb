/*
 * Builds the inventory screen: a full-screen view with progress, stars, video and Back controls,
 * plus a ball scroll view and a hoop scroll view. Each scroll view gets a viewport, a content rect
 * with a GridLayoutGroup, and the prefab it fills the content with: a row of three ball slots or a
 * single hoop slot. The ball list is visible at first and the hoop list hidden. Two tab toggles in
 * one ToggleGroup call each list's OnToggle with the toggle itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The inventory: the unlocked fill, the stars, the ball list in rows of three and the hoop
    /// list, two toggles between them, the video button and Back.
    /// </summary>
    public static class InventoryScene
    {
        public static void Build()
        {
            UIInventoryView view = Make.Ui<UIInventoryView>("Inventory", null, 1080, 1920);
            view.progresbar = Make.Image("Progress", view.transform, "ProgressBar");
            view.star = Make.Ui<UIStar>("Stars", view.transform);
            view.star.textMesh = Make.Tmp("Count", view.star.transform);
            // The video button is the only one kept on the view; Back is also a back button.
            view.watchVideo = Make.Button("WatchVideo", view.transform, view, nameof(UIInventoryView.OnTouchWatchVideoButton));
            Make.Button("Back", view.transform, view, nameof(UIInventoryView.OnTouchBackButton), true);

            BallScrollView balls = Make.Ui<BallScrollView>("BallScroll", view.transform, 1080, 1400);
            balls.view = Make.Obj("BallView", balls.transform, true);
            // Only the ball list gets a background rect.
            balls.background = Make.Rect("Background", balls.view.transform, 1080, 1400);
            balls.viewport = Make.Rect("Viewport", balls.view.transform, 1080, 1400);
            // The content starts 0 units tall; the grid arranges whatever slots are added to it.
            balls.content = Make.Rect("Content", balls.viewport, 1080, 0);
            balls.content.gameObject.AddComponent<GridLayoutGroup>();
            balls.ballItemPrefab = BallRow();

            HoopScrollView hoops = Make.Ui<HoopScrollView>("HoopScroll", view.transform, 1080, 1400);
            hoops.view = Make.Obj("HoopView", hoops.transform, true);
            hoops.viewport = Make.Rect("Viewport", hoops.view.transform, 1080, 1400);
            hoops.content = Make.Rect("Content", hoops.viewport, 1080, 0);
            hoops.content.gameObject.AddComponent<GridLayoutGroup>();
            hoops.hoopItemPrefab = HoopSlot();
            // The hoop list starts hidden, consistent with the ball tab starting on.
            hoops.view.SetActive(false);

            ToggleGroup tabs = Make.Ui<ToggleGroup>("Tabs", view.transform);
            // Only BallsTab starts on. The group is assigned after the toggle is built, so its
            // isOn is set before it joins the group.
            Make.Toggle("BallsTab", tabs.transform, balls, nameof(BallScrollView.OnToggle), true).group = tabs;
            Make.Toggle("HoopsTab", tabs.transform, hoops, nameof(HoopScrollView.OnToggle)).group = tabs;
        }

        static GameObject BallRow()
        {
            BallScrollView_Item row = Make.Prefab(Make.Ui<BallScrollView_Item>("BallRow", null, 1080, 400));
            // Three slots per row, each added to the row's items in order.
            for (int i = 0; i < 3; i++)
            {
                BallScrollView_Item_Item slot = Make.Ui<BallScrollView_Item_Item>("BallSlot", row.transform);
                slot.ball = Make.UIBall("Ball", slot.transform);
                slot.pickedMark = Make.Image("Picked", slot.transform, "PickedMark").gameObject;
                // A slot becomes a button calling OnTouchItem; Label gives it its ball's name for
                // the click command.
                Make.Clickable(slot.gameObject, slot, nameof(BallScrollView_Item_Item.OnTouchItem));
                row.items.Add(slot);
            }
            return row.gameObject;
        }

        static GameObject HoopSlot()
        {
            HoopScrollView_Item slot = Make.Prefab(Make.Ui<HoopScrollView_Item>("HoopSlot", null, 1080, 600));
            slot.itemBackground = Make.Image("Background", slot.transform);
            slot.ballAnimate = Make.Image("BallAnimate", slot.transform, "Ball_Default");
            // The price text sits inside a badge image that shows the Star sprite.
            slot.priceText = Make.Tmp("Price", Make.Image("PriceBadge", slot.transform, "Star").transform);
            slot.hoop = Make.UIHoop("Hoop", slot.transform);
            slot.pickedMark = Make.Image("Picked", slot.transform, "PickedMark").gameObject;
            Make.Clickable(slot.gameObject, slot, nameof(HoopScrollView_Item.OnTouchItem));
            return slot.gameObject;
        }
    }
}
