using UnityEngine;

/// <summary>
/// Inverts the ball's controls when the modifier is drawn.
/// </summary>
public class InvertControlsMod : MonoBehaviour
{
    private Launch launch;

    // Start is called before the first frame update
    void Start()
    {
        launch = FindObjectOfType<Launch>();
    }

    public void InvertIt()
    {
        launch.ChangeInverted(true);
    }
}
