/*
 * Watches for the end of the level and handles key pickups. Each frame it checks whether any
 * object tagged Boss remains. Once none do, it freezes time, sets LevelFinished on the GameManager
 * found by the GM tag, and swaps the general text for the win menu. It also plays the pickup sound
 * and removes any of the four key-tagged objects it touches.
 */
using UnityEngine;

public class CheckWin : MonoBehaviour
{
    private bool BossIsDead;
    private Transform target;
    private GameManager gm;
    public GameObject GenText;
    
    public GameObject OBJWinMenu;

    void Start()
    {
        // Win sets the time scale to 0, so it is set back to 1 when this starts.
        Time.timeScale = 1;
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
    }
    private void Update()
    {
        checkBoss();
        Win();
    }
    void checkBoss()
    {
        if (GameObject.FindGameObjectsWithTag("Boss").Length == 0)
        {
            // BossIsDead is never cleared, so once no boss exists the win steps repeat every
            // frame.
            BossIsDead = true;
        }
    }
    void Win()
    {
        if (BossIsDead == true)
        {
            Time.timeScale = 0;
            gm.LevelFinished = true;
            GenText.SetActive(false);
            OBJWinMenu.SetActive(true);
        }
        else
        {
            gm.LevelFinished = false;
        }
    }
    private void OnTriggerEnter2D(Collider2D trig)
    {
        if (trig.gameObject.tag == "GoldKey")
        {
            SoundManager.PlaySound("PK");
            Destroy(trig.gameObject);
        }
        if (trig.gameObject.tag == "RedKey")
        {
            SoundManager.PlaySound("PK");
            Destroy(trig.gameObject);
        }
        if (trig.gameObject.tag == "BlueKey")
        {
            SoundManager.PlaySound("PK");
            Destroy(trig.gameObject);
        }
        if (trig.gameObject.tag == "GreenKey")
        {
            SoundManager.PlaySound("PK");
            Destroy(trig.gameObject);
        }
    }
}
