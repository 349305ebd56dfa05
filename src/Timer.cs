using UnityEngine;

public class Timer : MonoBehaviour {
    public float duration;
    // Use this for initialization
    void Start()
    {
        // Destroys the object duration seconds after it starts.
        Destroy(gameObject, duration);
    }
}
