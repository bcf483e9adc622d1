/*
 * Every 15 seconds, draws a modifier from 1 to 10 and applies it through the paddle, control and
 * camera components. The activated array, indexed by the value minus one, marks modifiers that
 * cannot be drawn again. Expand and shrink never mark themselves, so they can repeat. Each swap
 * shape (6 to 8) marks itself and unmarks Normal Paddle (9), and 9 unmarks 6 to 8 and marks
 * itself. The mod components are found at Start, and the paired paddles are assigned in the
 * Inspector.
 */
using UnityEngine;

public class ModifierRandomizer : MonoBehaviour
{
    private float timer = 0f;

    private bool[] activated;
    private int rand;

    public SwapPaddles swap1;
    public SwapPaddles swap2;

    private InvertControlsMod invCon;
    private InvertCameraMod invCam;

    private ShrinkPaddleOverTime shrinkTime;

    public ShrinkPaddle shrink1;
    public ShrinkPaddle shrink2;

    public ExpandPaddle expand1;
    public ExpandPaddle expand2;

    public SpinPaddles spin1;
    public SpinPaddles spin2;

    void Start()
    {
        // Index 8 starts marked, so Normal Paddle cannot be drawn until some swap shape has been
        // applied.
        activated = new bool[10];
        activated[8] = true;

        invCam = FindObjectOfType<InvertCameraMod>();
        invCon = FindObjectOfType<InvertControlsMod>();

        shrinkTime = FindObjectOfType<ShrinkPaddleOverTime>();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        // The timer is set back to 0 instead of keeping the remainder, so each draw comes at least
        // 15 seconds after the last one.
        if(timer > 15)
        {
            timer = 0;

            // |----1----|----2---|----3---|----4---|----5---|-----6-----|----7----|-----8----|----9----|-----10-------|
            // |Expands Paddle|Shrinks Paddles|Shrinks Over Time|Inverts Controls|Inverts Camera|Swap2-Donut|Swap3-X|Swap 4-Plus|Normal Paddle|Left Right Spinny Paddles|

            rand = Random.Range(1, 11);
            // The int overload of Random.Range excludes its maximum, so draws fall in 1 to 10; the
            // redraw loop always ends because indices 0 and 1 are never marked.
            while (activated[(rand - 1)])
            {
                rand = Random.Range(1, 11);
            }
            switch (rand)
            {
                case 1:
                    expand1.Expand();
                    expand2.Expand();
                    break;
                case 2:
                    shrink1.Shrink();
                    shrink2.Shrink();
                    break;
                case 3:
                    // Once marked, modifiers 3, 4, 5 and 10 stay blocked, because this class never
                    // clears those entries.
                    activated[2] = true;
                    shrinkTime.ChangeActivated(true);
                    break;
                case 4:
                    activated[3] = true;
                    invCon.InvertIt();
                    break;
                case 5:
                    activated[4] = true;
                    invCam.InvertIt();
                    break;
                case 6:
                    activated[5] = true;
                    activated[8] = false; 
                    swap1.OutsideSwitch(2);
                    swap2.OutsideSwitch(2);
                    break;
                case 7:
                    activated[6] = true;
                    activated[8] = false;
                    swap1.OutsideSwitch(3);
                    swap2.OutsideSwitch(3);
                    break;
                case 8:
                    activated[7] = true;
                    activated[8] = false;
                    swap1.OutsideSwitch(4);
                    swap2.OutsideSwitch(4);
                    break;
                case 9:
                    // Unblocks all three swap shapes, so they can be drawn again after the paddles
                    // return to normal.
                    activated[5] = false;
                    activated[6] = false;
                    activated[7] = false;
                    activated[8] = true;

                    swap1.OutsideSwitch(1);
                    swap2.OutsideSwitch(1);
                    break;
                case 10:
                    activated[9] = true;
                    spin1.ChangeSpinning(true);
                    spin2.ChangeSpinning(true);
                    break;
            }
        }
    }
}
