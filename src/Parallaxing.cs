using UnityEngine;

/// <summary>
/// Moves a background piece one step left per request and recycles it ahead of the player once it
/// falls behind.
/// </summary>
public class Parallaxing : MonoBehaviour
{
	public static bool move;
	public static bool moveBack;
	// The frame in which each flag was taken, so every piece acts on it in that frame.
	static int moveFrame = -1, moveBackFrame = -1;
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
		if (move == true || moveFrame == Time.frameCount)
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
			moveFrame = Time.frameCount;
		}
		
		if (moveBack == true || moveBackFrame == Time.frameCount)
		{
			// Cancels any pending step by making the current position the target.
			movePos = transform.position.x;
			moveBack = false;
			moveBackFrame = Time.frameCount;
		}
		
		if (!Mathf.Approximately(transform.position.x, movePos))
		{
			// Lerp never lands exactly, so the target is approached but not snapped.
			transform.position = Vector3.Lerp(transform.position, new Vector3(movePos, transform.position.y, transform.position.z), Time.deltaTime * 2f);
		}
	}
}
