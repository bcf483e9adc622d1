using UnityEngine;

/// <summary>
/// Sits on the camera and turns it upside down, rolling it 180 degrees about z.
/// </summary>
public class InvertCameraMod : MonoBehaviour
{
    public void InvertIt()
    {
        transform.Rotate(0f, 0f, 180f);
    }
}
