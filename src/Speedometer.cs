using UnityEngine;
using TMPro;

/// <summary>
/// Shows speed and adds a speed-scaled score every second; should sit on the ball's Rigidbody.
/// </summary>
public class Speedometer : MonoBehaviour
{
    public TMP_Text speedText;
    public TMP_Text scoreText;
    public GameObject ball;

    double speed;
    int score = 0;

    Rigidbody rb;

    public double Addifier { get; private set; }
    public double Multiplier { get; private set; }

    float timer = 0;

    double totalMulti;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        Addifier = 1;
        Multiplier = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // Score factor is Multiplier times Addifier; e.g. 1.415 × 1.25 ≈ 1.77.
        totalMulti = Multiplier * Addifier;

        // get the speed
        speed = rb.velocity.magnitude * 2;
        // displays speed
        speed = System.Math.Round(speed, 1);
        speedText.text = speed.ToString() + " MPH";


        timer += Time.deltaTime;

        // Add the speed to the score every second 
        if (timer >= 1)
        {
            timer = timer % 1;
            // Speed 80 with factor 1.5 adds (int)(80×1.5/10) = 12 points; the fraction is dropped.
            score += (int)(speed * totalMulti / 10);
            scoreText.text = score.ToString() + " Points" + "\nMultiplier: " + System.Math.Round(totalMulti, 2).ToString();
        }
        
    }

    private void OnTriggerEnter(Collider collision)
    {
        // when ball hits back wall, make score to zero
        if (collision.gameObject.tag == "frontBack")
        {
            score = 0;
            // The multiplier line is left off until the next one-second update.
            scoreText.text = score.ToString() + " Points";
            Multiplier = 1;
            Addifier = 1;
        }

        // multiply by 2 when it bounces fast off the paddle
        if (collision.gameObject.tag == "paddle")
        {
            // Same 150 threshold as Launch, so a doubling here comes with the ball reset there.
            if (rb.velocity.z > 150 || rb.velocity.z < -150)
            {
                Multiplier *= 2;
            }
        }
    }

    // changes values
    public void ChangeAdditive(double addi)
    {
        Addifier += addi;
    }

    public void ChangeMultiplier(double multi)
    {
        Multiplier *= multi;
    }
}
