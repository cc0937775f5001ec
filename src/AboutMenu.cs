/*
 * Back plays a click, hides the AMenu panel and shows the MainMenu panel again.
 */
using UnityEngine;

public class AboutMenu : MonoBehaviour
{
    public GameObject MainMenu;
    public GameObject AMenu;

    public void Back()
    {
        SoundManager.PlaySound("MBC");
        AMenu.SetActive(false);
        MainMenu.SetActive(true);
    }
}
