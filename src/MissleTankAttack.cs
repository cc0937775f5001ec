/*
 * Shoots the Missle prefab from FireZone with an impulse of 20 along its up axis, plus a gun smoke
 * effect, no more than once every 6 seconds while armed. The Player entering the trigger or an
 * NBullet or SBullet collision arms it; only the Player leaving the trigger disarms it.
 */
using UnityEngine;

public class MissleTankAttack : MonoBehaviour
{
    private float bulletSpeed = 20f;
    Rigidbody2D rb;
    public GameObject Missle;
    public GameObject GunSmokeP;
    public Transform FireZone;
    public Transform GunSmoke;
    private bool isNear;
    private float NextFire;
    void Start()
    {
        NextFire = 0f;
        rb = GetComponent<Rigidbody2D>();

    }
    private void Update()
    {
        NextFire += Time.deltaTime;
        Fire();
    }
    private void Fire()
    {
        // With the 6 s interval, a player staying in range for 30 seconds draws about five
        // missiles; the timer keeps counting while disarmed, so the first can be immediate.
        if (isNear == true && NextFire > 6f)
        {
            SoundManager.PlaySound("ShootBullet");
            Instantiate(GunSmokeP, GunSmoke.position, GunSmoke.rotation);
            GameObject bullet = Instantiate(Missle, FireZone.position, FireZone.rotation);
            bullet.GetComponent<Rigidbody2D>().AddForce(FireZone.up * bulletSpeed, ForceMode2D.Impulse);
            NextFire = 0f;
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "NBullet")
        {
            isNear = true;
        }
        if (col.gameObject.tag == "SBullet")
        {
            isNear = true;
        }
    }
    private void OnTriggerEnter2D(Collider2D trig)
    {
        if (trig.gameObject.tag == "Player")
        {
            isNear = true;
        }
    }
    private void OnTriggerExit2D(Collider2D trig)
    {
        if (trig.gameObject.tag == "Player")
        {
            isNear = false;
        }
    }
}
