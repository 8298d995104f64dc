using UnityEngine;

// On a car's "Liveries" object: one child per livery, of which only the chosen one is shown.
// A car shows the saved livery (SELECTED_LIVERY) when it starts; a ghost car keeps the one its replay set.
public class LoadLivery : MonoBehaviour
{
    public bool isGhost;

    void Start()
    {
        if (!isGhost)
        {
            Load();
        }
    }

    public void Load()
    {
        SetLivery(SaveGame.GetInt(PlayerPrefsConstants.SELECTED_LIVERY, 0));
    }

    public void LoadAndSaveRandomLivery()
    {
        int livery = Random.Range(0, transform.childCount);
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_LIVERY, livery);
        SaveGame.Save();
        SetLivery(livery);
    }

    public void SetLivery(int livery)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == livery);
        }
    }
}
