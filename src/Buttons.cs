using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu buttons shared by the menu scenes; scene 1 is the game scene.
/// </summary>
public abstract class Buttons : MonoBehaviour
{
    public abstract void levelSelection();

    public virtual void play(int levelnumber)
    {
        // LevelManager and getReward read the level saved here.
        GameStateManager._instance().currentLevel(levelnumber);
        SceneManager.LoadScene(1);
    }

    public virtual void rateUs(string url)
    {
        Application.OpenURL(url);
        GameStateManager._instance().setRate();
    }

    public virtual void QuitGame()
    {
        Application.Quit();
    }
}
