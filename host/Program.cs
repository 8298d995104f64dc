using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    // Starts the game as the Unity player would: scene 0 (or the build index given), then runs frames for
    // the seconds given (default 20) and prints what happens. Exits 1 if the game logged an error.
    public static class Program
    {
        public static int Main(string[] args)
        {
            int scene = args.Length > 0 ? int.Parse(args[0]) : 0;
            float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 20f;

            SceneManager.sceneLoaded += (loaded, mode) => Console.WriteLine("== scene " + loaded.buildIndex + " loaded ==");
            GameHost.Register();
            GameHost.Open(scene);
            Engine.RunSeconds(seconds);
            Console.WriteLine("== stopped in scene " + SceneManager.GetActiveScene().buildIndex + " after " + Time.time + " s, " + Engine.Errors.Count + " errors ==");
            return Engine.Errors.Count == 0 ? 0 : 1;
        }
    }
}
