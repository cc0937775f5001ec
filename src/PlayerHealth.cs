/*
 * Tracks the player's health, which starts at 200. Each collision with an NBullet-tagged object
 * costs 10. Staying on a Medkit trigger below full health heals 50, capped at 200, and consumes
 * the kit. Both paths update the health text and the bar's fill. Once HP reaches 0 or less, Update
 * plays the explosion sound, spawns the effect, shows the death screen and destroys the player.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    private float HP = 200;
    public GameObject DeathScreen;
    public GameObject Explosion;
    public GameObject HealParticle;
    public TMP_Text HPText;
    public Image healthBar;

    private void Update()
    {
        CheckHP();
    }
    private void CheckHP()
    {
        if (HP == 0)
        {
            SoundManager.PlaySound("TankExplosion");
            Instantiate(Explosion, transform.position, transform.rotation);
            DeathScreen.SetActive(true);
            Destroy(gameObject);
        }
        else if (HP <= 0)
        {
            SoundManager.PlaySound("TankExplosion");
            Instantiate(Explosion, transform.position, transform.rotation);
            DeathScreen.SetActive(true);
            Destroy(gameObject);
        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "NBullet")
        {
            SoundManager.PlaySound("Hurt");
            HP -= 10;
            HPText.SetText("" + HP);
            // Dividing by the maximum gives the fill fraction: 150 HP fills 0.75 of the bar.
            healthBar.fillAmount = Mathf.Clamp(HP / 200, 0f, 1f);
        }
    }
    private void OnTriggerStay2D(Collider2D trig)
    {
        if (trig.gameObject.tag == "Medkit")
        {
            // At full health the kit stays in place.
            if (HP != 200 && HP <= 200)
            {
                SoundManager.PlaySound("PH");
                GameObject.Instantiate(HealParticle, transform.position, transform.rotation);
                HP += 50;
                Destroy(trig.gameObject);
                if (HP >= 200)
                {
                    HP = 200;
                }
            }
            HPText.SetText("" + HP);
            healthBar.fillAmount = Mathf.Clamp(HP / 200, 0f, 1f);
        }
    }
}
