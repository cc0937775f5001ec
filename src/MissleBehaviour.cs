using UnityEngine;

/// <summary>
/// Missile that explodes on any collision and enables its MissleRange area-damage collider.
/// </summary>
public class MissleBehaviour : MonoBehaviour
{
    public GameObject Explosion;
    public GameObject MissleRange;
    // Start is called before the first frame update
    void Start()
    {
        MissleRange.GetComponent<CircleCollider2D>();
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        SoundManager.PlaySound("Explosion");
        Instantiate(Explosion, transform.position, transform.rotation);
        // Enabling the range collider lets MissleRadius start dealing area damage and counting its
        // lifetime.
        MissleRange.GetComponent<CircleCollider2D>().enabled = true;
        // The range is a child of the missile. Unparented, it outlives the missile for its 0.5 s.
        MissleRange.transform.parent = null;
        Destroy(gameObject);
    }
}
