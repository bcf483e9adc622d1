using UnityEngine;

/// <summary>
/// Restores both paddles and their modifiers when this object touches the front or back wall.
/// </summary>
public class ResetPaddles : MonoBehaviour
{
    public GameObject frontPaddle;
    public GameObject backPaddle;
    public PaddleLaunch frontLaunch;
    public PaddleLaunch backLaunch;
    public SpinPaddles frontSpin;
    public SpinPaddles backSpin;
    public SwapPaddles swapper1;
    public SwapPaddles swapper2;

    private ShrinkPaddleOverTime shrinkTime;

    public GameObject FrontPaddle { get; set; }
    public GameObject BackPaddle { get; set; }

    private Vector3 original;
    private Vector3 frontStart;
    private Vector3 backStart;

    public Rigidbody front;
    public Rigidbody back;

    // Start is called before the first frame update
    void Start()
    {
        FrontPaddle = frontPaddle;
        BackPaddle = backPaddle;
        // Only the front paddle's scale is captured; both paddles are restored to it, so they must
        // start the same size.
        original = FrontPaddle.transform.localScale;
        frontStart = FrontPaddle.transform.position;
        backStart = BackPaddle.transform.position;

        // Taken from this same GameObject, so ShrinkPaddleOverTime must sit alongside this script.
        shrinkTime = GetComponent<ShrinkPaddleOverTime>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Order: stop the gradual shrink first so it cannot shrink the scale again after it is
    /// restored.
    /// </summary>
    public void ResetPaddle()
    {
        shrinkTime.ChangeActivated(false);

        FrontPaddle.transform.localScale = original;
        BackPaddle.transform.localScale = original;

        FrontPaddle.transform.position = frontStart;
        BackPaddle.transform.position = backStart;

        front.velocity = Vector3.zero;
        back.velocity = Vector3.zero;

        // OutsideSwitch(1) multiplies the score multiplier by 0.71 for each shape still active.
        swapper1.OutsideSwitch(1);
        swapper2.OutsideSwitch(1);

        frontLaunch.ResetLaunched();
        backLaunch.ResetLaunched();

        // ChangeSpinning(false) also takes back the 0.25 additive bonus that spinning gave.
        frontSpin.ChangeSpinning(false);
        backSpin.ChangeSpinning(false);
    }

    // resets if paddle hits back wall
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "frontBack")
        {
            ResetPaddle();
        }
    }
}
