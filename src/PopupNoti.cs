/*
 * Declares a popup type that adds nothing to PopupBase and relies only on inherited behaviour.
 */
using UnityEngine;

public class PopupNoti : PopupBase
{
}
