/*
 * Shows the health bar object only while the enemy is alerted, setting its active state every
 * frame from isNear. The Player staying in the trigger or an NBullet or SBullet hit turns it on;
 * the Player leaving turns it off, but both trigger changes are ignored while either AvoidHazard
 * probe reports a hazard.
 */
using UnityEngine;

public class VanishingHP : MonoBehaviour
{
    public GameObject HealthBar;

    private bool isNear;
    public AvoidHazard avoidLavaBack;
    public AvoidHazard avoidLavaFront;

    // Update is called once per frame
    void Update()
    {
        PlayerIsNear();
    }
    void PlayerIsNear()
    {
        
        if(isNear == false)
        {
            HealthBar.SetActive(false);
        }
        if(isNear == true)
        {
            HealthBar.SetActive(true);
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
    private void OnTriggerStay2D(Collider2D trig)
    {
        if (avoidLavaBack.HazardNear == false && avoidLavaFront.HazardNear == false && trig.gameObject.tag == "Player")
        {
            isNear = true;
        }
    }
    private void OnTriggerExit2D(Collider2D trig)
    {
        if (avoidLavaBack.HazardNear == false && avoidLavaFront.HazardNear == false && trig.gameObject.tag == "Player")
        {
            isNear = false;
        }
    }
}
