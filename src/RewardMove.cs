using UnityEngine;

public class RewardMove : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Drifts downward at 0.8 units per second in local space, independent of frame rate.
        transform.Translate(Vector2.down * Time.deltaTime * 0.8f);
    }
}
