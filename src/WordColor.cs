/*
 * Highlights one of three choices, this object, easy and hard, together with their platforms in
 * white, and puts the others back to this object's starting colour. Start picks the choice from
 * the Tutorial key. Update applies a one-shot switch once outside code sets changeTo and then
 * change.
 */
using UnityEngine;

public class WordColor : MonoBehaviour {
	public GameObject easy;
	public GameObject hard;
	public GameObject plat1;
	public GameObject plat2;
	public bool change;
	public int changeTo;
	public Color initial;

	// Use this for initialization
	void Start () {
		// Read before any recolouring, so it holds this object's scene colour, and every reset
		// below on all five objects uses it.
		initial = transform.GetComponent<SpriteRenderer>().color;
		// Tutorial 0 (also an unset key) or 2 lights this object and both platforms, 1 lights easy
		// and plat1, and 3 lights hard and plat2. Start does not reset the objects it leaves
		// alone, so they keep their scene colours.
		if (PlayerPrefs.GetInt("Tutorial") == 0 || PlayerPrefs.GetInt("Tutorial") == 2)
		{
			transform.GetComponent<SpriteRenderer>().color = Color.white;
			plat1.GetComponent<SpriteRenderer>().color = Color.white;
			plat2.GetComponent<SpriteRenderer>().color = Color.white;
		}
		else if (PlayerPrefs.GetInt("Tutorial") == 1)
		{
			easy.GetComponent<SpriteRenderer>().color = Color.white;
			plat1.GetComponent<SpriteRenderer>().color = Color.white;
		}
		else if (PlayerPrefs.GetInt("Tutorial") == 3)
		{
			hard.GetComponent<SpriteRenderer>().color = Color.white;
			plat2.GetComponent<SpriteRenderer>().color = Color.white;
		}
	}
	void Update()
	{
		// change is cleared only inside a matching branch, so a changeTo other than 1, 2 or 3
		// leaves change set and does nothing each frame.
		if (change)
		{
			if (changeTo == 2)
			{
				// Clearing change first makes each request apply a single time.
				change = false;
				transform.GetComponent<SpriteRenderer>().color = Color.white;
				plat1.GetComponent<SpriteRenderer>().color = Color.white;
				plat2.GetComponent<SpriteRenderer>().color = Color.white;
				easy.GetComponent<SpriteRenderer>().color = initial;
				hard.GetComponent<SpriteRenderer>().color = initial;
			}
			else if (changeTo == 1)
			{
				change = false;
				transform.GetComponent<SpriteRenderer>().color = initial;
				plat1.GetComponent<SpriteRenderer>().color = Color.white;
				plat2.GetComponent<SpriteRenderer>().color = initial;
				easy.GetComponent<SpriteRenderer>().color = Color.white;
				hard.GetComponent<SpriteRenderer>().color = initial;
			}
			else if (changeTo == 3)
			{
				change = false;
				transform.GetComponent<SpriteRenderer>().color = initial;
				plat2.GetComponent<SpriteRenderer>().color = Color.white;
				plat1.GetComponent<SpriteRenderer>().color = initial;
				hard.GetComponent<SpriteRenderer>().color = Color.white;
				easy.GetComponent<SpriteRenderer>().color = initial;
			}
		}
	}
}
