/// <summary>
/// Spin mission.
/// Please see Mission.cs
/// </summary>
public class SpinMission : Mission {



	/// <summary>
	/// Adds nothing to Mission; the type only decides which manager list holds it.
	/// </summary>
	public SpinMission(string playerPrefsKey, int playerPrefsValue) : base(playerPrefsKey, playerPrefsValue) {
	}
}
