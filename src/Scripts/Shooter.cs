using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shooter : MonoBehaviour
{
    public Rigidbody bulletPrefab; // The bullet prefab to instantiate
    public Transform[] shootingDirections; // Direction transforms for shooting
    public Transform shootingStartPoint;
    public float shootDelay = 1f; // Delay between each shoot

    private int currentDirectionIndex = 0; // Index of the current shooting direction

    void Start()
    {
        StartCoroutine(ShootRoutine());
    }

    IEnumerator ShootRoutine()
    {
        // Fires until the object is disabled or destroyed.
        while (true)
        {
            // Offset is not normalized, so farther markers launch bullets harder.
            Vector3 direction = shootingDirections[currentDirectionIndex].position - shootingStartPoint.position;
            float force = 20f;

            // Instantiate the bullet
            Rigidbody body = Instantiate(bulletPrefab, shootingStartPoint.position, Quaternion.identity);
            // Force mode applies over one physics step, so launch speed also depends on the fixed
            // timestep.
            body.AddForce(direction * force, ForceMode.Force);

            // Wraps after the last marker. For example, 3 markers cycle 0, 1, 2, 0.
            currentDirectionIndex = (currentDirectionIndex + 1) % shootingDirections.Length;

            yield return new WaitForSeconds(shootDelay);
        }
    }
}
