/*
 * Waits duration seconds after start, then turns on the first child and removes this component so
 * it runs only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayEnable : MonoBehaviour
{
    public float duration;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Delay());
    }
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(duration);
        transform.transform.GetChild(0).gameObject.SetActive(true);
        Destroy(this);
    }
}
