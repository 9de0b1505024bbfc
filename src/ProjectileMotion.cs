using UnityEngine;

// turns the arrow along its flight
public class ProjectileMotion : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Arrow fires along -transform.right, so the arrow's right stays against its velocity
        transform.right = -rigidbody.velocity;
    }
}
