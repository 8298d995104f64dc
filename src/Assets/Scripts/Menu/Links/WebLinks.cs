/*
 * Menu link handlers: each public no-argument method opens one fixed external page through
 * Application.OpenURL, which hands the address to the system's default browser or handler app.
 * Having no parameters lets each method be picked as a UnityEvent target, such as a Button's
 * OnClick.
 */
using UnityEngine;

public class WebLinks : MonoBehaviour
{
	public void GoToDiscord()
    {
        Application.OpenURL("https://discordapp.com/invite/example");
    }

	public void GoToTwitter()
	{
		Application.OpenURL("https://twitter.com/selronex");
	}

	public void GoToInstagram()
	{
		Application.OpenURL("https://www.instagram.com/selronex/");
	}

	public void GoToSubreddit()
	{
		Application.OpenURL("https://www.reddit.com/r/artofrally/");
	}

    public void GoToYoutube()
	{
		Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
	}

	public void GoToSelronexWebsite()
	{
		Application.OpenURL("http://selronex.com/");
	}

    public void GoToArtOfRallyEGS()
    {
		Application.OpenURL("https://www.gog.com/game/art_of_rally");
    }
}
