using UnityEngine;

/// <summary>
/// Gives the paddle a one-time push on H; ResetLaunched re-arms it.
/// </summary>
public class PaddleLaunch : MonoBehaviour
{
    private int isLaunched = 0;

    public float launchStrengthUp = 10.0f;
    public float launchStrengthSideways = 10.0f;

    private Rigidbody thisObject;

    // Start is called before the first frame update
    void Start()
    {
        thisObject = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        //launch the object when 'H' is pressed
        if (Input.GetKey(KeyCode.H) && isLaunched.Equals(0))
        {
            thisObject.AddForce(Vector3.up * launchStrengthUp);
            thisObject.AddForce(Vector3.left * launchStrengthSideways);
            isLaunched = 1;
        }
    }

    /// <summary>
    /// Called on reset so H can launch the paddle again.
    /// </summary>
    public void ResetLaunched()
    {
        isLaunched = 0;
    }
}
