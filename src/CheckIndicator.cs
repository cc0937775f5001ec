using UnityEngine;

public class CheckIndicator : MonoBehaviour
{
    public Transform Indicator;
    // Update is called once per frame
    void Update()
    {
        // Unity's null check is also true for a destroyed object.
        if (Indicator == null)  //If The Indicator's destroyed, destroy as well
        {
            Destroy(gameObject);
        }
    }
}
