using System;
using UnityEngine;

/// <summary>
/// The title sprite that PopupEndGame shows for one end type.
/// </summary>
[Serializable]
public class EndgameTitleInfo
{
    public EndGameType type;
    public Sprite sprite;
}
