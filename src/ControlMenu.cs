/*
 * Back plays a click, hides the CMenu panel and shows the MainMenu panel again.
 */
using UnityEngine;

public class ControlMenu : MonoBehaviour
{
    public GameObject MainMenu;
    public GameObject CMenu;

    public void Back()
    {
        SoundManager.PlaySound("MBC");
        CMenu.SetActive(false);
        MainMenu.SetActive(true);
    }
}
