using UnityEngine;


/// <summary>
/// Holds references to end-of-round UI objects; it has no behaviour of its own.
/// </summary>
public class Caught : MonoBehaviour
{
    public GameObject playButton;
    public GameObject playText;
    public GameObject sureOrNot;
    public GameObject reviveButton;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
