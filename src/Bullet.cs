/*
 * Destroys the bullet on its first collision of any kind, or once it has existed for more than 1.5
 * seconds without hitting anything.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private float BulletLife;

    void Update()
    {
        BulletLife += Time.deltaTime;
        NoContact();
    }
    void NoContact()
    {
        if (BulletLife > 1.5f)
        {
            Destroy(gameObject);
        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        Destroy(gameObject);
    }
}
