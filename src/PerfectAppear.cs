/*
 * Grows its scale toward the static theScale, which other code can raise, then briefly enables the
 * first child's animator, resets child colour and position, and returns itself to scale 0.3 before
 * deactivating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PerfectAppear : MonoBehaviour
{
	public static float theScale;
	Vector3 oriLocalPos = new Vector3(-0.34f, -5.51f, 10f);
	public static bool moveUp;

	// Use this for initialization
	void Start ()
	{
		theScale = 1f;
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (Mathf.Abs(theScale - transform.localScale.x) > 0.05f)
		{
			transform.localScale = Vector2.Lerp(transform.localScale, new Vector2(theScale, theScale), Time.deltaTime * 5f);
		}
		else
		{
			StartCoroutine(Delay());
		}
	}

	IEnumerator Delay()
	{
		yield return new WaitForSeconds(0.3f);
		transform.GetChild(0).GetComponent<Animator>().enabled = true;
		yield return new WaitForSeconds(0.5f);
		transform.GetChild(0).GetComponent<Animator>().enabled = false;
		transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.8f);
		transform.GetChild(0).localPosition = new Vector2(0f, 0f);
		// Setting both the scale and theScale to 0.3 leaves the object at rest when next enabled
		// until theScale is changed again.
		transform.localScale = new Vector2(0.3f, 0.3f);
		theScale = 0.3f;
		gameObject.SetActive(false);
	}
	
	
}
