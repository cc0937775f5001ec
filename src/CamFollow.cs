/*
 * Each physics step, places this object at the target's position plus offset, so it trails the
 * target; with no target it stays put.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour
{
    public GameObject target;
    public Vector3 offset = new Vector3(0,0,-1);
    
    void FixedUpdate()
    {
        Follow();
    }
    void Follow()
    {
        if (target)
        {
            transform.position = new Vector3(target.transform.position.x + offset.x,
                        target.transform.position.y + offset.y, target.transform.position.z + offset.z);
        }
    }
}
