using UnityEngine;

/// <summary>
/// Opens webHTML in the system browser when this object's collider is clicked.
/// </summary>
public class ClickToWeb : MonoBehaviour
{
    public string webHTML;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        Debug.Log("Yes");
        // Debug.Log above fires on every click, even if the URL fails to open.
        Application.OpenURL(webHTML);
    }
}
