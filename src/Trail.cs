using UnityEngine;

/// <summary>
/// Has no behaviour yet; attaching it does nothing.
/// </summary>
public class Trail : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
    }
}
