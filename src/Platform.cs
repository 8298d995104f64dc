/*
 * Holds the single platform service object the game talks to, creating it on first use. Create
 * builds a "Platform" GameObject kept across scene loads, attaches a PlatformGOG component as the
 * IPlatform and initializes it so that its messages go to GameMessageDisplay.AddMessage. Get and
 * Initialized create the object lazily, while Exists only reports whether it has been made.
 */
using UnityEngine;

public class Platform
{
    private static IPlatform thePlatform = null;
    private static SystemMessage hw;

    public static bool Exists()	
	{
		if (thePlatform == null)
		{
			return false;
		}

		return true;
	}

	public static IPlatform Get()
	{
        if (thePlatform == null)
        {
            Create();
        }

        return thePlatform;
    }

    public static IPlatform Create()
	{
        Debug.Log("Creating platform...");

		if (thePlatform != null)
		{
            Debug.LogWarning("Platform already created!");
			return thePlatform;
		}

		GameObject go = new GameObject("Platform");
		// Keeps the platform component alive when scenes change, so later Get calls return this
		// same instance.
		GameObject.DontDestroyOnLoad(go);

        thePlatform = go.AddComponent<PlatformGOG>();

		if (thePlatform != null)
        {
			thePlatform.Initialize(new SystemMessage(GameMessageDisplay.AddMessage));
            Debug.Log("Platform initialized: " + thePlatform.GetType().ToString());
        }

        return thePlatform;
    }
    
    public static bool Initialized()
    {
        if (thePlatform == null)
        {
            Create();
        }

        return (thePlatform != null);
    }
}
