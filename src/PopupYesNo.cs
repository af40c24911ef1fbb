/*
 * Shows a two-button confirm popup; SetUp fills the message and button labels, skipping unassigned
 * ones, and each button hides with its own callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupYesNo : PopupBase
{
    public Text messageContentLabel;
    public Text cancelLabel;
    public Text okLabel;

    private Action _cancelCallback;
    private Action _okCallback;

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// The callbacks come OK first, then cancel, the reverse of the label order.
    /// </summary>
    public void SetUp(string key, string cancelText = "Cancel", string okText = "OK", Action okCallback = null, Action cancelCallback = null)
    {
        if (messageContentLabel != null)
        {
            messageContentLabel.text = key;
        }
        if (cancelLabel != null)
        {
            cancelLabel.text = cancelText;
        }
        if (okLabel != null)
        {
            okLabel.text = okText;
        }
        _cancelCallback = cancelCallback;
        _okCallback = okCallback;
    }

    public void OnClick_Cancel()
    {
        Hide(_cancelCallback);
    }

    public void OnClick_OK()
    {
        Hide(_okCallback);
    }
}
