/*
 * Homes a missile toward the Player every frame, moving at ForwardSpeed and turning smoothly to
 * face it, and blows it up with an explosion and sound on its first collision or once it has lived
 * 5 seconds.
 */
using UnityEngine;

public class MissleFollow : MonoBehaviour
{
    public float ForwardSpeed;
    private Transform target;

    private float TTD;
    public GameObject Explosion;

    public float Rotationspeed = 0;
    public float rotationModifier;
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }

    void Update()
    {
        TTD += Time.deltaTime;
        Follow();
        MissleRotation();
        DestroyAfterTime();
    }
    void Follow()
    {
        if (target != null)
        {
            transform.position = Vector2.MoveTowards(transform.position, target.position, ForwardSpeed * Time.deltaTime);
        }
    }
    private void MissleRotation()
    {
        if (target != null)
        {
            Vector3 vectorToTarget = target.transform.position - transform.position;
            // Atan2 gives the heading in degrees from the +x axis, minus rotationModifier, e.g. a
            // target straight above with a modifier of 90 gives 0.
            float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg - rotationModifier;
            Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);

            // Slerp by deltaTime × Rotationspeed turns only part of the way each frame; with the
            // default Rotationspeed of 0 it never turns.
            transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * Rotationspeed);
        }
    }
    private void DestroyAfterTime()
    {
        // The two branches together cover any TTD of 5 or more.
        if (TTD == 5f)
        {
            Destroy(gameObject);
            SoundManager.PlaySound("TankExplosion");
            Instantiate(Explosion, transform.position, transform.rotation);
        }
        else if (TTD >= 5f)
        {
            Destroy(gameObject);
            SoundManager.PlaySound("TankExplosion");
            Instantiate(Explosion, transform.position, transform.rotation);
        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        SoundManager.PlaySound("TankExplosion");
        Instantiate(Explosion, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
