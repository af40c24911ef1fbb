/*
 * Builds one full-screen PopupManagerTest object and puts six buttons under its transform. Each
 * button is bound by method name to a handler on that same component, so a press runs that
 * handler.
 */
namespace Player
{
    /// <summary>
    /// The popup test scene: a button for each of PopupManagerTest's test calls.
    /// </summary>
    public static class PopupTestScene
    {
        public static void Build()
        {
            // Passing null as the parent makes this object the root that the buttons below hang
            // from.
            PopupManagerTest test = Make.Ui<PopupManagerTest>("PopupManagerTest", null, 1080, 1920);
            Make.Button("Loading", test.transform, test, nameof(PopupManagerTest.TestPopupLoading));
            Make.Button("TweakableLoading", test.transform, test, nameof(PopupManagerTest.TestTweakablePopupLoading));
            Make.Button("HideHighest", test.transform, test, nameof(PopupManagerTest.OnTouchHideTheHighestPopup));
            Make.Button("Reserve", test.transform, test, nameof(PopupManagerTest.TestReservePopup));
            Make.Button("Message", test.transform, test, nameof(PopupManagerTest.TestPopupMessage));
            Make.Button("YesNo", test.transform, test, nameof(PopupManagerTest.TestPopupYesNo));
        }
    }
}
