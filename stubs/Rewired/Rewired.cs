// Stand-in for the Rewired input library: players whose action states (buttons and axes) the host or a test sets,
// joysticks the host connects (raising the connect event; their vibration is recorded), and controller maps whose
// loading and enabling is recorded so a test can see which layout is active. Input is not filtered by maps.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public enum ControllerType
    {
        Keyboard,
        Joystick
    }

    public class Controller
    {
        public Controller(int id, string name, string hardwareName, ControllerType type)
        {
            this.id = id;
            this.name = name;
            this.hardwareName = hardwareName;
            this.type = type;
        }

        public int id { get; private set; }
        public string name { get; private set; }
        public string hardwareName { get; private set; }
        public ControllerType type { get; private set; }
    }

    public class Joystick : Controller
    {
        public Joystick(int id, string name, string hardwareName = null, bool supportsVibration = true, Guid hardwareTypeGuid = default(Guid))
            : base(id, name, hardwareName ?? name, ControllerType.Joystick)
        {
            this.supportsVibration = supportsVibration;
            this.hardwareTypeGuid = hardwareTypeGuid;
        }

        public Guid hardwareTypeGuid { get; private set; }
        public bool supportsVibration { get; private set; }

        // Stand-in only: the motor levels last set (0..1).
        public float leftMotorLevel { get; private set; }
        public float rightMotorLevel { get; private set; }

        public void SetVibration(float leftMotorValue, float rightMotorValue)
        {
            if (!supportsVibration)
            {
                return;
            }
            leftMotorLevel = Math.Clamp(leftMotorValue, 0f, 1f);
            rightMotorLevel = Math.Clamp(rightMotorValue, 0f, 1f);
        }

        public void StopVibration()
        {
            leftMotorLevel = 0f;
            rightMotorLevel = 0f;
        }
    }

    public class ControllerStatusChangedEventArgs : EventArgs
    {
        internal ControllerStatusChangedEventArgs()
        {
        }
    }

    // One controller map a player loaded, as LoadMap was asked for it.
    public class ControllerMap
    {
        public ControllerType controllerType { get; internal set; }
        public int controllerId { get; internal set; }
        public int categoryId { get; internal set; }
        public int layoutId { get; internal set; }
        public bool enabled { get; internal set; }

        public override string ToString()
        {
            return controllerType + " " + controllerId + " category " + categoryId + " layout " + layoutId + (enabled ? " (enabled)" : " (disabled)");
        }
    }

    public class Player
    {
        // An action's state; a button is an action whose value is 0 or 1, as in Rewired.
        private class ActionState
        {
            public float value;
            public int pressFrame;
            public int downFrame = -1;
        }

        private readonly Dictionary<string, ActionState> actions = new Dictionary<string, ActionState>();

        internal Player()
        {
            controllers = new ControllerHelper();
        }

        public ControllerHelper controllers { get; private set; }

        public float GetAxis(string actionName)
        {
            ActionState state;
            return actions.TryGetValue(actionName, out state) ? state.value : 0f;
        }

        public bool GetButton(string actionName)
        {
            return GetAxis(actionName) != 0f;
        }

        // True in the one frame the action went down: the first frame that asks for it, the one it was set in or the next.
        public bool GetButtonDown(string actionName)
        {
            ActionState state;
            return actions.TryGetValue(actionName, out state) && IsDown(state);
        }

        public bool GetAnyButtonDown()
        {
            bool any = false;
            foreach (ActionState state in actions.Values)
            {
                any |= IsDown(state);
            }
            return any;
        }

        // Stand-in only: press or release a button action.
        public void SetButton(string actionName, bool pressed)
        {
            SetAxis(actionName, pressed ? 1f : 0f);
        }

        // Stand-in only: set an axis action's value (-1..1); going from 0 to non-zero counts as a press.
        public void SetAxis(string actionName, float value)
        {
            ActionState state;
            if (!actions.TryGetValue(actionName, out state))
            {
                state = new ActionState();
                actions[actionName] = state;
            }
            if (state.value == 0f && value != 0f)
            {
                state.pressFrame = Time.frameCount;
                state.downFrame = -1;
            }
            state.value = Math.Clamp(value, -1f, 1f);
        }

        private static bool IsDown(ActionState state)
        {
            if (state.value == 0f)
            {
                return false;
            }
            int frame = Time.frameCount;
            if (state.downFrame < 0 && frame <= state.pressFrame + 1)
            {
                state.downFrame = frame;
            }
            return state.downFrame == frame;
        }

        public class ControllerHelper
        {
            internal readonly List<Joystick> joysticks = new List<Joystick>();

            internal ControllerHelper()
            {
                maps = new MapHelper();
            }

            public IList<Joystick> Joysticks
            {
                get { return joysticks.AsReadOnly(); }
            }

            public MapHelper maps { get; private set; }

            public class MapHelper
            {
                private readonly List<ControllerMap> loaded = new List<ControllerMap>();

                internal MapHelper()
                {
                }

                // Stand-in only: the maps loaded so far, in load order.
                public IList<ControllerMap> loadedMaps
                {
                    get { return loaded.AsReadOnly(); }
                }

                // Loading a map again for the same controller, category and layout replaces it.
                public void LoadMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId, bool startEnabled)
                {
                    loaded.RemoveAll(m => m.controllerType == controllerType && m.controllerId == controllerId
                        && m.categoryId == categoryId && m.layoutId == layoutId);
                    loaded.Add(new ControllerMap
                    {
                        controllerType = controllerType,
                        controllerId = controllerId,
                        categoryId = categoryId,
                        layoutId = layoutId,
                        enabled = startEnabled
                    });
                }

                public void SetMapsEnabled(bool state, int categoryId)
                {
                    foreach (ControllerMap map in loaded)
                    {
                        if (map.categoryId == categoryId)
                        {
                            map.enabled = state;
                        }
                    }
                }

                public void SetAllMapsEnabled(bool state)
                {
                    foreach (ControllerMap map in loaded)
                    {
                        map.enabled = state;
                    }
                }
            }
        }
    }

    public static class ReInput
    {
        private static readonly List<Joystick> joysticks = new List<Joystick>();
        private static readonly Dictionary<int, Player> playerList = new Dictionary<int, Player>();

        public static PlayerHelper players { get; } = new PlayerHelper();
        public static ControllerHelper controllers { get; } = new ControllerHelper();

        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
        // The game listens for it; nothing here unplugs a joystick, so nothing raises it.
#pragma warning disable CS0067
        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;
#pragma warning restore CS0067

        // Stand-in only: plug in a joystick; it is assigned to the given player and ControllerConnectedEvent is raised.
        public static void ConnectJoystick(Joystick joystick, int playerId = 0)
        {
            if (joysticks.Contains(joystick))
            {
                return;
            }
            joysticks.Add(joystick);
            players.GetPlayer(playerId).controllers.joysticks.Add(joystick);
            if (ControllerConnectedEvent != null)
            {
                ControllerConnectedEvent(new ControllerStatusChangedEventArgs());
            }
        }

        // Stand-in only: forget all players (their input and maps) and joysticks; event subscribers stay.
        public static void Reset()
        {
            joysticks.Clear();
            playerList.Clear();
        }

        public sealed class PlayerHelper
        {
            internal PlayerHelper()
            {
            }

            // Players are made on first use, one per id.
            public Player GetPlayer(int playerId)
            {
                if (playerId < 0)
                {
                    return null;
                }
                Player player;
                if (!playerList.TryGetValue(playerId, out player))
                {
                    player = new Player();
                    playerList[playerId] = player;
                }
                return player;
            }
        }

        public sealed class ControllerHelper
        {
            internal ControllerHelper()
            {
            }

            public int joystickCount
            {
                get { return joysticks.Count; }
            }

            public IList<Joystick> Joysticks
            {
                get { return joysticks.AsReadOnly(); }
            }

            public bool IsControllerAssigned(ControllerType controllerType, Controller controller)
            {
                if (controller == null || controller.type != controllerType)
                {
                    return false;
                }
                foreach (Player player in playerList.Values)
                {
                    if (controller is Joystick && player.controllers.joysticks.Contains((Joystick)controller))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}

namespace Rewired.ControllerExtensions
{
    // Stand-in only: the project has `using Rewired.ControllerExtensions;` but calls nothing in it.
    internal static class NamespacePlaceholder
    {
    }
}

namespace Rewired.Data
{
    // Stand-in only: the project has `using Rewired.Data;` but calls nothing in it.
    internal static class NamespacePlaceholder
    {
    }
}
