/*
 * Handles the pause menu's buttons. Resume hides the menu and restores time, and Retry reloads the
 * current scene. Restart and MainMenu also reset the GameManager's timer, lock flags and
 * checkpoint, and Quit exits the application. Start freezes time, and each button plays the click
 * sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public GameObject OBJPauseMenu;
    private GameManager gm;

    private void Start()
    {
        // Start runs only the first time this object is enabled, so later openings rely on
        // Movement setting the time scale to 0.
        Time.timeScale = 0;
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
    }

    //Resume
    public void Resume()
    {
        SoundManager.PlaySound("MBC");
        OBJPauseMenu.SetActive(false);
        Time.timeScale = 1;
    }

    //Retry
    public void Retry()
    {
        SoundManager.PlaySound("MBC");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        OBJPauseMenu.SetActive(false);
        gm.LevelFinished = false;
        Time.timeScale = 1;
    }

    //Restart
    public void Restart()
    {
        SoundManager.PlaySound("MBC");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        OBJPauseMenu.SetActive(false);
        gm.LevelFinished = false;
        Time.timeScale = 1;
        gm.GameTime = 0;
        gm.RedLOpen = false;
        gm.BlueLOpen = false;
        gm.GreenLOpen = false;
        gm.GoldLOpen = false;
        gm.lastCheckPointPos = new Vector2(0, 0);
    }

    //Main Menu
    public void MainMenu()
    {
        SoundManager.PlaySound("MBC");
        SceneManager.LoadScene("MainMenu");
        gm.LevelFinished = false;
        gm.GameTime = 0;
        gm.RedLOpen = false;
        gm.BlueLOpen = false;
        gm.GreenLOpen = false;
        gm.GoldLOpen = false;
        gm.lastCheckPointPos = new Vector2(0, 0);
    }

    //Quit
    public void Quit()
    {
        SoundManager.PlaySound("MBC");
        Application.Quit();
    }
}
