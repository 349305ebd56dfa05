/*
 * Puts its second and third children at one random y between -4.8 and 3.8, and moves the player to
 * that y on entering the trigger. On entry it hides child 1, turns child 2 off and on again, and
 * disables the box colliders on the parent's children 1 and 2.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
	public float teleportPos;
	
	public Transform player;
	BoxCollider2D one;
	BoxCollider2D two;
	void Start ()
	{
		teleportPos = Random.Range(-4.8f, 3.8f);
		transform.GetChild(1).position = new Vector2(transform.GetChild(1).position.x, teleportPos);
		transform.GetChild(2).position = new Vector2(transform.GetChild(2).position.x, teleportPos);
		one = transform.parent.GetChild(1).GetComponent<BoxCollider2D>();
		two = transform.parent.GetChild(2).GetComponent<BoxCollider2D>();
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "Player")
		{
			player = col.transform;
			
			transform.GetChild(1).gameObject.SetActive(false);
			
			if (transform.GetChild(2).gameObject.activeSelf == true)
			{
				transform.GetChild(2).gameObject.SetActive(false);
			}
			transform.GetChild(2).gameObject.SetActive(true);
			one.enabled = false;
			two.enabled = false;
			player.position = new Vector2(player.position.x, teleportPos);
			
		}
	}
	// Update is called once per frame
	void Update ()
	{
		
	}
}
