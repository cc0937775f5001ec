using UnityEngine;

/// <summary>
/// Sensor flag that is set while overlapping a Lava or Barrel trigger.
/// </summary>
public class AvoidHazard : MonoBehaviour
{
    public bool HazardNear;
    void OnTriggerEnter2D(Collider2D trig)
    {
        if (trig.gameObject.tag == "Lava")
        {
            HazardNear = true;
        }
        if (trig.gameObject.tag == "Barrel")
        {
            HazardNear = true;
        }
    }
    void OnTriggerExit2D(Collider2D trig)
    {
        if (trig.gameObject.tag == "Lava")
        {
            // Leaving any one hazard clears the flag, even if another still overlaps.
            HazardNear = false;
        }
        if (trig.gameObject.tag == "Barrel")
        {
            HazardNear = false;
        }
    }
}
