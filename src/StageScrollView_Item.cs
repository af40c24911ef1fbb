/*
 * One page of level slots: fills its slot list in order with the given levels and passes null to
 * leftover slots, then sizes its grid to three columns by four rows of its own rect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vexe.Runtime.Types;

public class StageScrollView_Item : BaseBehaviour
{
    public List<StageScrollView_Item_Item> items = new List<StageScrollView_Item_Item>();

    public void SetUp(List<LevelItem> levelItems)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (i < levelItems.Count)
            {
                items[i].SetUp(levelItems[i]);
            }
            else
            {
                items[i].SetUp(null);
            }
        }

        UpdateGridCellSize();
    }

    public int GetNumberOfLevel()
    {
        // Slot count, which StageScrollView uses as the page size.
        return items.Count;
    }

    private void UpdateGridCellSize()
    {
        GridLayoutGroup grid = gameObject.GetComponent<GridLayoutGroup>();
        RectTransform viewport = gameObject.GetComponent<RectTransform>();

        // E.g. a 600 by 800 rect gives 200 by 200 cells.
        grid.cellSize = new Vector2(viewport.rect.width / 3, viewport.rect.height / 4);
    }
}
