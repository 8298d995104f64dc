/// <summary>
/// Jump mission.
/// Please see Mission.cs
/// </summary>
public class JumpMission: Mission {
	/// <summary>
	/// Adds nothing to Mission; the type only decides which manager list holds it.
	/// </summary>
	public JumpMission (string playerPrefsKey, int playerPrefsValue) : base(playerPrefsKey, playerPrefsValue) {
	}
}
