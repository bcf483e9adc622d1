/*
 * Launches the ball's Rigidbody once on G, then steers it with W/A/S/D forces on each physics step
 * while it is launched. The vertical keys swap direction when Inverted is set, and the lateral
 * keys swap when either Inverted or flipped is set, so both flags together cancel out. Each
 * counted paddle contact toggles flipped, unless the ball's z speed is above 150, which resets it.
 * A frontBack contact resets launch, flipped, velocity, position and Inverted, and other code sets
 * Inverted through ChangeInverted.
 */
using UnityEngine;

public class Launch : MonoBehaviour
{
    /// <summary>
    /// 0 means waiting for G, and 1 means steering is enabled; these are the only values the class
    /// assigns.
    /// </summary>
    private int isLaunched = 0;

    public float launchStrengthForward = 1.0f;
    public float launchStrengthUp = 10.0f;
    public float launchStrengthSideways = 10.0f;
    public float flyStrengthVertical = 10.0f;
    public float flyStrengthLateral = 10.0f;

    private Rigidbody thisObject;
    private bool flipped = false;
    private float timer = 0f;
    /// <summary>
    /// Respawn point taken from the Rigidbody at Start and restored on both kinds of reset.
    /// </summary>
    private Vector3 origin;

    // Inversion property
    public bool Inverted { get; private set; } = false;

    // Start is called before the first frame update
    void Start()
    {
        thisObject = GetComponent<Rigidbody>();
        origin = thisObject.position;
        Inverted = false;  // Initialize inversion state
    }

    private void FixedUpdate()
    {
        // Time.deltaTime inside FixedUpdate is the fixed physics step; the accumulated time
        // debounces paddle contacts in OnTriggerEnter.
        timer += Time.deltaTime;

        // Launch the object when 'G' is pressed
        if (Input.GetKey(KeyCode.G) && isLaunched.Equals(0))
        {
            // The three pushes come from one physics step only, because isLaunched becomes 1 right
            // after and blocks this branch until a reset.
            thisObject.AddForce(Vector3.forward * launchStrengthForward);
            thisObject.AddForce(Vector3.up * launchStrengthUp);
            thisObject.AddForce(Vector3.left * launchStrengthSideways);
            isLaunched = 1;
        }

        // Upward movement
        if (Input.GetKey(KeyCode.W) && isLaunched.Equals(1))
        {
            if (!Inverted)
            {
                thisObject.AddForce(Vector3.up * flyStrengthVertical);
            }
            else if (Inverted)
            {
                thisObject.AddForce(Vector3.down * flyStrengthVertical);
            }
        }

        // Horizontal left/right movement logic
        if (Input.GetKey(KeyCode.A) && isLaunched.Equals(1))
        {
            // A pushes left when flipped and Inverted agree and pushes right when they differ; for
            // example, flipped true and Inverted true gives left again.
            if (!flipped)
            {
                if (!Inverted)
                {
                    thisObject.AddForce(Vector3.left * flyStrengthLateral);
                }
                else if (Inverted)
                {
                    thisObject.AddForce(Vector3.right * flyStrengthLateral);
                }
            }
            else
            {
                if (!Inverted)
                {
                    thisObject.AddForce(Vector3.right * flyStrengthLateral);
                }
                else if (Inverted)
                {
                    thisObject.AddForce(Vector3.left * flyStrengthLateral);
                }
            }
        }

        // Downward movement
        if (Input.GetKey(KeyCode.S) && isLaunched.Equals(1))
        {
            if (!Inverted)
            {
                thisObject.AddForce(Vector3.down * flyStrengthVertical);
            }
            else if (Inverted)
            {
                thisObject.AddForce(Vector3.up * flyStrengthVertical);
            }
        }

        // Repeat the horizontal left/right movement logic for the D key
        if (Input.GetKey(KeyCode.D) && isLaunched.Equals(1))
        {
            // D is the mirror image of A: it pushes right when flipped and Inverted agree and left
            // when they differ.
            if (!flipped)
            {
                if (!Inverted)
                {
                    thisObject.AddForce(Vector3.right * flyStrengthLateral);
                }
                else if (Inverted)
                {
                    thisObject.AddForce(Vector3.left * flyStrengthLateral);
                }
            }
            else
            {
                if (!Inverted)
                {
                    thisObject.AddForce(Vector3.left * flyStrengthLateral);
                }
                else if (Inverted)
                {
                    thisObject.AddForce(Vector3.right * flyStrengthLateral);
                }
            }
        }
    }

    // Detect hit paddle and stop game
    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "paddle")
        {
            // Contacts less than 0.1 s apart are ignored, so one pass through a paddle trigger
            // counts once and toggles flipped once.
            if (timer > .1f)
            {
                timer = 0f;

                // A z speed beyond ±150 ends the rally: the ball returns to origin and needs G
                // again, but Inverted is kept. Speedometer doubles its Multiplier on this same
                // speed test.
                if (thisObject.velocity.z > 150 || thisObject.velocity.z < -150)
                {
                    isLaunched = 0;
                    flipped = false;
                    thisObject.velocity = Vector3.zero;
                    thisObject.position = origin;
                }

                // Flip logic for bouncing left/right
                else if (!flipped)
                {
                    flipped = true;
                }
                else
                {
                    flipped = false;
                }
            }
        }
        else if (collision.gameObject.tag == "frontBack")
        {
            // Unlike the fast-paddle reset above, this path also clears Inverted.
            isLaunched = 0;
            flipped = false;
            thisObject.velocity = Vector3.zero;
            thisObject.position = origin;

            Inverted = false;
        }
    }

    // Method to change inversion state from outside
    public void ChangeInverted(bool inverted)
    {
        Inverted = inverted;
    }
}
