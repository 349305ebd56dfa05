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
		
		
		// The direction changes only when x equals these exact values.
		if (transform.position.x == 3.8f && up == true)
		{
			up = false;
		}
		
		if (transform.position.x == -4.8f && up == false)
		{
			up = true;
		}
	}
}
