using UnityEngine;

/// <summary>
/// Moves the obstacle up or down at 2 units per second.
/// </summary>
public class ObstacleMovement : MonoBehaviour
{
	bool up;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (up == true)
		{
			transform.Translate(Vector2.up * Time.deltaTime * 2f);
		}
		else
		{
			transform.Translate(Vector2.down * Time.deltaTime * 2f);
		}
		
		
		// The direction changes once y reaches 3.8 going up or -4.8 going down.
		if (transform.position.y >= 3.8f && up == true)
		{
			up = false;
		}
		
		if (transform.position.y <= -4.8f && up == false)
		{
			up = true;
		}
	}
}
