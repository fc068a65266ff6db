/// <summary>
/// The screens MenuManager moves between; OnChangeMenu notes carry the one left and the one shown.
/// </summary>
public enum Menus
{
    MainMenu,
    About,
    Score,
    Achievement,
    ChooseLevel,
    Loading,
    Game
}
