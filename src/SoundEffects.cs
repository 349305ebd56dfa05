/*
 * Shows and toggles the shared Retry.soundEffects flag: each click flips the flag, and the sprite
 * is drawn at alpha 1 when it is on and at 0.3 when it is off.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour
{
    public GameObject box;
    // Use this for initialization
    public void Start()
    {
        if (Retry.soundEffects == true)
        {
            transform.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
        }
        else
        {
            transform.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.3f);
        }
    }

    /// <summary>
    /// Start sets the first look, and each click flips the flag and then redraws.
    /// </summary>
    void OnMouseDown()
    {
        Retry.soundEffects = !Retry.soundEffects;
        if (Retry.soundEffects == true)
        {
            transform.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
        }
        else
        {
            transform.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.3f);
        }
    }
}
