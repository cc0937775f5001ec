using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerPos : MonoBehaviour
{
    private GameManager gm;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
        // Spawns at the last checkpoint reached. The Vector2 is widened with z set to 0, and the
        // scene needs an object tagged GM.
        transform.position = gm.lastCheckPointPos;
    }
}
