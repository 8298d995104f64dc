using System;
using System.Linq;
using Rewired;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Static helper that loads Rewired controller maps for player 0, one category at a time. The
/// keyboard always gets LAYOUT_1_ID, and joysticks get the layout chosen in the saved settings.
/// </summary>
public class ControlSchemeManager
{
#region ID VARIABLES FOR CONTROLLER LAYOUTS

	public static int LAYOUT_1_ID = 0; 
	public static int LAYOUT_2_ID = 6;
	public static int LAYOUT_3_ID = 7;
	public static int LAYOUT_4_ID = 8;

	/// <summary>
	/// The saved controller-layout setting is an index into this array, not a layout id. For
	/// example, a saved value of 1 loads layout 6.
	/// </summary>
	public static int[] LayoutIDList = new int[4] { LAYOUT_1_ID, LAYOUT_2_ID, LAYOUT_3_ID, LAYOUT_4_ID };

#endregion

	// Control Maps
	private static bool bDefaultMapEnabled = false;
	/// <summary>
	/// These flags record which categories were last enabled, so that JoystickConnected can reload
	/// the same categories for a new joystick.
	/// </summary>
	private static bool bUIMapEnabled = false;
	private static bool bReplayMapEnabled = false;

    private static bool initialized = false;

	// Use this for initialization
	private static void Init()
	{
		// Every Enable method calls Init, so this guard keeps the connect and disconnect handlers
		// from being subscribed more than once.
		if (!initialized)
		{
			initialized = true;

			LogAllConnectedJoysticks();

			ReInput.ControllerConnectedEvent += JoystickConnected;
			ReInput.ControllerDisconnectedEvent += JoystickDisconnected;
		}
	}

	/// <summary>
	/// if a joystick is connected after a keyboard, automatically switch to joystick controls
	/// </summary>
	/// <param name="args"></param>
	private static void JoystickConnected(ControllerStatusChangedEventArgs args)
	{
		// Each Enable method loops over the joysticks connected at the time of the call, so
		// calling it again is what loads maps for the new joystick. Categories whose flag is false
		// are not touched.
		if (bDefaultMapEnabled)
		{
			EnableDefaultMap (true);
		}

		if (bUIMapEnabled)
		{
			EnableUIMap (true);
		}

		if (bReplayMapEnabled)
		{
			EnableReplayMap (true);
		}
	}

	private static void JoystickDisconnected(ControllerStatusChangedEventArgs args)
	{
	}

