/*
 * Car picker built on Option: it lists the starting car plus cars unlocked by world progress or
 * game completion, shows only the selected car's model and saves every change. index is a position
 * in the built lists, and CarIndexList maps that position to the car id stored through
 * PlayerManager. Start builds the lists, lowers a saved choice that exceeds progress, then hides
 * every model before the base Start runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarSelectOptions : Option
{
    /// <summary>
    /// Parallel to stringList and carModels: entry i holds the car id for list position i.
    /// </summary>
    List<int> CarIndexList;
    // Models
    List<GameObject> carModels;

    public LiverySelectOptions liveryOptions;

    public override void Start()
    {
        // Read before the lists exist; ValidateUnlockedCars may lower it.
        index = SaveGame.GetInt(PlayerPrefsConstants.SELECTED_CAR, 0); 
        stringList = new List<string> ();
        CarIndexList = new List<int>();
        carModels = new List<GameObject>();

        InitCars();
        ValidateUnlockedCars();
        // Must run after InitCars because GameObject.Find only returns active objects; hiding the
        // models first would give InitCars nulls.
        DisableAllCarModels();

        // Holds the highest valid index, e.g. 3 unlocked cars give 2.
        optionListLength = stringList.Count - 1;
        base.Start ();
    }

    void DisableAllCarModels()
    {
        // All six model objects must be active here, or Find returns null and SetActive throws.
        GameObject.Find("Player_AE86_ModelOnly").SetActive(false);
        GameObject.Find("Player_Supra_ModelOnly").SetActive(false);
        GameObject.Find("Player_E30_ModelOnly").SetActive(false);
        GameObject.Find("Player_240_ModelOnly").SetActive(false);
        GameObject.Find("Player_AE71_ModelOnly").SetActive(false);
        GameObject.Find("Player_Minivan_ModelOnly").SetActive(false);
    }

    void InitCars()
    {
        CarIndexList.Add(0);
        stringList.Add(PlayerManager.GetCurrentCarString(0));
        carModels.Add(GameObject.Find("Player_AE86_ModelOnly"));
        
        // Completing the game unlocks every car; otherwise car 1 needs world 2, car 2 needs world
        // 3, and so on, with car 5 only on completion.
        if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, 0) == 1 || SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0) == 1)
        {
            CarIndexList.Add(1);
            stringList.Add(PlayerManager.GetCurrentCarString(1));
            carModels.Add(GameObject.Find("Player_Supra_ModelOnly"));
        }
        
        if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_3_IS_UNLOCKED, 0) == 1 || SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0) == 1)
        {
            CarIndexList.Add(2);
            stringList.Add(PlayerManager.GetCurrentCarString(2));
            carModels.Add(GameObject.Find("Player_E30_ModelOnly"));
        }

        if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_4_IS_UNLOCKED, 0) == 1 || SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0) == 1)
        {
            CarIndexList.Add(3);
            stringList.Add(PlayerManager.GetCurrentCarString(3));
            carModels.Add(GameObject.Find("Player_240_ModelOnly"));
        }

        if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_5_IS_UNLOCKED, 0) == 1 || SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0) == 1)
        {
            CarIndexList.Add(4);
            stringList.Add(PlayerManager.GetCurrentCarString(4));
            carModels.Add(GameObject.Find("Player_AE71_ModelOnly"));
        }
        
        if (SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0) == 1)
        {
            CarIndexList.Add(5);
            stringList.Add(PlayerManager.GetCurrentCarString(5));
            carModels.Add(GameObject.Find("Player_Minivan_ModelOnly"));
        }
    }

    private void ValidateUnlockedCars()
    {
        // Applies only before the game is completed, and the highest unlocked world sets the cap;
        // e.g. a saved index 5 with world 3 as the highest unlocked becomes 2 and is saved.
        if (SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0) == 0)
        {
            if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_5_IS_UNLOCKED, 0) == 1)
            {
                if (index > 4)
                {
                    print("FIXING EXPLOIT: player has a car they shouldn't have yet");
                    index = 4;
                    // SaveCar writes the lowered choice back and reloads colour and livery on that
                    // model.
                    SaveCar();
                }
            }
            else if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_4_IS_UNLOCKED, 0) == 1)
            {
                if (index > 3)
                {
                    print("FIXING EXPLOIT: player has a car they shouldn't have yet");
                    index = 3;
                    SaveCar();
                }
            }
            else if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_3_IS_UNLOCKED, 0) == 1)
            {
                if (index > 2)
                {
                    print("FIXING EXPLOIT: player has a car they shouldn't have yet");
                    index = 2;
                    SaveCar();
                }
            }
            else if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, 0) == 1)
            {
                if (index > 1)
                {
                    print("FIXING EXPLOIT: player has a car they shouldn't have yet");
                    index = 1;
                    SaveCar();
                }
            }
            else if (SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, 0) == 0 && index > 0)
            {
                // With no world unlocked only the first car is allowed.
                print("FIXING EXPLOIT: player has a car they shouldn't have yet");
                index = 0;
                SaveCar();
            }
        }
    }

    public override void Previous()
    {
        base.Previous();

        // Each step saves at once and tells the livery picker that the car changed.
        SaveCar();

        liveryOptions.CarChanged();
    }

    public override void Next()
    {
        base.Next();

        SaveCar();

        liveryOptions.CarChanged();
    }

    public override void UpdateOptionTextAndArrows()
    {
        foreach (GameObject car in carModels)
        {
            car.SetActive(false);
        }
        // Hides every model, then shows the one at the current position.
        carModels[index].SetActive(true);
        base.UpdateOptionTextAndArrows();
    }

    public void SaveCar()
    {
        // Livery is reset before colour and livery are reloaded onto the selected model, then the
        // mapped id is stored, e.g. position 2 with worlds 2 and 3 unlocked stores id 2.
        PlayerManager.ResetLivery();
        carModels[index].GetComponentInChildren<LoadCarColor>().Load();
        carModels[index].GetComponentInChildren<LoadLivery>().Load();
        PlayerManager.SetSelectedCar(CarIndexList[index]);
    }

    /// <summary>
    /// Left empty: the selection is stored by SaveCar on every Next, Previous or lowered choice
    /// instead.
    /// </summary>
    public override void Save()
    {

    }
}
