/*
 * Stores each level's time and stones and, on LevelSetup, activates the stones of GameManager's
 * current level.
 */
using UnityEngine;

[System.Serializable]
public class GamePlayLevel
{
    public int Time;
    public GameObject[] Stones;
}

public class GamePlayManager : MonoBehaviour
{
    public static GamePlayManager Instance;

    public GamePlayLevel[] GamePlayLevelSetup;

    void Awake()
    {
        Instance = this;
    }

    public void LevelSetup()
    {
        // Levels count from 1, so level 3 uses entry 2; a level beyond the array's length throws.
        foreach (GameObject stone in GamePlayLevelSetup[GameManager.Instance.CurrentLevel - 1].Stones)
        {
            stone.SetActive(true);
        }
    }
}
