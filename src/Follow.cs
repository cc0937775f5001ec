/*
 * Moves an enemy toward the Player each physics step once it is following, as long as the relevant
 * AvoidHazard probe is clear. Following starts while the Player stays in its trigger with both
 * probes clear, or on an NBullet or SBullet hit, and stops when the Player leaves with both probes
 * clear.
 */
using UnityEngine;

public class Follow : MonoBehaviour
{
    public float ForwardSpeed;
    public float ReverseSpeed;
    public float StopDistance;
    private bool isFollowing;
  
    private Transform target;
    public AvoidHazard avoidLavaBack;
    public AvoidHazard avoidLavaFront;

    void Start()
    {
        
        // Found at start so a bullet hit can start following before the Player has entered the
        // trigger.
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }

    private void FixedUpdate()
    {
        AIMovement();
    }
    void AIMovement()
    {
        if (target == null)
        {
            return;
        }
        // Beyond StopDistance it closes in at ForwardSpeed, but only while the front probe reports
        // no hazard.
        if (Vector2.Distance(transform.position, target.position) > StopDistance && isFollowing == true && avoidLavaFront.HazardNear == false)
        {
            transform.position = Vector2.MoveTowards(transform.position, target.position, ForwardSpeed * Time.deltaTime);
        }
        // Inside StopDistance it still calls MoveTowards, at ReverseSpeed and only with the back
        // probe clear; a negative ReverseSpeed makes MoveTowards step away from the target.
        if (Vector2.Distance(transform.position, target.position) < StopDistance && isFollowing == true && avoidLavaBack.HazardNear == false)
        {
            transform.position = Vector2.MoveTowards(transform.position, target.position, ReverseSpeed * Time.deltaTime);
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "NBullet")
        {
            isFollowing = true;
        }
        if (col.gameObject.tag == "SBullet")
        {
            isFollowing = true;
        }
    }
    private void OnTriggerStay2D(Collider2D trig)
    {
        if(trig.gameObject.tag == "Player" && avoidLavaBack.HazardNear == false && avoidLavaFront.HazardNear == false)
        {
            target = trig.transform;
            isFollowing = true;
        }
    }
    private void OnTriggerExit2D(Collider2D trig)
    {
        if(avoidLavaBack.HazardNear == false && avoidLavaFront.HazardNear == false && trig.gameObject.tag == "Player")
        {
            isFollowing = false;
        }
    }
}
