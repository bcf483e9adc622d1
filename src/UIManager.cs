/*
 * Quits the application through Unity's Application.Quit.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public void QuitGame()
    {
        Application.Quit();
    }
}
