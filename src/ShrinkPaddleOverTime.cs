/*
 * While Activated, once per second it shrinks both paddles by 0.002 in x and y and multiplies the
 * Speedometer multiplier by 1.002. Y or ChangeActivated(true) starts it, and
 * ChangeActivated(false) stops it.
 */
using UnityEngine;

public class ShrinkPaddleOverTime : MonoBehaviour
{
    private Vector3 scalar = new Vector3(-0.002f, -0.002f, 0);
    public GameObject frontPaddle;
    public GameObject backPaddle;
    private Speedometer multi;

    public bool Activated { get; private set; }

    private float timer = 0;
    // Start is called before the first frame update
    void Start()
    {
        multi = FindObjectOfType<Speedometer>();

        Activated = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Y))
        {
            Activated = true;
        }

        if (Activated)
        {
            timer += Time.deltaTime;

            if(timer > 1)
            {
                // Keeping the remainder (1.03 becomes 0.03) holds the ticks close to one per
                // second even when frame lengths vary.
                timer = timer % 1;
                multi.ChangeMultiplier(1.002);
                frontPaddle.transform.localScale += scalar;
                backPaddle.transform.localScale += scalar;
            }
        }
    }

    public void ChangeActivated(bool activated)
    {
        Activated = activated;
    }
}
