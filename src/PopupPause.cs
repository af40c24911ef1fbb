/*
 * Shows a pause popup whose two buttons hide it, passing Hide either the resume or the
 * back-to-home callback that SetUp stored; both stay null until SetUp runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Vexe.Runtime.Extensions;

public class PopupPause : PopupBase
{
    private Action resumeCallBack = null;
    private Action backToHomeCallback = null;

    public void SetUp(Action resume, Action backToHome)
    {
        resumeCallBack = resume;
        backToHomeCallback = backToHome;
    }

    public void OnTouchResumeButton()
    {
        Hide(resumeCallBack);
    }

    public void OnTouchBackToHomeButton()
    {
        Hide(backToHomeCallback);
    }
}
