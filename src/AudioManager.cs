using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public int code;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnMouseDown()
    {
        // Hands this object's code to Preloader when the object is clicked.
        Preloader.audiooo = code;
    }
}
