using UnityEngine;

/// <summary>
/// Plays this object's AudioSource on every left click or touch, but only while Retry.soundEffects
/// is on.
/// </summary>
public class ClickManager : MonoBehaviour
{
    AudioSource au;
    // Start is called before the first frame update
    void Start()
    {
        au = transform.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0) &&  Retry.soundEffects)
        {
            au.Play();
        }
    }
}
