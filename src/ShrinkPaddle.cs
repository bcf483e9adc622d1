using UnityEngine;

/// <summary>
/// Each shrink cuts x and y scale by 0.1 and adds 0.25 to the additive score bonus.
/// </summary>
public class ShrinkPaddle : MonoBehaviour
{
    private Speedometer addi;

    private Vector3 scalar = new Vector3(-0.1f, -0.1f, 0);
    public GameObject paddle;
    // Start is called before the first frame update
    void Start()
    {
        addi = FindObjectOfType<Speedometer>();

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            addi.ChangeAdditive(.25);
            // Ten shrinks from scale 1 reach 0; more make the scale negative.
            paddle.transform.localScale += scalar;
        }
    }

    public void Shrink()
    {
        addi.ChangeAdditive(.25);
        paddle.transform.localScale += scalar;
    }
}
