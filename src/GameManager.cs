/*
 * Button handlers that quit the application or load a scene by name.
 */
using UnityEngine.SceneManagement;
using UnityEngine;


public class GameManager : MonoBehaviour
{
    public void exit()
    {
        Application.Quit();
    }

    public void loadMiniGame()
    {
        SceneManager.LoadScene("MemoryGame");
    }

    

    public void loadHurdleRace ()
    {
        SceneManager.LoadScene("HurdleRace");
    }


    public void load_MainMenu()
    {
        SceneManager.LoadScene("MainMenu");
        // Restoring timeScale to 1 lets the loaded menu run at normal speed even if time was
        // slowed or stopped before.
        Time.timeScale = 1f;
    }

    public void Load_Loby()
    {
        SceneManager.LoadScene("Scene_MainMenu");
    }

    public void loadSoloQuizGame()
    {
        SceneManager.LoadScene("SoloQuizScene");
    }
}
