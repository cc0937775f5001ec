/*
 * Explodes the barrel on any collision: plays a sound, spawns the Explosion prefab at its pose,
 * then removes itself.
 */
using UnityEngine;

public class RedBarrelBehaviour : MonoBehaviour
{
    public GameObject Explosion;
    public GameObject BarrelRange;
    // Start is called before the first frame update
    void Start()
    {
        BarrelRange.GetComponent<CircleCollider2D>();
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        SoundManager.PlaySound("Explosion");
        Instantiate(Explosion, transform.position, transform.rotation);
        // Turns on BarrelRange's area collider before the barrel is destroyed.
        BarrelRange.GetComponent<CircleCollider2D>().enabled = true;
        Destroy(gameObject);
    }
}
