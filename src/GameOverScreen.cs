/*
 * Drives the death screen's buttons, and time is frozen when it starts. Every button plays the
 * click sound. Retry reloads the current scene and keeps the GameManager's timer, lock flags and
 * checkpoint. Restart and MainMenu clear all three, and MainMenu loads the scene named MainMenu
 * instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverScreen : MonoBehaviour
{
    public GameObject DeathScreen;
    private GameManager gm;

    private void Start()
    {
        Time.timeScale = 0;
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
    }

    //Retry
    public void Retry()
    {
        SoundManager.PlaySound("MBC");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        // These steps run after the load is requested; LoadScene completes in the next frame, so
        // this object and gm are still usable here.
        DeathScreen.SetActive(false);
        gm.LevelFinished = false;
        Time.timeScale = 1;
    }

    //Restart
    public void Restart()
    {
        SoundManager.PlaySound("MBC");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        DeathScreen.SetActive(false);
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
