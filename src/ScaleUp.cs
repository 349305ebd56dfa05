/*
 * Grows this object toward the shared static theScale. It then runs its first child's animation
 * for 0.5 s, resets the child, sets both scale and target to 0.3 and deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScaleUp : MonoBehaviour {

    public static float theScale;
    

	// Use this for initialization
	void Start () {
        theScale = 1.1f;
    }

    // Update is called once per frame
    void Update()
    {
        // Arrival is judged on x alone, within 0.05.
        if (Mathf.Abs(theScale - transform.localScale.x) > .05f)
        {
            transform.localScale = Vector2.Lerp(transform.localScale, new Vector2(theScale, theScale), Time.deltaTime * 5);
        } else
        {
            StartCoroutine(Delay());
        }
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(.5f);

        transform.GetChild(0).GetComponent<Animator>().enabled = true;

        yield return new WaitForSeconds(.5f);

        transform.GetChild(0).GetComponent<Animator>().enabled = false;
        transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, .8f);
        transform.GetChild(0).localPosition = new Vector2(0, 0);
        transform.localScale = new Vector2(.3f, .3f);
        // Scale and target now match, so after reactivation nothing grows until theScale is
        // raised.
        theScale = .3f;

        gameObject.SetActive(false);
    }
}
