using UnityEngine;

/// <summary>
/// Each expansion grows x and y scale by 0.1, the mirror of ShrinkPaddle.Shrink.
/// </summary>
public class ExpandPaddle : MonoBehaviour
{
    private Vector3 scalar = new Vector3(0.1f, 0.1f, 0);
    public GameObject paddle;

    public void Expand()
    {
        paddle.transform.localScale += scalar;
    }
}
