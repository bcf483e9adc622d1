using UnityEngine;

/// <summary>
/// Once 0 is pressed, time runs at 1% speed unless W, A, S or D is held.
/// </summary>
public class SuperPong : MonoBehaviour
{
    private bool freezing = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // makes time only move when you move the paddle
        if (freezing)
        {
            if (!Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.S) && !Input.GetKey(KeyCode.D))
            {
                Time.timeScale = 0.01f;
            }

            else
            {
                Time.timeScale = 1f;
            }
        }

        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            freezing = true;
        }
    }

    public void ChangeFreezing(bool setFreeze)
    {
        freezing = setFreeze;

        if (!freezing)
        {
            Time.timeScale = 1f;
        }
    }
}
