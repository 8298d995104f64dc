/*
 * Keeps a one-way game-over flag that setGameOver raises once; Start and Update are empty.
 */
using UnityEngine;

public class TutorialLevelManager
{
    #region Member Variables

    private bool isGameOver = false;

    #endregion

    #region Member Functions

    void Start()
    {
    }

    void Update()
    {
    }

    void setGameOver()
    {
        if (!isGameOver)
        {
            isGameOver = true;
        }
    }

    #endregion
}
