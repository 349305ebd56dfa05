/*
 * Swims the object right at moveSpeed and wraps it back to local x -10 once it passes 9.5.
 */
using UnityEngine;

public class Fish : MonoBehaviour
{
    public float moveSpeed;
    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.right * Time.deltaTime * moveSpeed);
        if (transform.localPosition.x > 9.5f)
        {
            transform.localPosition = new Vector2(-10, transform.localPosition.y);
        }
    }
}
