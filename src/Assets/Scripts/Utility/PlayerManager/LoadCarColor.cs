using UnityEngine;

// On a car's "Mesh" object: paints the body in one of CarColorStrings.carColors.
// A car shows the saved colour (SELECTED_COLOR) when it starts; a ghost car keeps the one its replay set.
public class LoadCarColor : MonoBehaviour
{
    // The paint of each name in CarColorStrings.carColors, in the same order.
    static readonly Color[] paints =
    {
        Color.white,
        new Color(0.1f, 0.3f, 0.8f),
        Color.gray,
        new Color(0.05f, 0.05f, 0.05f),
        new Color(1f, 0.5f, 0f),
        new Color(0.1f, 0.6f, 0.2f),
        new Color(1f, 0.85f, 0f),
        new Color(1f, 0.45f, 0.7f)
    };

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
        SetColor(SaveGame.GetInt(PlayerPrefsConstants.SELECTED_COLOR, 0));
    }

    public void LoadAndSaveRandomColor()
    {
        int color = Random.Range(0, CarColorStrings.carColors.Length);
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_COLOR, color);
        SaveGame.Save();
        SetColor(color);
    }

    public void SetColor(int color)
    {
        GetComponent<Renderer>().material.color = paints[color];
    }
}
