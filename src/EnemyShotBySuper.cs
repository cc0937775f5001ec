/*
 * Destroys this object with an explosion and sound when an SBullet collides with it; other
 * collisions do nothing.
 */
using UnityEngine;

public class EnemyShotBySuper : MonoBehaviour
{
    public GameObject Explosion;
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "SBullet")
        {
            SoundManager.PlaySound("TankExplosion");
            Instantiate(Explosion, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}
