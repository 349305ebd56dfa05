using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hides the object after a set duration each time it becomes active.
/// </summary>
public class ParticleDisable : MonoBehaviour
{
	public float duration;
	public bool deactivated;
	// Use this for initialization
	void Start ()
	{
		deactivated = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (deactivated == true)
		{
			// Reenabling after SetActive(false) finds the flag already true, which starts a new
			// timer.
			StartCoroutine(WaitDisable());
			
			deactivated = false;
		}
	}
	
	IEnumerator WaitDisable()
	{
		yield return new WaitForSeconds(duration);
		deactivated = true;
		gameObject.SetActive(false);
	}
}
