/*
 * Drops a banner from its starting local position down to y 10.7, shows its text, then after three
 * seconds sends it back up and deactivates it. Setting moveDown restarts the cycle from the top
 * position; moveState is 1 while dropping or down and 3 while returning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Notification : MonoBehaviour
{
	public float moveSpeed;
	public bool moveDown;
	int moveState;
	
	public GameObject text;
	Vector3 upPos;
	Vector3 downPos;
	// Use this for initialization
	void Start ()
	{
		upPos = transform.localPosition;
		downPos = new Vector3(transform.localPosition.x, 10.7f, transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (moveDown == true)
		{
			moveState = 1;
			text.SetActive(false);
			transform.localPosition = upPos;

			// Cancelling the old timer first gives a repeated moveDown a full three seconds
			// instead of an early return.
			StopAllCoroutines();
			StartCoroutine(Move());
			
			moveDown = false;
		}
		
		if (moveState == 1)
		{
			transform.localPosition = Vector3.Lerp(transform.localPosition, downPos, Time.deltaTime * 5f);
			
			if (Mathf.Abs(transform.localPosition.y - downPos.y) < 0.05f)
			{
				transform.localPosition = downPos;
				text.SetActive(true);
			}
		}
		
		else if (moveState == 3)
		{
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, upPos, Time.deltaTime * 5f);
			
			if (Mathf.Abs(transform.localPosition.y - upPos.y) < 0.05f)
			{
				transform.localPosition = upPos;
				gameObject.SetActive(false);
			}
		}
	}
	
	IEnumerator Move()
	{
		yield return new WaitForSeconds(3f);
		moveState = 3;
		text.SetActive(false);
	}
}
