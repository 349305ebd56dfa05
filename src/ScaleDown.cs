/*
 * Shrinks its object toward 0.04 scale and destroys it once x falls below 0.05. Because the target
 * is under the threshold, the easing always crosses it.
 */
using UnityEngine;

public class ScaleDown : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Each frame closes about 5 times deltaTime of the gap. At 60 fps a 1.0 scale takes
        // roughly a few seconds to drop under 0.05.
        transform.localScale = Vector2.Lerp(transform.localScale, new Vector2(0.04f, 0.04f), Time.deltaTime * 5);
        if (transform.localScale.x < 0.05f)
        {
            Destroy(gameObject);
        }
    }
}
