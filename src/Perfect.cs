/*
 * Follows the player every frame and records the parent object of the last "IceBlock" trigger
 * touched, in a shared static field and an instance field.
 */
using UnityEngine;

public class Perfect : MonoBehaviour
{
	public static GameObject iceBlock;
	public GameObject iceBlock2;

	public GameObject player;
	
	void Update() 
	{
		transform.position = new Vector2(player.transform.position.x, player.transform.position.y);	
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.transform.tag == "IceBlock")
		{
			iceBlock = col.transform.parent.gameObject;
			iceBlock2 = col.transform.parent.gameObject;
		}
	}
}
