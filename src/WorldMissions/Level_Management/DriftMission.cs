/// <summary>
/// Drift mission.
/// Please see Mission.cs
/// </summary>
public class DriftMission : Mission {
	
	/// <summary>
	/// Adds nothing to Mission; the type only decides which manager list holds it.
	/// </summary>
	public DriftMission (string playerPrefsKey, int playerPrefsValue) : base(playerPrefsKey, playerPrefsValue) {
	}
}
