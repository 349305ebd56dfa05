/*
 * A countdown bar: setting start refills it, and it shrinks vertically at 0.09 per second (about
 * 11 s from full). When empty, it sets squidMovement.invincibleDown and hides its parent.
 */
using UnityEngine;

public class TimerBar : MonoBehaviour {

    public bool start;
    public Movement squidMovement;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (start)
        {
            transform.localScale = new Vector2(1, 1);
            start = false;
        }

        transform.localScale = Vector2.MoveTowards(transform.localScale, new Vector2(1, 0), Time.deltaTime * .09f);

        if (transform.localScale.y < .01f)
        {
            squidMovement.invincibleDown = true;

            transform.parent.gameObject.SetActive(false);
        }
    }
}
