/*
 * Switches a nine-part paddle between the normal shape and stacked cutouts. The donut hides the
 * center, the X hides the four edge parts, and the plus hides the four corners. Keys 1 to 4 and
 * OutsideSwitch set the shape flags, change the Speedometer multiplier, and then call SwitchPaddle
 * to apply visibility. Adding a shape multiplies by 1.415 only the first time, and returning to
 * normal multiplies by 0.71 once per active shape. SwitchPaddle only hides parts for the cutout
 * flags, so parts stay hidden until normal is restored.
 */
using UnityEngine;

public class SwapPaddles : MonoBehaviour
{
    public GameObject center;
    public GameObject left;
    public GameObject right;
    public GameObject top;
    public GameObject bottom;
    public GameObject topLeft;
    public GameObject bottomLeft;
    public GameObject topRight;
    public GameObject bottomRight;

    public GameObject cursedSphere;

    public int ModelSwitcher { get; private set; }

    private bool normal = true;
    private bool donut = false;
    private bool xPaddle = false;
    private bool plusPaddle = false;

    /// <summary>
    /// Counts stacked shapes. With donut and X active, Pow(0.71, 2) = 0.5041 turns 1 × 1.415 ×
    /// 1.415 ≈ 2.002 into about 1.009.
    /// </summary>
    private int ActiveShapes => (donut ? 1 : 0) + (xPaddle ? 1 : 0) + (plusPaddle ? 1 : 0);

    private Vector3 originalSize;
    private Vector3 newSize;

    private Speedometer multi;

    // Start is called before the first frame update
    void Start()
    {
        cursedSphere.SetActive(false);
        ModelSwitcher = 1;
        multi = FindObjectOfType<Speedometer>();
    }

    // Update is called once per frame
    void Update()
    {
        // uses alphabutton on keyboard to change paddle to different paddle
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            if(!normal)
            {
                // 0.71 roughly undoes one 1.415 step (1.415 × 0.71 ≈ 1.005), once for each
                // stacked shape.
                multi.ChangeMultiplier(System.Math.Pow(.71, ActiveShapes));
            }

            donut = false;
            xPaddle = false;
            plusPaddle = false;

            normal = true;

            SwitchPaddle();
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            normal = false;

            // Guarding on the flag means pressing 2 again does not multiply the multiplier again.
            if(!donut)
            {
                multi.ChangeMultiplier(1.415);
            }

            donut = true;

            SwitchPaddle();
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            normal = false;

            if (!xPaddle)
            {
                multi.ChangeMultiplier(1.415);
            }

            xPaddle = true;

            SwitchPaddle();
        }

        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            normal = false;

            if (!plusPaddle)
            {
                multi.ChangeMultiplier(1.415);
            }

            plusPaddle = true;

            SwitchPaddle();
        }
    }

    // sets all elements to active or not active
    private void SwitchPaddle()
    {
        // Only this branch turns parts back on; it re-enables all nine and hides the sphere.
        if (normal)
        {
            center.SetActive(true);
            top.SetActive(true);
            bottom.SetActive(true);
            left.SetActive(true);
            right.SetActive(true);
            topLeft.SetActive(true);
            bottomLeft.SetActive(true);
            topRight.SetActive(true);
            bottomRight.SetActive(true);

            cursedSphere.SetActive(false);
        }

        // These three checks stack. With donut and X together, only the four corners stay visible.
        if (donut)
        {
            center.SetActive(false);
        }

        if (xPaddle)
        {
            top.SetActive(false);
            bottom.SetActive(false);
            left.SetActive(false);
            right.SetActive(false);
        }

        if (plusPaddle)
        {
            topLeft.SetActive(false);
            bottomLeft.SetActive(false);
            topRight.SetActive(false);
            bottomRight.SetActive(false);
        }

        // With all three cutouts, all nine parts are hidden, and the sphere is shown in their
        // place.
        if (plusPaddle && donut && xPaddle)
        {
            cursedSphere.SetActive(true);
        }
    }

    // called outside this script
    public void OutsideSwitch(int swap)
    {
        // Like the key path, this changes the multiplier only for a shape that is not yet active.
        ModelSwitcher = swap;

        // This branch runs even when the paddle is already normal; ActiveShapes is then 0, so Pow
        // gives 1 and the multiplier is unchanged.
        if(ModelSwitcher == 1)
        {
            // Undoes each active shape's step, then clears every shape flag so SwitchPaddle brings
            // back all parts.
            multi.ChangeMultiplier(System.Math.Pow(.71, ActiveShapes));

            normal = true;
            donut = false;
            xPaddle = false;
            plusPaddle = false;
        }
        // A value outside 1 to 4 changes no flag, but it is still stored, and SwitchPaddle still
        // runs.
        if(ModelSwitcher == 2 && !donut)
        {
            donut = true;
            normal = false;

            multi.ChangeMultiplier(1.415);
        }
        if(ModelSwitcher == 3 && !xPaddle)
        {
            normal = false;
            xPaddle = true;

            multi.ChangeMultiplier(1.415);
        }
        if (ModelSwitcher == 4 && !plusPaddle)
        {
            normal = false;
            plusPaddle = true;

            multi.ChangeMultiplier(1.415);
        }
        SwitchPaddle();
    }
}
