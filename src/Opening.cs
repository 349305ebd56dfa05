/*
 * Moves the object between its start y and 7 above it without stopping: up at a steady 5 units per
 * second, down with a fast Lerp. open flips within 0.1 of each end.
 */
using UnityEngine;

public class Opening : MonoBehaviour
{
	public float openPos;
	public float closePos;
	public bool open = true;
	// Use this for initialization
	void Start ()
	{
		openPos = transform.position.y + 7f;
		closePos = transform.position.y;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (open == true)
		{
			transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x, openPos), Time.deltaTime * 5f);
			if (Mathf.Abs(transform.position.y - openPos) < 0.1f)
			{
				open = false;
			}
		}
		else 
		{
			transform.position = Vector2.Lerp(transform.position, new Vector2(transform.position.x, closePos), Time.deltaTime * 20f);
			if (Mathf.Abs(transform.position.y - closePos) < 0.1f)
			{
				open = true;
			}
		}
	}
}
