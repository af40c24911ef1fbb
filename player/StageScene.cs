/*
 * Builds the stage select in code: a full-screen UIStageView holding its done-count text, progress
 * bar and OK button. Under it sits a 1080 by 1400 StageScrollView, whose rects and prefabs are all
 * set here. The scroll view receives a page prefab of clickable stage slots and a dot prefab, each
 * built once by Page and Dot.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The stage select: pages of 12 stage slots, a dot a page, the done/total count and OK.
    /// </summary>
    public static class StageScene
    {
        public static void Build()
        {
            UIStageView view = Make.Ui<UIStageView>("StageView", null, 1080, 1920);
            view.doneStageText = Make.Tmp("DoneStages", view.transform);
            view.stageProgressBar = Make.Image("StageProgress", view.transform, "ProgressBar");
            Make.Button("OK", view.transform, view, nameof(UIStageView.OnTouchOKButton), true);

            StageScrollView scroll = Make.Ui<StageScrollView>("StageScroll", view.transform, 1080, 1400);
            scroll.backgroundRect = Make.Rect("Background", scroll.transform, 1080, 1400);
            scroll.pointRect = Make.Rect("Points", scroll.transform, 1080, 1);
            // The waiting points are children of the one-unit-high Points rect, so their local
            // positions of minus and plus 1404 are measured from that rect.
            scroll.leftWaitingPoint = Make.Rect("LeftPoint", scroll.pointRect);
            scroll.leftWaitingPoint.localPosition = new Vector3(-1404, 0);
            scroll.rightWaitingPoint = Make.Rect("RightPoint", scroll.pointRect);
            scroll.rightWaitingPoint.localPosition = new Vector3(1404, 0);
            scroll.stageHolder = Make.Rect("Pages", scroll.transform, 900, 1200);
            scroll.dotsHolder = Make.Rect("Dots", scroll.transform, 600, 50);
            scroll.stageScrollViewItemPrefab = Page();
            scroll.dotItemPrefab = Dot();
        }

        static GameObject Page()
        {
            StageScrollView_Item page = Make.Prefab(Make.Ui<StageScrollView_Item>("StagePage", null, 900, 1200));
            // A GridLayoutGroup arranges the page's child slots, so their size and place come from
            // it rather than from each slot.
            page.gameObject.AddComponent<GridLayoutGroup>();
            for (int i = 0; i < 12; i++)
            {
                StageScrollView_Item_Item slot = Make.Ui<StageScrollView_Item_Item>("StageSlot", page.transform);
                slot.stageBackground = slot.gameObject.AddComponent<Image>();
                slot.stageText = Make.Tmp("Number", slot.transform);
                slot.disableColor = new Color(0.5f, 0.5f, 0.5f);
                slot.rewardObj = Make.Image("Reward", slot.transform, "RewardMark").gameObject;
                // Each slot is made clickable as a whole and calls its own OnTouchItem by name.
                // items keeps all twelve in the order they were made.
                Make.Clickable(slot.gameObject, slot, nameof(StageScrollView_Item_Item.OnTouchItem));
                page.items.Add(slot);
            }
            return page.gameObject;
        }

        static GameObject Dot()
        {
            DotItem dot = Make.Prefab(Make.Ui<DotItem>("Dot", null, 30, 30));
            dot.activeObj = Make.Image("Active", dot.transform, "DotActive").gameObject;
            return dot.gameObject;
        }
    }
}
