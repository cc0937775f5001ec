/*
 * Applies damage to an enemy from NBullet, SBullet and HSBullet collisions, scales its health
 * bar's x to match, and each frame destroys the enemy with an explosion and sound once HP is zero
 * or below.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public float HP = 100f;
    public float HpOfBar = 100f;
    public float NormDMG = 50f;
    public float SuperDMG;
    public float HSuperDMG;
    public GameObject Explosion;
    public GameObject healthBar;
    void Update()
    {
        CheckHP();    
    }
    private void CheckHP()
    {
        // The two branches together cover HP at or below zero, e.g. 100 minus 50 minus 50 reaches
        // exactly 0.
        if (HP == 0f)
        {
            SoundManager.PlaySound("TankExplosion");
            Instantiate(Explosion, transform.position, transform.rotation);
            Destroy(gameObject);
        }
        else if (HP <= 0f)
        {
            SoundManager.PlaySound("TankExplosion");
            Instantiate(Explosion, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "NBullet")
        {
            HP -= NormDMG;
            SoundManager.PlaySound("Hurt");
            // X scale is HP / HpOfBar without clamping, e.g. 50/100 gives 0.5; overkill to -20
            // gives -0.2 until CheckHP destroys the enemy in the next Update.
            healthBar.transform.localScale = new Vector3(HP / HpOfBar, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
        }
        if (col.gameObject.tag == "SBullet")
        {
            HP -= SuperDMG;
            SoundManager.PlaySound("Hurt");
            healthBar.transform.localScale = new Vector3(HP / HpOfBar, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
        }
        if (col.gameObject.tag == "HSBullet")
        {
            HP -= HSuperDMG;
            SoundManager.PlaySound("Hurt");
            healthBar.transform.localScale = new Vector3(HP / HpOfBar, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
        }
    }
}
