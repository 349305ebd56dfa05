using UnityEngine;

public class MarketAndCharacter : MonoBehaviour {

    public GameObject toDestroy;
    public GameObject toInstan;

	// Use this for initialization
	void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnMouseDown()
    {
        // Tapping this object's collider removes toDestroy. toInstan is unused here.
        Destroy(toDestroy);
    }
}
