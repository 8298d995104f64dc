/// <summary>
/// Standard mission.
/// Please see Mission.cs
/// </summary>
public class StandardMission : Mission {
	
	/// <summary>
	/// Adds nothing to Mission beyond being a concrete, constructible type.
	/// </summary>
	public StandardMission (string playerPrefsKey, int playerPrefsValue) : base(playerPrefsKey, playerPrefsValue) {
		
	}
}
