/*
 * Shows a one-button message popup. SetUp fills the message and button labels, skipping any Text
 * left unassigned, and stores the callback that dismissing passes to Hide.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupMessage : PopupBase
{
    public Text messageContent;
    public Text textDismiss;

    private Action _callDismiss;

    protected override void Awake()
    {
        base.Awake();
    }

    public void SetUp(string key, string dismissText = "OK", Action dismissCallBack = null)
    {
        if (messageContent != null)
        {
            // The key argument is shown as the message text exactly as given.
            messageContent.text = key;
        }
        if (textDismiss != null)
        {
            textDismiss.text = dismissText;
        }
        _callDismiss = dismissCallBack;
    }

    public void OnClick_Dismiss()
    {
        Hide(_callDismiss);
    }
}
