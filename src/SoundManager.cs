/*
 * Loads named audio clips from Resources on Start into static fields and keeps one shared
 * AudioSource. Other scripts can then play sounds through static calls without holding a
 * reference. PlaySound maps a short key to a clip and plays it as a one-shot, and keys not listed
 * do nothing. StopSound handles only the Charging key.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static AudioClip Hurt, Shoot, ChargingSFX, SuperShot, PickupKey,
        PickupHealth, TankExplosion, Explosion, MenuButtonClick;
    /// <summary>
    /// This is static and set in Start, so PlaySound and StopSound need this component to have
    /// started in the scene first.
    /// </summary>
    static AudioSource audioSrc;
    void Start()
    {
        Hurt = Resources.Load<AudioClip>("Hurt");
        Shoot = Resources.Load<AudioClip>("Shoot");
        ChargingSFX = Resources.Load<AudioClip>("Charging");
        SuperShot = Resources.Load<AudioClip>("SuperShot");
        PickupKey = Resources.Load<AudioClip>("PickupKey");
        PickupHealth = Resources.Load<AudioClip>("PickupHealth");
        TankExplosion = Resources.Load<AudioClip>("TankExplosion");
        Explosion = Resources.Load<AudioClip>("Explosion");
        MenuButtonClick = Resources.Load<AudioClip>("MenuButtonClick");

        audioSrc = GetComponent<AudioSource>();

    }

    public static void PlaySound(string clip)
    {
        switch (clip)
        {
            case "ShootBullet":
                audioSrc.PlayOneShot(Shoot);
                break;
            case "Charging":
                audioSrc.PlayOneShot(ChargingSFX);
                break;
            case "SuperShot":
                audioSrc.PlayOneShot(SuperShot);
                break;
            case "Hurt":
                audioSrc.PlayOneShot(Hurt);
                break;
            case "PK":
                audioSrc.PlayOneShot(PickupKey);
                break;
            case "PH":
                audioSrc.PlayOneShot(PickupHealth);
                break;
            case "TankExplosion":
                audioSrc.PlayOneShot(TankExplosion);
                break;
            case "Explosion":
                audioSrc.PlayOneShot(Explosion);
                break;
            case "MBC":
                audioSrc.PlayOneShot(MenuButtonClick);
                break;
        }
    }
    public static void StopSound(string clip)
    {
        switch (clip)
        {
            case "Charging":
                // Stop acts on the whole shared source, so it is not limited to the charging clip.
                audioSrc.Stop();
                break;
        }
    }
}
