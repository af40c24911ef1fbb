/*
 * Persistent registry of the level list and the classic level. On awake it indexes levels by the
 * name of the ball or hoop each one unlocks, so the name lookups turn an item name into a 1-based
 * level number, or -1 when no level unlocks it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelHolder : SingletonDontDestroy<LevelHolder>
{
    public LevelItem classicLevel;
    public List<LevelItem> listLevel = new List<LevelItem>();
    public Dictionary<string, LevelItem> _ballRewardMap = new Dictionary<string, LevelItem>();
    public Dictionary<string, LevelItem> _hoopRewardMap = new Dictionary<string, LevelItem>();

    protected override void AwakeEx()
    {
        listLevel.ForEach(item =>
        {
            if (item.willUnlockBall != null)
            {
                // If two levels unlock the same name, the later one in the list wins.
                _ballRewardMap[item.willUnlockBall.name] = item;
            }

            if (item.willUnlockHoop != null)
            {
                _hoopRewardMap[item.willUnlockHoop.name] = item;
            }
        });
    }

    public int GetLevelOfBall(string name)
    {
        if (_ballRewardMap.ContainsKey(name))
        {
            return listLevel.IndexOf(_ballRewardMap[name]) + 1;
        }

        return -1;
    }

    public int GetLevelOfHoop(string name)
    {
        if (_hoopRewardMap.ContainsKey(name))
        {
            return listLevel.IndexOf(_hoopRewardMap[name]) + 1;
        }

        return -1;
    }

    public LevelItem GetLevel(int level)
    {
        // Levels are 1-based, so level 1 is index 0; a level past the list end gives null, e.g.
        // level 5 with four entries.
        if (listLevel.Count <= level - 1)
        {
            return null;
        }

        return listLevel[level - 1];
    }

    public LevelItem GetClassicLevel()
    {
        return classicLevel;
    }
}
