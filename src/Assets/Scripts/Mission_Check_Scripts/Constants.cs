public static class Constants
{
    // World numbers (MissionChecker.WORLD_CONSTANT)
    public const int WORLD_1_CONSTANT = 1;
    public const int WORLD_2_CONSTANT = 2;
    public const int WORLD_3_CONSTANT = 3;
    public const int WORLD_4_CONSTANT = 4;
    public const int WORLD_5_CONSTANT = 5;
}
