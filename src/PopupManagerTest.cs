/*
 * Gives scene buttons handlers that drive PopupManager by hand: hiding the top popup, reserving a
 * message popup, and showing message, yes/no and loading popups. The loading test shows four keyed
 * loading popups in one frame, then hides them by key every 3 s. The tweakable test keeps the
 * returned popup and rewrites its text twice, 2 s apart, before hiding it.
 */
using System.Collections;
using UnityEngine;

// Hard code test here.
public class PopupManagerTest : MonoBehaviour
{
    public void OnTouchHideTheHighestPopup()
    {
        SingletonDontDestroy<PopupManager>.Instance.HideHighestOne();
    }

    public void TestReservePopup()
    {
        SingletonDontDestroy<PopupManager>.Instance.Reserve("PopupMessage");
    }

    public void TestPopupLoading()
    {
        StartCoroutine(TestPopuploadingCoroutine());
    }

    public void TestTweakablePopupLoading()
    {
        StartCoroutine(TestTweakablePopuploading());
    }

    public void TestPopupMessage()
    {
        SingletonDontDestroy<PopupManager>.Instance.ShowMessage("This is the message popup", "OK", null);
    }

    public void TestPopupYesNo()
    {
        SingletonDontDestroy<PopupManager>.Instance.ShowYesNo("This is the Yes No popup", "OK", "Cancel", null, null);    
    }

    # region Test data

    private IEnumerator TestTweakablePopuploading()
    {
        // Waits one frame before the first PopupManager call.
        yield return null;

        var popup = SingletonDontDestroy<PopupManager>.Instance.ShowTweakableLoading("I going to change this text");
        yield return new WaitForSeconds(2);
        popup.SetText("I already changed it");

        yield return new WaitForSeconds(2);
        popup.SetText("I changed it again and it will be disabled in 2 next secs");

        yield return new WaitForSeconds(2);
        popup.Hide(null);
    }

    private IEnumerator TestPopuploadingCoroutine()
    {
        yield return null;

        // "DelayMessage" is the key PopupLoading holds back one second before showing.
        SingletonDontDestroy<PopupManager>.Instance.ShowLoading("Just test the Delay Message 1 - Next normal loading have text", "DelayMessage", true);
        SingletonDontDestroy<PopupManager>.Instance.ShowLoading("Testing message 2 - Next only have text no animation", "msg2", true);
        SingletonDontDestroy<PopupManager>.Instance.ShowLoading("Testing message 3 - next only have animations no text", "msg3", false);
        SingletonDontDestroy<PopupManager>.Instance.ShowLoading(string.Empty, "msg4", true);

        // The four popups are then hidden in show order, 3 s apart, each by its own key.
        yield return new WaitForSeconds(3);

        SingletonDontDestroy<PopupManager>.Instance.HideLoading("DelayMessage");
        yield return new WaitForSeconds(3);

        SingletonDontDestroy<PopupManager>.Instance.HideLoading("msg2");
        yield return new WaitForSeconds(3);

        SingletonDontDestroy<PopupManager>.Instance.HideLoading("msg3");
        yield return new WaitForSeconds(3);

        SingletonDontDestroy<PopupManager>.Instance.HideLoading("msg4");
    }

    private void OnCallbackFinishSomething()
    {
        // The color tags are Unity rich text, so the line shows red in the console.
        Debug.Log("<color=red>PopupManager test callback </color>");
    }

    void OnCallbackFinishSomething2()
    {
        Debug.Log("<color=red>PopupManager test callback - 2 </color>");
    }

    # endregion
}
