/*
 * Pause-menu button handlers: LoadGame reloads the active scene by its build index, MainMenu loads
 * build index 0, and QuitGame asks the application to close.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class InGameMenu : MonoBehaviour
{
    public void LoadGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Debug.Log("Loading game");


    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);
        Debug.Log("Going to main menu");
    }

    public void QuitGame()
    {
        Debug.Log("Quiting game");
        Application.Quit();
    }
}
