/*
 * Each frame, destroys this health bar object once either its Body or Indicator reference is
 * missing or destroyed.
 */
using UnityEngine;

public class Healthbar : MonoBehaviour
{
    public Transform Body;
    public Transform Indicator;
    // Update is called once per frame
    void Update()
    {
        checkParent();
    }
    void checkParent()
    {
        if(Body == null)
        {
            Destroy(gameObject);
        }
        if(Indicator == null)
        {
            Destroy(gameObject);
        }
    }
}
