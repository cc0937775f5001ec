/*
 * Shoots bulletP from FireZone with an impulse of 20 along its up axis, plus a gun smoke effect,
 * no more than once every 2 seconds while armed. The Player entering the trigger or an NBullet or
 * SBullet collision arms it; only the Player leaving the trigger disarms it.
 */
using UnityEngine;

public class E1TankAttack : MonoBehaviour
{
    private float bulletSpeed = 20f;
    Rigidbody2D rb;
    public GameObject bulletP;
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
        // Strictly greater than 2 s, and the timer resets only on a shot, so it keeps counting
        // while disarmed and the first shot after arming can be immediate.
        if(isNear == true && NextFire > 2f)
        {
            SoundManager.PlaySound("ShootBullet");
            Instantiate(GunSmokeP, GunSmoke.position, GunSmoke.rotation);
            GameObject bullet = Instantiate(bulletP, FireZone.position, FireZone.rotation);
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
