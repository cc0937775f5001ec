/*
 * Moves an enemy back and forth on its local x axis: about Distance seconds at Leftspeed, then
 * about Distance seconds at Rightspeed, repeating. Patrol stops while the Player stays in the
 * trigger or after an NBullet or SBullet hit, and restarts when the Player leaves; while stopped
 * both timers are held at zero, so patrol resumes with the Leftspeed leg. When the front
 * AvoidHazard probe reports a hazard nothing moves, but TimeToGoBack keeps counting.
 */
using UnityEngine;

public class PatrolRL : MonoBehaviour
{
    public float Rightspeed = 3f;
    public float Leftspeed = -3f;
    public float Distance = 3f;
    private float TimeToGoBack;
    private float TriggerTimer;
    private bool isPatrolling = true;
    public AvoidHazard avoidLavaBack;
    public AvoidHazard avoidLavaFront;
    void Start()
    {
        isPatrolling = true;
        TimeToGoBack = 0f;
        TriggerTimer = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        Patrolling();
    }
    private void Patrolling()
    {
        if (isPatrolling == true)
        {
            TimeToGoBack += Time.deltaTime;

            // With Distance 3: TimeToGoBack passes 3 after 3 s, then TriggerTimer counts another 3
            // s of Rightspeed travel before both reset to 0.
            if (TimeToGoBack >= Distance && avoidLavaFront.HazardNear == false)
            {
                transform.Translate(Vector2.right * Rightspeed * Time.deltaTime);

                TriggerTimer += Time.deltaTime;

                if (TriggerTimer >= Distance)
                {
                    TimeToGoBack = 0f;
                    TriggerTimer = 0f;
                }
            }
            if (TimeToGoBack <= Distance && avoidLavaFront.HazardNear == false)
            {
                transform.Translate(Vector2.right * Leftspeed * Time.deltaTime);
            }
        }
        if (isPatrolling == false)
        {
            TimeToGoBack = 0f;
            TriggerTimer = 0f;
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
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
    private void OnTriggerStay2D(Collider2D trig)
    {
        if (trig.gameObject.tag == "Player")
        {
            isPatrolling = false;
        }
    }
    private void OnTriggerExit2D(Collider2D trig)
    {
        if (trig.gameObject.tag == "Player")
        {
            isPatrolling = true;
        }
    }
}
