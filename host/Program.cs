using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    // Starts the game as the Unity player would: scene 0 (or the build index given), then runs frames for
    // the seconds given (default 20) and prints what happens. Exits 1 if the game logged an error.
    // Without DRIFT_LEADERBOARD_URL it starts the leaderboard server stand-in on loopback for the run.
    public static class Program
    {
        public static int Main(string[] args)
        {
            int scene = args.Length > 0 ? int.Parse(args[0]) : 0;
            float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 20f;

            // Unless the setting points elsewhere, the web leaderboard is the server stand-in, started here on loopback.
            LeaderboardStandIn.LeaderboardServer server = null;
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DRIFT_LEADERBOARD_URL")))
            {
                server = new LeaderboardStandIn.LeaderboardServer(0);
                Environment.SetEnvironmentVariable("DRIFT_LEADERBOARD_URL", server.Url);
            }

            SceneManager.sceneLoaded += (loaded, mode) => Console.WriteLine("== scene " + loaded.buildIndex + " loaded ==");
            GameHost.Register();
            GameHost.Open(scene);
            Engine.RunSeconds(seconds);
            Console.WriteLine("== stopped in scene " + SceneManager.GetActiveScene().buildIndex + " after " + Time.time + " s, " + Engine.Errors.Count + " errors ==");
            if (server != null)
            {
                server.Dispose();
            }
            return Engine.Errors.Count == 0 ? 0 : 1;
        }
    }
}
