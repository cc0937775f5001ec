/*
 * Handles the main menu buttons: each plays the click sound first, then loads the Demo scene,
 * swaps MMenu for another panel, or quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject MMenu;
    public GameObject AboutMenu;
    public GameObject ControlsMenu;

    public void Demo1()
    {
        SoundManager.PlaySound("MBC");
        SceneManager.LoadScene("Demo");
    }

    public void Controls()
    {
        SoundManager.PlaySound("MBC");
        ControlsMenu.SetActive(true);
        MMenu.SetActive(false);
    }

    public void About ()
    {
        SoundManager.PlaySound("MBC");
        AboutMenu.SetActive(true);
        MMenu.SetActive(false);
    }

    public void Quit()
    {
        SoundManager.PlaySound("MBC");
        // Application.Quit has no effect in the Unity editor, only in a built player.
        Application.Quit();
    }
}
