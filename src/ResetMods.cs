using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// Holds a ball field and a wall trigger that do nothing yet.
/// </summary>
public class ResetMods : MonoBehaviour
{
    private Rigidbody ball;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "frontBack")
        {

        }
    }
}
