/*
 * Tracks overlap with triggers tagged Lava or Barrel and keeps HazardNear true while at least one
 * overlaps; Follow, PatrolRL and VanishingHP read the flag to hold back.
 */
using UnityEngine;

public class AvoidHazard : MonoBehaviour
{
    public bool HazardNear;
    /// <summary>
    /// Counts overlapping hazards, so entering two and then leaving one keeps HazardNear true.
    /// </summary>
    private int hazardCount;
    void OnTriggerEnter2D(Collider2D trig)
    {
        if (trig.gameObject.tag == "Lava")
        {
            hazardCount++;
            HazardNear = true;
        }
        if (trig.gameObject.tag == "Barrel")
        {
            hazardCount++;
            HazardNear = true;
        }
    }
    void OnTriggerExit2D(Collider2D trig)
    {
        if (trig.gameObject.tag == "Lava")
        {
            // The flag clears once the last overlapping hazard is left.
            hazardCount--;
            HazardNear = hazardCount > 0;
        }
        if (trig.gameObject.tag == "Barrel")
        {
            hazardCount--;
            HazardNear = hazardCount > 0;
        }
    }
}
