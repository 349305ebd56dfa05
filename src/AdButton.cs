using UnityEngine;

/// <summary>
/// Registers this scene's ad button and its no-video text with the persistent Adss object when the
/// scene starts.
/// </summary>
public class AdButton : MonoBehaviour
{
    public Adss adManager;
    public GameObject noVidText;

    // Start is called before the first frame update
    void Start()
    {
        // Throws if no Adss object exists in any loaded scene, because the result is used without
        // a check.
        adManager = FindObjectOfType<Adss>();
        adManager.AdButton = gameObject;
        adManager.noVidText = noVidText;
        // Resets the shown flag for every new scene instance of the button.
        adManager.adShown = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
