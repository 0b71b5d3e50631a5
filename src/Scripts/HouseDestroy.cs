/*
 * Keeps the house's child rigidbodies frozen, kinematic and without gravity, from Start until
 * DestroyHouse releases them to fall under physics.
 */
using UnityEngine;

public class HouseDestroy : MonoBehaviour
{
 
    Rigidbody[] allRBs;
    // Start is called before the first frame update

    

    void Start()
    {
        // DestroyHouse uses this array, so Start must have run first.
        allRBs = GetComponentsInChildren<Rigidbody>();
        foreach(var rb in allRBs)
        {
            rb.useGravity = false;
            rb.isKinematic = true;
        }
    }

    public void DestroyHouse()
    {
        foreach (var rb in allRBs)
        {
            rb.useGravity = true;
            rb.isKinematic = false;
        }
    }

}
