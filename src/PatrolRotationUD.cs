/*
 * Flips the object between x angles of 180 and 0 on a repeating timer, pausing while a player is
 * inside its trigger or after a tagged bullet hits it. Update runs Patrolling each frame; the
 * physics callbacks only set isPatrolling.
 */
using UnityEngine;

public class PatrolRotationUD : MonoBehaviour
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
    void Patrolling() //Do the Patrolling Up and Down
    {
        if (isPatrolling == true)
        {
            
            
            TimeToGoBack += Time.deltaTime;


            if (TimeToGoBack >= Distance)
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
                TriggerTimer += Time.deltaTime;

                if (TriggerTimer >=Distance)
                {
                    TimeToGoBack = 0;
                    TriggerTimer = 0;
                }
            }

            // Also true in the frame where the timers were just reset, so the flip back to 180
            // happens at once; with Distance 3 this phase covers seconds 0 to 3.
            if (TimeToGoBack <= Distance)
            {
         
                transform.eulerAngles = new Vector3(180, 0, 0);
               
            }
        }

        if (isPatrolling == false)
        {
            TimeToGoBack = 0;
            TriggerTimer = 0;
        }
    }


    /// <summary>
    /// A bullet hit stops patrolling with no timer to resume it; only a player leaving the trigger
    /// turns it back on.
    /// </summary>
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
