/*
 * Moves the object back and forth along its local up axis on a repeating timer, halting while a
 * player stays in its trigger, after a tagged bullet hits it, and while avoidLavaFront reports a
 * hazard near. Update calls Patrolling each frame; the physics callbacks only set isPatrolling.
 */
using UnityEngine;

public class PatrolUD : MonoBehaviour
{
    public float UpSpeed = 3;
    public float DownSpeed = -3;

    public float Distance = 3;
    private float TimeToGoBack;
    private float TriggerTimer;
    bool isPatrolling = true;

    public AvoidHazard avoidLavaBack;
    public AvoidHazard avoidLavaFront;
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
    void Patrolling() //Do the standard Patrolling for enemies
    {
        if (isPatrolling == true)
        {
            
            
            TimeToGoBack += Time.deltaTime;


            // Return phase: with Distance 3 and UpSpeed 3 it moves about 9 units over 3 seconds.
            // While a hazard is near, TriggerTimer stops but TimeToGoBack keeps rising, so this
            // phase lasts until the hazard clears.
            if (TimeToGoBack >= Distance && avoidLavaFront.HazardNear == false)
            {
                transform.Translate(Vector2.up * UpSpeed * Time.deltaTime);
                TriggerTimer += Time.deltaTime;

                if (TriggerTimer >=Distance)
                {
                    TimeToGoBack = 0;
                    TriggerTimer = 0;
                }
            }

            // With the default DownSpeed of -3 this first phase moves toward local down.
            if (TimeToGoBack <= Distance && avoidLavaFront.HazardNear == false)
            {
                transform.Translate(Vector2.up * DownSpeed * Time.deltaTime);
            }
        }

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

    void OnTriggerStay2D(Collider2D trig) //Look For Target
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
