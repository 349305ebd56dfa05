using UnityEngine;

public class MoveDown : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Despite the class name, it drifts along local up at a fixed 0.15 units per second.
        transform.Translate(Vector2.up * Time.deltaTime * .15f);
    }
}
