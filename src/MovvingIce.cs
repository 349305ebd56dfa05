using UnityEngine;

/// <summary>
/// Moves up and down between y 3.8 and -4.8, reversing at each bound at 2.4 units per second.
/// </summary>
public class MovvingIce : MonoBehaviour
{
    float moveSpeed = 2.4f;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.y > 3.8f)
        {
            moveSpeed = 2.4f;
        }
        else if (transform.position.y < -4.8f)
        {
            moveSpeed = -2.4f;
        }
        // Positive speed moves down, so above 3.8 it heads down and below -4.8 it heads up.
        transform.Translate(Vector2.down * Time.deltaTime * moveSpeed);
    }
}
