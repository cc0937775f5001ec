using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WinMenu : MonoBehaviour
{
    public GameObject OBJWinMenu;
    private GameManager gm;

    private void Start()
    {
        // Freezes scaled time while the win screen is showing. Restart sets it back to 1.
        Time.timeScale = 0f;
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
        gm.GameTimeTXT = GameObject.FindWithTag("PlayTime").GetComponent<TMP_Text>();
        gm.GameTimeTXT.SetText(gm.GameTime.ToString() + " Seconds");
    }

    public void Continue()
    {
        SoundManager.PlaySound("MBC");
        // Goes on to the next scene in build order as a new level. After the last comes the first.
        // Time stays frozen, as MainMenu leaves it, until the next level's CheckWin restores it,
        // so GameTime doesn't count in the main menu.
        SceneManager.LoadScene((SceneManager.GetActiveScene().buildIndex + 1) % SceneManager.sceneCountInBuildSettings);
        OBJWinMenu.SetActive(false);
        gm.LevelFinished = false;
        gm.GameTime = 0f;
        gm.RedLOpen = false;
        gm.BlueLOpen = false;
        gm.GreenLOpen = false;
        gm.GoldLOpen = false;
        gm.lastCheckPointPos = Vector2.zero;
    }

    public void Restart()
    {
        SoundManager.PlaySound("MBC");
        // LoadScene completes on the next frame, so the resets below still apply before the
        // reloaded scene's Start reads them.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        OBJWinMenu.SetActive(false);
        gm.LevelFinished = false;
        Time.timeScale = 1f;
        gm.GameTime = 0f;
        gm.RedLOpen = false;
        gm.BlueLOpen = false;
        gm.GreenLOpen = false;
        gm.GoldLOpen = false;
        // Zero makes PlayerPos spawn at the level origin instead of a checkpoint.
        gm.lastCheckPointPos = Vector2.zero;
    }

    public void MainMenu()
    {
        SoundManager.PlaySound("MBC");
        SceneManager.LoadScene("MainMenu");
        gm.LevelFinished = false;
        gm.GameTime = 0f;
        gm.RedLOpen = false;
        gm.BlueLOpen = false;
        gm.GreenLOpen = false;
        gm.GoldLOpen = false;
        gm.lastCheckPointPos = Vector2.zero;
    }

    public void Quit()
    {
        SoundManager.PlaySound("MBC");
        Application.Quit();
    }
}
