/*
 * Start menu handlers: NewGame loads build scene 1, and CloseGame quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScenesUI : MonoBehaviour {

    public void NewGame()
    {
        SceneManager.LoadScene(1);
    }
    public void LoadGame()
    {

    }
    public void CloseGame()
    {
        Application.Quit();
    }
}
