using System.IO;
using UnityEngine;

namespace Host
{
    // The assets the scripts load through Resources, as the Unity project would hold them:
    // the six car prefabs, the EventChallengeManager prefab with the shipped challenge data, sounds and fonts.
    // Art is blank: renderers, lights and sounds hold values and draw or play nothing.
    public static class GameAssets
    {
        public static readonly string[] CarPrefabNames = { "Player_AE86", "Player_Supra", "Player_E30", "Player_240", "Player_AE71", "Player_MINIVAN" };

        static readonly string[] soundEffects =
        {
            "Audio/UI/ui_click", "Audio/UI/ui_select", "Audio/UI/ui_tap", "Audio/boom", "Audio/Bells/bell_low",
            "Audio/Bells/bell_med", "Audio/Bells/bell_high", "Audio/Bonus/bass_bump_1", "Audio/watersplash", "Audio/xpmeter",
            "Audio/Menu/mission_complete", "Audio/Bells/bell2", "Audio/Countdown/countdown_beep_low",
            "Audio/Countdown/countdown_beep_high", "Audio/UI/bass_drop_1", "Audio/tutorial_over", "Audio/stonegrinding",
            "Audio/world_unlocked", "Audio/spraypaint1", "Audio/spraypaint2", "Audio/Bonus/drift_effect",
            "Audio/Bonus/drift_multiplier_up", "Audio/Bonus/drift_multiplier_down", "Audio/carselect1", "Audio/carselect2",
            "Audio/blow_off_valve_1"
        };

        public static void Register()
        {
            Engine.Build(() =>
            {
                foreach (string name in CarPrefabNames)
                {
                    Engine.RegisterResource("Prefabs/Cars/" + name, Car(name));
                }
                Engine.RegisterResource("EventChallenges/EventChallengeManager", EventChallengeManagerPrefab());
                // PlayerCollider puts the sparks of a scrape where the car hits.
                Engine.RegisterResource("Prefabs/CarEffects/ScrapeSparks", Particles("ScrapeSparks"));
            });
            foreach (string path in soundEffects)
            {
                Engine.RegisterResource(path, new AudioClip { name = path.Substring(path.LastIndexOf('/') + 1), length = 1f });
            }
            Engine.RegisterResource("Fonts/BebasNeue", new Font { name = "BebasNeue" });
        }

        static GameObject Car(string name)
        {
            GameObject car = new GameObject(name);
            car.tag = "Player";
            car.AddComponent<Rigidbody>();
            car.AddComponent<CarDynamics>();
            car.AddComponent<Drivetrain>();
            car.AddComponent<AxisCarController>();
            // Airtime in free roam, the camera's high-pass filter in the air and the arrow keys' roll and pitch.
            car.AddComponent<AirborneController>();
            Axles axles = car.AddComponent<Axles>();

            car.AddComponent<PlayerCollider>();

            GameObject body = Build.At("Body", car);
            body.tag = "Car";
            body.AddComponent<BoxCollider>();
            // The car's colliders as PlayerCollider and the obstacles tell them apart: the body and the side walls.
            foreach (string collider in new[] { "Collider", "ColliderWall" })
            {
                Build.Add<BoxCollider>("Body/" + collider, car).tag = "Car";
            }
            string[] wheels = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };
            axles.allWheels = new Wheel[wheels.Length];
            for (int i = 0; i < wheels.Length; i++)
            {
                axles.allWheels[i] = Build.Add<Wheel>("Body/Wheels/" + wheels[i], car);
                Build.Add<TrailRenderer>("Body/Wheels/" + wheels[i] + "/Skidmarks", car);
            }

            Build.At("CameraTarget", car).transform.localPosition = new Vector3(0f, 1.5f, -4f);
            Build.Add<LoadLivery>("Liveries", car);
            for (int i = 0; i < 4; i++)
            {
                Build.Add<MeshRenderer>("Liveries/Livery" + i, car);
            }
            Build.Add<MeshRenderer>("Mesh", car);
            Build.Add<LoadCarColor>("Mesh", car);
            GameObject engineSound = Build.At("EngineAudio", car);
            engineSound.tag = "CarAudio";
            engineSound.AddComponent<AudioSource>().playOnAwake = false;
            Build.Add<Light>("Headlights/Left", car);
            Build.Add<Light>("Headlights/Right", car);
            return car;
        }

        static GameObject Particles(string name)
        {
            GameObject particles = new GameObject(name);
            particles.AddComponent<ParticleSystem>();
            return particles;
        }

        static GameObject EventChallengeManagerPrefab()
        {
            GameObject manager = new GameObject("EventChallengeManager");
            EventChallengeManager component = manager.AddComponent<EventChallengeManager>();
            using (Stream data = typeof(EventChallengeManager).Assembly.GetManifestResourceStream("EventChallenges.xml"))
            using (MemoryStream bytes = new MemoryStream())
            {
                data.CopyTo(bytes);
                component.itemDefs = new TextAsset { bytes = bytes.ToArray(), name = "EventChallenges" };
            }
            return manager;
        }
    }
}
