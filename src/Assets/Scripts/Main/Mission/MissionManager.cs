/// <summary>
/// Holds one mission manager for each of worlds 1 to 5, all created in the constructor; building
/// World_1_MissionManager, for one, loads its missions, reads saved progress and looks up scene
/// objects.
/// </summary>
public class MissionManager 
{
	private const int UNLOCKED = 1;
	private const int LOCKED = 0;

	public World_1_MissionManager world_1_MissionManager; 
	public World_2_MissionManager world_2_MissionManager; 
	public World_3_MissionManager world_3_MissionManager; 
	public World_4_MissionManager world_4_MissionManager;
	public World_5_MissionManager world_5_MissionManager;
	
	public MissionManager()
	{
		world_1_MissionManager = new World_1_MissionManager ();
		world_2_MissionManager = new World_2_MissionManager ();
		world_3_MissionManager = new World_3_MissionManager ();
		world_4_MissionManager = new World_4_MissionManager ();
		world_5_MissionManager = new World_5_MissionManager ();
	}


}
