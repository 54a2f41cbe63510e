/*
 * Lives across scene loads through its Singleton base, keeping the current level and loading
 * scenes by name.
 */
using UnityEngine.SceneManagement;

public class GameManager : Singleton<GameManager>
{
    public int CurrentLevel = 1;
    public int LevelCompleted;

    public void ChangeScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
