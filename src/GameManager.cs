using UnityEngine;
using TMPro;

/// <summary>
/// Progress that lives through scene loads: game time, opened locks and the last checkpoint.
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager instance;
    public bool LevelFinished;
    public float GameTime;
    public TMP_Text GameTimeTXT;
    public bool RedLOpen;
    public bool BlueLOpen;
    public bool GreenLOpen;
    public bool GoldLOpen;
    public Vector2 lastCheckPointPos;

    void Awake()
    {
        // The first GameManager is kept through scene loads. The one in a reloaded scene removes
        // itself, so Retry keeps the progress.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    void Update()
    {
        // Scaled time, so it stands still while paused and once the level is won.
        if (LevelFinished == false)
        {
            GameTime += Time.deltaTime;
        }
    }
}