	/// <summary>
	/// Load Default Map for keyboard and any controller
	/// </summary>
	public static void EnableDefaultMap(bool enabled)
	{
		Init();

		bDefaultMapEnabled = enabled;
		
		Player player = ReInput.players.GetPlayer (0);
		
		// Disabling the whole category first means a call with false leaves it fully off, and a
		// call with true starts from a known state before the maps load.
		player.controllers.maps.SetMapsEnabled(false, RewiredCategoryName.DefaultName); // disable all from this category

		if (enabled)
		{
			Player.ControllerHelper.MapHelper map = player.controllers.maps;
			map.LoadMap(ControllerType.Keyboard, 0, RewiredCategoryName.DefaultName, LAYOUT_1_ID, true); // load keyboard map
			
			foreach (Joystick joystick in player.controllers.Joysticks) // load joysticks maps
			{
				// The saved setting must be 0 to 3 to index LayoutIDList. If nothing is saved, it
				// defaults to 0, which is layout id 0.
				map.LoadMap(ControllerType.Joystick, joystick.id, RewiredCategoryName.DefaultName, LayoutIDList[SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_CONTROLLER_LAYOUT, 0)], true);
            }
		}
	}

	/// <summary>
	/// Load UI Map for keyboard and any controller
	/// </summary>
	public static void EnableUIMap(bool enabled)
	{
		Init();
		
		bUIMapEnabled = enabled;
		
		Player player = ReInput.players.GetPlayer (0);
		
		player.controllers.maps.SetMapsEnabled(false, RewiredCategoryName.UIName); // disable all from this category
		
		if (enabled)
		{
			Player.ControllerHelper.MapHelper map = player.controllers.maps;
			map.LoadMap(ControllerType.Keyboard, 0, RewiredCategoryName.UIName, LAYOUT_1_ID, true); // load keyboard map
			
			foreach (Joystick joystick in player.controllers.Joysticks) // load joysticks maps
			{
                map.LoadMap(ControllerType.Joystick, joystick.id, RewiredCategoryName.UIName, LayoutIDList[SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_CONTROLLER_LAYOUT, 0)], true);
            }
		}
	}

	/// <summary>
	/// Load Replay Map for keyboard
	/// </summary>
	public static void EnableReplayMap(bool enabled)
	{
		Init();
		
		bReplayMapEnabled = enabled;
		
		Player player = ReInput.players.GetPlayer (0);
		
		player.controllers.maps.SetMapsEnabled(false, RewiredCategoryName.ReplayName); // disable all from this category
		
		if (enabled)
		{
			Player.ControllerHelper.MapHelper map = player.controllers.maps;
			map.LoadMap(ControllerType.Keyboard, 0, RewiredCategoryName.ReplayName, LAYOUT_1_ID, true); // load keyboard map
			
			foreach (Joystick joystick in player.controllers.Joysticks) // load joysticks maps
			{
                map.LoadMap(ControllerType.Joystick, joystick.id, RewiredCategoryName.ReplayName, LayoutIDList[SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_CONTROLLER_LAYOUT, 0)], true);
            }
		}
	}

	/// <summary>
	/// Here index is passed to LoadMap as a layout id directly, not looked up in LayoutIDList.
	/// Default and UI maps end up enabled whatever their flags say. Replay follows
	/// bReplayMapEnabled. Neither the flags nor the saved setting are changed.
	/// </summary>
	public static void LoadNewLayout(int index)
	{
		Player player = ReInput.players.GetPlayer(0);

		Player.ControllerHelper.MapHelper map = player.controllers.maps;

        // Every map in every category is turned off first, so only the maps loaded below stay
        // active.
        map.SetAllMapsEnabled(false);

        foreach (Joystick joystick in player.controllers.Joysticks) // load joysticks maps
		{
			map.LoadMap(ControllerType.Joystick, joystick.id, RewiredCategoryName.DefaultName, index, true);
			map.LoadMap(ControllerType.Joystick, joystick.id, RewiredCategoryName.UIName, index, true);
			map.LoadMap(ControllerType.Joystick, joystick.id, RewiredCategoryName.ReplayName, index, bReplayMapEnabled);
        }

        // Keyboard maps keep layout 1 whichever joystick layout is chosen.
        map.LoadMap(ControllerType.Keyboard, 0, RewiredCategoryName.DefaultName, LAYOUT_1_ID, true); // load keyboard map
        map.LoadMap(ControllerType.Keyboard, 0, RewiredCategoryName.UIName, LAYOUT_1_ID, true); // load keyboard map
        map.LoadMap(ControllerType.Keyboard, 0, RewiredCategoryName.ReplayName, LAYOUT_1_ID, bReplayMapEnabled); // load keyboard map
    }
	
	/// <summary>
	/// function used to output information about connected joysticks
	/// </summary>
	private static void LogAllConnectedJoysticks()
	{
		// Print the names of all joysticks that are connected:
		Debug.Log("Rewired found " + ReInput.controllers.joystickCount + " joysticks attached.");
		
		// Iterate through all the connected joysticks
		for(int i = 0; i < ReInput.controllers.joystickCount; i++) {
			// A hardwareTypeGuid equal to Guid.Empty is reported as an unrecognized device.
			Joystick j = ReInput.controllers.Joysticks[i];
			
			//Attribute of Joystick
			Debug.Log("[" + i + "] Joystick: " +
				j.name + "\n" +
				"Hardware Name: " + j.hardwareName + "\n" +
				"Is Recognized: " + ((j.hardwareTypeGuid != Guid.Empty) ? "Yes" : "No") + "\n" +
				"Is Assigned: " + (ReInput.controllers.IsControllerAssigned(j.type, j) ? "Yes" : "No"));
		}
	}

}
