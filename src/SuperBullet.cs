/*
 * Lives at most 1.5 seconds; on collision it destroys an NBullet it hits and survives, while any
 * other collision destroys the super bullet itself.
 */
using UnityEngine;

public class SuperBullet : MonoBehaviour
{
    private float BulletLife;

    void Update()
    {
        BulletLife += Time.deltaTime;
        NoContact();
    }
    void NoContact()
    {
        if(BulletLife > 1.5f)
        {
            Destroy(gameObject);
        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "NBullet")
        {
            Destroy(col.gameObject);
        }
        else
            Destroy(gameObject);
    }
}
