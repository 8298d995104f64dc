using UnityEngine;

public class MainMenuManager : MonoBehaviour
{
	/// <summary>
	/// Unity creates MonoBehaviour instances itself, so setup belongs in Awake or Start, not here.
	/// </summary>
	public MainMenuManager()
	{
	}

	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}
}
