/*
 * Turns an object smoothly around the z axis to face the Player each physics step while following.
 * Following starts when the Player enters its trigger, which also re-captures the target, or when
 * an NBullet or SBullet hits it, and stops when the Player leaves; BossHealth disables this
 * component while no Gen-tagged object exists.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
    public float Rotationspeed = 0;
    public float rotationModifier;
    private bool isFollowing;
    private Transform target;
    private void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }
    private void FixedUpdate()
    {
        ERotation();
    }
    private void ERotation()
    {
        if (isFollowing == true && target != null) 
        {
            Vector3 vectorToTarget = target.transform.position - transform.position;
            float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg - rotationModifier;
            Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);

            // Slerp factor is deltaTime × Rotationspeed, e.g. 0.02 × 5 = 0.1, closing a tenth of
            // the remaining angle per step.
            transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * Rotationspeed);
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
    private void OnTriggerEnter2D(Collider2D trig)
    {
        if (trig.gameObject.tag == "Player")
        {
            target = trig.transform;
            isFollowing = true;
        }
    }
    private void OnTriggerExit2D(Collider2D trig)
    {
        if (trig.gameObject.tag == "Player")
        {
            isFollowing = false;
        }
    }
}
