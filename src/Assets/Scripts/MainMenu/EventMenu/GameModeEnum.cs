// Value stored under PlayerPrefsConstants.GAME_MODE (index into LevelData.Modes)
public enum GameModeEnum
{
    Gymkhana = 1
}
