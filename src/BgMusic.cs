/*
 * Sound toggle button backed by the shared Preloader.bgMusic flag. Clicking flips the flag, sets
 * the icon's alpha and shows or hides the au object. Start only syncs the icon.
 */
using UnityEngine;

public class BgMusic : MonoBehaviour
{
    public GameObject box;
    public GameObject au;
    // Start is called before the first frame update
    public void Start()
    {
        // When the flag is false the icon is fully opaque, and when it is true it drops to 0.3
        // alpha.
        if (Preloader.bgMusic == false)
        {
            transform.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
        }
        else
        {
            transform.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.3f);
        }
    }

    private void OnMouseDown()
    {
        // The flag is flipped before it is read, so the branches below act on the new state. False
        // makes au active and true makes it inactive.
        Preloader.bgMusic = !Preloader.bgMusic;
        if (Preloader.bgMusic == false)
        {
            transform.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
            au.SetActive(true);
        }
        else
        {
            transform.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.3f);
            au.SetActive(false);
        }
    }
}
