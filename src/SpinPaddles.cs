/*
 * Spins the paddle's transform 60 degrees per second about its local z axis while spinning. Each
 * enable call or 8 key press adds 0.25 to the Speedometer additive, and each disable call
 * subtracts 0.25.
 */
using UnityEngine;

public class SpinPaddles : MonoBehaviour
{
    private Rigidbody paddle;

    private bool spinning = false;
    Speedometer addi;

    // Start is called before the first frame update
    void Start()
    {
        paddle = GetComponent<Rigidbody>();
        addi = FindObjectOfType<Speedometer>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            spinning = true;
            addi.ChangeAdditive(.25);
        }

        if (spinning)
        {
            // Scaling by Time.deltaTime keeps the rate at 60 degrees per second at any frame rate.
            paddle.transform.Rotate(0f, 0f, 60f * Time.deltaTime);
        }
    }

    public void ChangeSpinning(bool isSpinning)
    {
        if(isSpinning)
        {
            spinning = true;
            addi.ChangeAdditive(.25);
        }
        else
        {
            spinning = false;
            addi.ChangeAdditive(-.25);
        }
    }
}
