using UnityEngine;

/// <summary>
/// Moves a background piece one step left per request and recycles it ahead of the player once it
/// falls behind.
/// </summary>
public class Parallaxing : MonoBehaviour
{
	public static bool move;
	public static bool moveBack;
	public float moveInterval;
	private float movePos;
	
	public Transform player;
	
	void Start()
	{
		movePos = transform.position.x;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (move == true)
		{
			// More than 20 units behind the player, the piece is placed 30.5 to 40.5 units ahead,
			// so the backgrounds do not line up evenly.
			if (transform.position.x - player.transform.position.x < -20f)
			{
				float randomPos = Random.Range(30.5f, 40.5f);
				movePos = player.transform.position.x + randomPos;
				transform.position = new Vector2(movePos, transform.position.y);
				
			}
			movePos -= moveInterval;
			move = false;
		}
		
		if (moveBack == true)
		{
			// Cancels any pending step by making the current position the target.
			movePos = transform.position.x;
			moveBack = false;
		}
		
		if (!Mathf.Approximately(transform.position.x, movePos))
		{
			// Lerp never lands exactly, so the target is approached but not snapped.
			transform.position = Vector3.Lerp(transform.position, new Vector3(movePos, transform.position.y, transform.position.z), Time.deltaTime * 2f);
		}
	}
}
