/*
 * Manages the boss's hit points, health display and death, and gates its movement, turning, attack
 * and damage on whether a Gen-tagged object exists. Each frame Update hides the UI if the player
 * is gone, destroys Boss once HP is zero or below, and searches for a generator. While none exists
 * the boss is frozen but takes bullet damage, and after 15 seconds four generator prefabs are
 * spawned; while one exists the boss acts normally and bullets do no damage.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;


public class BossHealth : MonoBehaviour
{
    public float HP = 100f;
    public float HpOfBar = 100f;
    public float NormDMG = 50f;
    public float SuperDMG;
    public float HSuperDMG;
    public GameObject Explosion;
    private Transform target;
    public GameObject HPOBJ; 
    public GameObject healthBar;
    public GameObject GenText;
    public TMP_Text HPText;
    public Image healthBarI;
    public GameObject Boss; 
    private float respawn;
    private GameObject Generator;
    public GameObject GenPrefab1;
    public GameObject GenPrefab2;
    public GameObject GenPrefab3;
    public GameObject GenPrefab4;
    public Transform Gen1Pos;
    public Transform Gen2Pos;
    public Transform Gen3Pos;
    public Transform Gen4Pos;
    public Follow Move;
    public Rotation Rotate;
    public BossAttack Attack;
    private void Start()
    {
        // Cached at start; once the Player object is destroyed, Unity's == null check on target is
        // true and PlayerStatus hides the UI.
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }
    private void Update()
    {
        PlayerStatus();
        CheckHP();
        Generators();
    }
    private void PlayerStatus()
    {
        if(target == null)
        {
            GenText.SetActive(false);
            HPOBJ.SetActive(false);
        }
    }
    private void Generators()
    {
        // Searched every frame; OnCollisionEnter2D reads the same field, so damage applies only
        // after a frame in which no Gen-tagged object was found.
        Generator = GameObject.FindWithTag("Gen");
        
        if (Generator == null)
        {
            
            respawn += Time.deltaTime;
            GenText.SetActive(true);
            Move.enabled = false;
            Rotate.enabled = false;
            Attack.enabled = false;
            // Once a Gen-tagged object is found again, the else branch resets respawn to 0 and
            // re-enables Move, Rotate and Attack.
            if(respawn > 15f)
            {
                Instantiate(GenPrefab1, Gen1Pos.position, Gen1Pos.rotation);
                Instantiate(GenPrefab2, Gen2Pos.position, Gen2Pos.rotation);
                Instantiate(GenPrefab3, Gen3Pos.position, Gen3Pos.rotation);
                Instantiate(GenPrefab4, Gen4Pos.position, Gen4Pos.rotation);
            }
        }
        else
        {
            GenText.SetActive(false);
            respawn = 0f;
            Move.enabled = true;
            Rotate.enabled = true;
            Attack.enabled = true;
        }
    }
    private void CheckHP()
    {
        // The two branches together cover any HP at or below zero, e.g. 100 minus two NormDMG hits
        // of 50 lands exactly on 0.
        if (HP == 0f)
        {
            SoundManager.PlaySound("TankExplosion");
            Instantiate(Explosion, transform.position, transform.rotation);
            GenText.SetActive(false);
            HPOBJ.SetActive(false);
            Destroy(Boss);
            
        }
        else if (HP <= 0f)
        {
            SoundManager.PlaySound("TankExplosion");
            Instantiate(Explosion, transform.position, transform.rotation);
            GenText.SetActive(false);
            HPOBJ.SetActive(false);
            Destroy(Boss);
        }
    }
    private void OnTriggerEnter2D(Collider2D trig)
    {
        if (trig.gameObject.tag == "Player")
        {
            HPOBJ.SetActive(true);
            // Shows current over maximum HP, e.g. 50/100 after one normal hit.
            HPText.SetText(HP.ToString() + "/" + HpOfBar.ToString(), true);
        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (Generator == null)
        {
            if (col.gameObject.tag == "NBullet")
            {
                HP -= NormDMG;
                SoundManager.PlaySound("Hurt");
                HPText.SetText(HP.ToString() + "/" + HpOfBar.ToString(), true);
                // Fill is HP / HpOfBar clamped to 0..1, so overkill to -20 shows an empty bar
                // rather than a negative fill.
                healthBarI.fillAmount = Mathf.Clamp((HP / HpOfBar), 0, 1f);
            }
            if (col.gameObject.tag == "SBullet")
            {
                HP -= SuperDMG;
                SoundManager.PlaySound("Hurt");
                HPText.SetText(HP.ToString() + "/" + HpOfBar.ToString(), true);
                healthBarI.fillAmount = Mathf.Clamp((HP / HpOfBar), 0, 1f);
            }
            if (col.gameObject.tag == "HSBullet")
            {
                HP -= HSuperDMG;
                SoundManager.PlaySound("Hurt");
                HPText.SetText(HP.ToString() + "/" + HpOfBar.ToString(), true);
                healthBarI.fillAmount = Mathf.Clamp((HP / HpOfBar), 0, 1f);
            }
        }
    }
}
