/*
 * Each frame, turns this object about z to face the mouse, comparing both points in screen space
 * and adding rotationOffset to the Atan2 angle.
 */
using UnityEngine;

public class FollowMouse : MonoBehaviour
{
    public float rotationOffset = 0;

    void Update()
    {
        Follow();
    }
    void Follow()
    {
        Vector3 mousePos = Input.mousePosition;
        mousePos.z = 0;

        Vector3 objectPos = Camera.main.WorldToScreenPoint(transform.position);
        mousePos.x = mousePos.x - objectPos.x;
        mousePos.y = mousePos.y - objectPos.y;
        // A mouse straight above the object gives 90 degrees.
        float angle = Mathf.Atan2(mousePos.y, mousePos.x) * Mathf.Rad2Deg;

        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle + rotationOffset));
    }
}
