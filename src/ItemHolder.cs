/*
 * Finds ball and hoop skins by the name of their GameObject, scanning its lists in order; the
 * first match wins and an unknown name returns null.
 */
using System.Collections.Generic;

public class ItemHolder : SingletonDontDestroy<ItemHolder>
{
    public List<BallItem> ballItems;
    public List<HoopItem> hoopItems;

    public BallItem GetBallItem(string itemName)
    {
        foreach (var item in ballItems)
        {
            if (item.name.Equals(itemName))
            {
                return item;
            }
        }

        return null;
    }
    
    public HoopItem GetHoopItem(string itemName)
    {
        foreach (var item in hoopItems)
        {
            if (item.name.Equals(itemName))
            {
                return item;
            }
        }

        return null;
    }
}
