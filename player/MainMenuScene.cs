/*
 * Builds the main menu as one full-screen UIMainMenuView with its background, title, ball progress
 * fill and picked-ball display, plus six buttons, each wired by name to one of the view's touch
 * handlers.
 */
namespace Player
{
    /// <summary>
    /// The main menu: the picked ball, the unlocked-balls fill, the title and its six buttons.
    /// </summary>
    public static class MainMenuScene
    {
        public static void Build()
        {
            UIMainMenuView view = Make.Ui<UIMainMenuView>("MainMenu", null, 1080, 1920);
            view.background = Make.Image("Background", view.transform, "MenuBackground", 1080, 1920);
            view.titleImage = Make.Image("Title", view.transform, "Title");
            view.ballProgressBar = Make.Image("BallProgress", view.transform, "ProgressBar");
            view.ball = Make.UIBall("PickedBall", view.transform);
            // These buttons have no item, so the click command matches them by object name, such
            // as "Classic".
            Make.Button("Classic", view.transform, view, nameof(UIMainMenuView.OnTouchClassicButton));
            Make.Button("Stage", view.transform, view, nameof(UIMainMenuView.OnTouchStageButton));
            Make.Button("Balls", view.transform, view, nameof(UIMainMenuView.OnTouchBallButton));
            Make.Button("Settings", view.transform, view, nameof(UIMainMenuView.OnTouchSettingButton));
            Make.Button("Rating", view.transform, view, nameof(UIMainMenuView.OnTouchRatingButton));
            Make.Button("MoreGames", view.transform, view, nameof(UIMainMenuView.OnTouchMoreGameButton));
        }
    }
}
