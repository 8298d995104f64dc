/// <summary>
/// Donut mission.
/// Please see Mission.cs
/// </summary>
public class DonutMission : Mission {



	/// <summary>
	/// Adds nothing to Mission; the type only decides which manager list holds it.
	/// </summary>
	public DonutMission (string playerPrefsKey, int playerPrefsValue) : base(playerPrefsKey, playerPrefsValue) {
	}
}
