using UnityEngine;

/// <summary>
/// Bounces off paddles by reversing z, and x too, so the ball heads back across the court.
/// </summary>
public class ReverseZ : MonoBehaviour
{
    private Rigidbody thisObject;

    private float forward; // we want Z to reverse
    private float vertical;
    private float lateral;

    private Vector3 reverseVector;
    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        thisObject = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        // Counted in fixed steps, matching Launch's 0.1 s paddle gate so both scripts handle the
        // same hit.
        timer += Time.deltaTime;
    }

    //reverses velocity when hit by corresponding parts
    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "paddle" && timer > .1f)
        {
            forward = -thisObject.velocity.z;
            vertical = thisObject.velocity.y;
            // x is negated as well, so e.g. (3, 2, 40) becomes (-3, 2, -40).
            lateral = -thisObject.velocity.x;

            reverseVector.z = forward;
            reverseVector.y = vertical;
            reverseVector.x = lateral;

            thisObject.velocity = reverseVector;

            timer = 0;
        }
    }
}
