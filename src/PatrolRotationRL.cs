/*
 * Swings the object between z angles of 90 and -90 on a repeating timer, pausing while a player is
 * inside its trigger or after a tagged bullet hits it. Update runs Patrolling each frame, and the
 * physics callbacks only set isPatrolling, which Patrolling reads.
 */
using UnityEngine;

public class PatrolRotationRL : MonoBehaviour
{
    public float Distance = 3;
    private float TimeToGoBack;
    private float TriggerTimer;
    bool isPatrolling = true;
    // Start is called before the first frame update
    void Start()
    {
        isPatrolling = true;
        TimeToGoBack = 0;
        TriggerTimer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        Patrolling();
    }
    void Patrolling() //Do the Patrolling Right to Left
    {
        if (isPatrolling == true)
        {
            
            
            TimeToGoBack += Time.deltaTime;


            // Distance is read as seconds per phase: with 3, seconds 3 to 6 face -90, then both
            // timers reset.
            if (TimeToGoBack >= Distance)
            {
                transform.eulerAngles = new Vector3(0, 0, -90);
                TriggerTimer += Time.deltaTime;

                if (TriggerTimer >=Distance)
                {
                    TimeToGoBack = 0;
                    TriggerTimer = 0;
                }
            }

            if (TimeToGoBack <= Distance)
            {
                transform.eulerAngles = new Vector3(0, 0, 90);
            }
        }

        // Reset timers make a resumed patrol restart at the 90 degree phase; the rotation is left
        // where it stopped.
        if (isPatrolling == false)
        {
            TimeToGoBack = 0;
            TriggerTimer = 0;
        }
    }


    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "NBullet")
        {
            isPatrolling = false;
        }

        if (col.gameObject.tag == "SBullet")
        {

            isPatrolling = false;
        }
    }

    void OnTriggerEnter2D(Collider2D trig) //Look For Target
    {
        if (trig.gameObject.tag == "Player")
        {
            isPatrolling = false;
        }
    }

    void OnTriggerExit2D(Collider2D trig) //Look For Target
    {
        if (trig.gameObject.tag == "Player")
        {
            isPatrolling = true;
        }
    }
}
