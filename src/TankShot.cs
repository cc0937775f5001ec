/*
 * Fires the player's shots. A left click spawns a normal bullet once more than 0.8 seconds of game
 * time have passed since the last one. Holding right click charges a super shot whose strength
 * depends on hold time at release, and it fills a charge bar over three seconds while keeping the
 * normal-fire timer at zero. Each shot spawns smoke and pushes the bullet's rigidbody along
 * FireZone's up with an impulse.
 */
using UnityEngine;
using UnityEngine.UI;

public class TankShot : MonoBehaviour
{
    private Rigidbody2D rb;
    public GameObject bulletP;
    public GameObject bulletHalfS;
    public GameObject bulletS;
    public Transform FireZone;
    private float HeldDown;
    private bool isHeld;
    private float HalfChargedSuperBulletSpeed = 30f;
    private float superBulletSpeed = 40f;
    private float bulletSpeed = 20f;
    private float HalfwayBulletCharge = 1.5f, BulletCharge = 3f;
    public GameObject GunSmokeP;
    public Transform GunSmoke;
    public GameObject ChargeUI;
    public Image ChargeBar;
    private bool isCharged;
    private bool isCharging;
    private float TimeTillCharged;
    /// <summary>
    /// Seconds since the last normal shot; Update adds frame time, and firing or charging sets it
    /// back to 0.
    /// </summary>
    private float NextFire;

    private void Start()
    {
        NextFire = 0;
        rb = GetComponent<Rigidbody2D>();
    }
    private void Update()
    {
        NextFire += Time.deltaTime;
        Fire();
        SuperFire();
    }
    private void Fire()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0) && NextFire > 0.8f)
        {
            SoundManager.PlaySound("ShootBullet");
            Instantiate(GunSmokeP, GunSmoke.position, GunSmoke.rotation);
            GameObject bullet = Instantiate(bulletP, FireZone.position, FireZone.rotation);
            Rigidbody2D b = bullet.GetComponent<Rigidbody2D>();
            b.AddForce(FireZone.up * bulletSpeed, ForceMode2D.Impulse);
            NextFire = 0;
        }
    }
    private void SuperFire()
    {
        if (Input.GetKey(KeyCode.Mouse1))
        {
            if (Input.GetKeyDown(KeyCode.Mouse1))
            {
                // GetKeyDown is true only on the press frame, so the charging sound starts once
                // per hold.
                SoundManager.PlaySound("Charging");
            }
            NextFire = 0;
            // HeldDown drives the bar and the release choice, while TimeTillCharged sets
            // isCharged; both grow by the same amount and are cleared together.
            HeldDown += Time.deltaTime;
            TimeTillCharged += Time.deltaTime;
            isHeld = true;
            if (isHeld == true)
            {
                isCharging = true;
            }
            if (isCharging == true && isCharged == false)
            {
                ChargeUI.SetActive(true);
                // Holding for 1.5 of the 3 seconds fills half the bar.
                ChargeBar.fillAmount = Mathf.Clamp(HeldDown / BulletCharge, 0f, 1f);
            }
            if (TimeTillCharged >= BulletCharge)
            {
                isCharged = true;
            }
        }
        if (Input.GetKeyUp(KeyCode.Mouse1))
        {
            SoundManager.StopSound("Charging");
            ChargeUI.SetActive(false);
            isCharging = false;
            isCharged = false;
            // Release picks the shot: a hold over 3 seconds fires the full super bullet at force
            // 40, a hold over 1.5 fires the half-charged one at 30, and shorter holds fire
            // nothing.
            if (HeldDown > BulletCharge)
            {
                SoundManager.PlaySound("SuperShot");
                Instantiate(GunSmokeP, GunSmoke.position, GunSmoke.rotation);
                GameObject bullet = Instantiate(bulletS, FireZone.position, FireZone.rotation);
                Rigidbody2D b = bullet.GetComponent<Rigidbody2D>();
                b.AddForce(FireZone.up * superBulletSpeed, ForceMode2D.Impulse);
            }
            else if (HeldDown > HalfwayBulletCharge && isCharged == false)
            {
                SoundManager.PlaySound("SuperShot");
                Instantiate(GunSmokeP, GunSmoke.position, GunSmoke.rotation);
                GameObject bullet = Instantiate(bulletHalfS, FireZone.position, FireZone.rotation);
                Rigidbody2D b = bullet.GetComponent<Rigidbody2D>();
                b.AddForce(FireZone.up * HalfChargedSuperBulletSpeed, ForceMode2D.Impulse);
            }
            // Clearing the counters here starts the next hold from zero.
            HeldDown = 0;
            TimeTillCharged = 0;
            isHeld = false;
        }
        
    }
}
