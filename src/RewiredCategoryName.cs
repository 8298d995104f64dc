/// <summary>
/// Rewired map category ids (ControlSchemeManager)
/// </summary>
public static class RewiredCategoryName
{
	public const int DefaultName = 0;
	public const int UIName = 1;
	public const int ReplayName = 2;
}
