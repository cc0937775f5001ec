/*
 * Acts as a blast area: while its CircleCollider2D is enabled it destroys, with an explosion and
 * sound, any object tagged Indicator, EIndicator, Gen or Player entering the trigger, and it
 * destroys itself once it has been enabled for 0.5 seconds.
 */
using UnityEngine;

public class MissleRadius : MonoBehaviour
{
    public GameObject Explosion;
    private float TTD;
    // Update is called once per frame
    void Update()
    {
        CheckTrig();
        DestroyAfterTime();
    }
    void CheckTrig()
    {
        // Lifetime counts only while the collider is enabled, so a disabled range waits
        // indefinitely.
        if (GetComponent<CircleCollider2D>().enabled)
        {
            TTD += Time.deltaTime;
        }
    }
    void DestroyAfterTime()
    {
        // Together the two checks cover any TTD of 0.5 or more.
        if (TTD == 0.5f)
        {
            Destroy(gameObject);
        }
        if (TTD >= 0.5f)
        {
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D trig)
    {
        if (GetComponent<CircleCollider2D>().enabled)
        {
            if (trig.gameObject.tag == "Indicator")
            {
                SoundManager.PlaySound("TankExplosion");
                Instantiate(Explosion, trig.transform.position, trig.transform.rotation);
                // Destroys the entered object, not this range, so one blast can remove several
                // targets within its 0.5 s.
                Destroy(trig.gameObject);
            }
            if (trig.gameObject.tag == "EIndicator")
            {
                SoundManager.PlaySound("TankExplosion");
                Instantiate(Explosion, trig.transform.position, trig.transform.rotation);
                Destroy(trig.gameObject);
            }
            if (trig.gameObject.tag == "Gen")
            {
                SoundManager.PlaySound("TankExplosion");
                Instantiate(Explosion, trig.transform.position, trig.transform.rotation);
                Destroy(trig.gameObject);
            }
            if (trig.gameObject.tag == "Player")
            {
                SoundManager.PlaySound("TankExplosion");
                Instantiate(Explosion, trig.transform.position, trig.transform.rotation);
                Destroy(trig.gameObject);
            }
        }

    }
}
