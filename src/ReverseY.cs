using UnityEngine;

/// <summary>
/// Mirrors y velocity on top and bottom walls, keeping x and z.
/// </summary>
public class ReverseY : MonoBehaviour
{
    private Rigidbody thisObject;

    private float forward;
    private float vertical;
    private float lateral;

    private Vector3 reverseVector;
    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        thisObject = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
    }

    //reverses velocity when hit by corresponding parts
    void OnTriggerEnter(Collider collision)
    {
        // The timer is reset on each bounce so one wall contact cannot flip y twice and cancel
        // out.
        if (collision.gameObject.tag == "topBottom" && timer > .05f)
        {
            forward = thisObject.velocity.z;
            vertical = -thisObject.velocity.y;
            lateral = thisObject.velocity.x;

            reverseVector.z = forward;
            reverseVector.y = vertical;
            reverseVector.x = lateral;

            thisObject.velocity = reverseVector;

            timer = 0;
        }
    }
}
