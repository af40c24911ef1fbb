/*
 * Keeps a list of enabled BackButton components and sends the Escape key to the one registered
 * most recently. With none registered, it asks through a yes/no popup whether to quit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButtonManager : SingletonDontDestroy<BackButtonManager> {

    public List<BackButton> buttons;

    protected override void AwakeEx()
    {
        base.AwakeEx();
        buttons = new List<BackButton>();
    }

    public void AddButton(BackButton button)
    {
        if (!buttons.Contains(button))
        {
            buttons.Add(button);
        }
    }

    public void RemoveButton(BackButton button)
    {
        if (buttons.Contains(button))
        {
            buttons.Remove(button);
        }
    }

	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickBack();
        }
	}

    void OnClickBack()
    {
        Debug.Log("OnClickBack, buttons.Count = " + buttons.Count);

        if (buttons.Count == 0)
        {
            PopupManager.Instance.ShowYesNo("Quit Application ?", string.Empty, string.Empty, Application.Quit);
        }
        else
        {
            // The last button enabled acts as the topmost screen: with a menu and then a popup
            // enabled, Escape triggers the popup's button.
            BackButton button = buttons[buttons.Count - 1];
            button.OnClickBack();
        }
    }
}
