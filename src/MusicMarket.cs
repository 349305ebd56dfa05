/*
 * Slides a window sideways between local x -3.67 and -12.67, keeping the y read in Start and z at
 * 10. The move field holds the state: 0 idle, 1 heading to -3.67 after a click on this object, 2
 * heading to -12.67 after a tap on a "Coins" object while idle.
 */
using UnityEngine;

public class MusicMarket : MonoBehaviour
{
	public int move;
	public Transform window;
	float yPos;
	
	void Start()
	{
		yPos = window.localPosition.y;
	}
	
	void Update()
	{	
		if (move == 1)
		{
			window.transform.localPosition = Vector3.Lerp(window.localPosition, new Vector3(-3.67f, yPos, 10f), Time.deltaTime * 7f);
			// Lerp only approaches the target, so once x is within 0.1 it is snapped there and
			// move drops back to 0.
			if (Mathf.Abs(window.localPosition.x + 3.67f) < 0.1f)
			{
				window.localPosition = new Vector3(-3.67f, yPos, 10f);
				move = 0;
			}
		}
		else if (move == 2)
		{
			window.transform.localPosition = Vector3.Lerp(window.localPosition, new Vector3(-12.67f, yPos, 10f), Time.deltaTime * 7f);
			if (Mathf.Abs(window.localPosition.x + 12.67f) < 0.1f)
			{
				window.localPosition = new Vector3(-12.67f, yPos, 10f);
				move = 0;
			}
		}
		
		if(Input.GetMouseButtonDown(0)) 
    	{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        	RaycastHit2D hit = Physics2D.Raycast(ray.origin,(Vector2.zero));
			
			if (hit)
			{
				if (hit.transform.tag == "Coins" && move == 0)
				{
					move = 2;
				}
			}
		}
	}
	void OnMouseDown()
	{
		move = 1;
	}
}
