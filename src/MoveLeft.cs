using UnityEngine;

public class MoveLeft : MonoBehaviour {

    public float moveSpeed;
    public Transform squid;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // It moves along local up, not left, so its direction depends on the object's rotation.
        transform.Translate(Vector2.up * Time.deltaTime * moveSpeed);
	}
}
