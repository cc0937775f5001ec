/*
 * Fires the Missle prefab from FireZone with an impulse of 20 along its up axis, plus a gun smoke
 * effect, at most once every 2 seconds while armed. It becomes armed when the Player enters its
 * trigger or an NBullet or SBullet collides with it, and disarms when the Player leaves the
 * trigger. BossHealth disables this component while no Gen-tagged object exists.
 */
using UnityEngine;

public class BossAttack : MonoBehaviour
{
    Rigidbody2D rb;
    public GameObject Missle;
    public GameObject GunSmokeP;
    public Transform FireZone;
    public Transform GunSmoke;
    private bool isNear;
    private float bulletSpeed = 20f;
    private float NextFire;
    void Start()
    {
        NextFire = 0f;
        rb = GetComponent<Rigidbody2D>();

    }
    private void Update()
    {
        // The timer runs even while disarmed and resets only on a shot, so the first shot after
        // arming can come at once.
        NextFire += Time.deltaTime;
        Fire();
    }
    private void Fire()
    {
        if (isNear == true && NextFire > 2f)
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
