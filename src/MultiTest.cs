/*
 * Test hook: each P press multiplies the Speedometer multiplier by 1.5, so 1 becomes 1.5, then
 * 2.25.
 */
using UnityEngine;

public class MultiTest : MonoBehaviour
{
    private Speedometer multi;

    void Start()
    {
        multi = FindObjectOfType<Speedometer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            multi.ChangeMultiplier(1.5);
        }
    }
}
