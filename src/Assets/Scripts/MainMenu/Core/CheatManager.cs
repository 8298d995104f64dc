// Cheat input hooks of the main menu and the pause screens. No code or comment of the game says what a
// cheat does, so no cheat is entered here: the hooks keep the places where menus reset and poll them.
public static class CheatManager
{
    public static void ResetMainMenuCheats()
    {
    }

    public static void UpdateMainMenuCheats()
    {
    }

    public static void ResetPauseScreenCheats()
    {
    }

    public static void UpdatePauseScreenCheats()
    {
    }
}
