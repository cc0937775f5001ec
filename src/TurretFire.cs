using UnityEngine;

public class TurretFire : MonoBehaviour
{
    private Rigidbody2D rb;
    public GameObject bulletP;
    public GameObject GunSmokeP;
    public Transform FireZone;
    public Transform GunSmoke;
    private bool isNear;
    private float bulletSpeed = 20f;
    private float NextFire;
    // Start is called before the first frame update
    void Start()
    {
        NextFire = 0;
        rb = GetComponent<Rigidbody2D>();
     
    }

    // Update is called once per frame
    void Update()
    {
        // This counts even while idle, so a turret that has waited over 0.5 s fires the moment it
        // is triggered.
        NextFire += Time.deltaTime;
        Fire();
    }

    void Fire() //Shoot the bullets if the player is in scope and shooting speed is high enough
    {
        // At most one shot per 0.5 s, about two per second.
        if (isNear == true && NextFire > 0.5f)
        {
            SoundManager.PlaySound("ShootBullet");
            Instantiate(GunSmokeP, GunSmoke.position, GunSmoke.rotation);
            GameObject InstBullet = Instantiate(bulletP, FireZone.position, FireZone.rotation);
            Rigidbody2D InstBulletRig = InstBullet.GetComponent<Rigidbody2D>();
            // An impulse of 20 gives the bullet 20/mass units per second along FireZone's up axis.
            // The bullet prefab needs a Rigidbody2D.
            InstBulletRig.AddForce(FireZone.up * bulletSpeed, ForceMode2D.Impulse);
            NextFire = 0;
        }
    }

    /// <summary>
    /// A bullet hit switches firing on. Only a Player leaving the trigger turns it off.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col) //Trigger Bullets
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

    void OnTriggerEnter2D(Collider2D trig) //Look For Target
    {
        if (trig.gameObject.tag == "Player")
        {
            isNear = true;
        }
    }

    void OnTriggerExit2D(Collider2D trig) //Look For Target
    {
        if (trig.gameObject.tag == "Player")
        {
            isNear = false;
        }
    }
}
