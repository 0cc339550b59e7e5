/*
 * Gives the attached rigidbody one random spin of magnitude up to 10 on the first physics step,
 * and records a child transform.
 */
using UnityEngine;


public class AddSomeForce : MonoBehaviour
{
    bool done;

    public Transform aChild;

    void Awake()
    {
        // GetComponentsInChildren lists this object's own Transform first, so index 1 is the first
        // child found.
        aChild = GetComponentsInChildren<Transform>()[1];
    }

    void FixedUpdate()
    {
        if (done) return;
        done = true;

        rigidbody.angularVelocity = Random.insideUnitSphere * 10f;
    }
}
