/*
 * Spins the object 5 degrees every frame and, through a coroutine that restarts itself, flips the
 * public stop flag once per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rotate : MonoBehaviour
{

    public bool stop;
    void Start()
    {
        StartCoroutine(Pause());
    }
    void Update()
    {
        transform.Rotate(0, 0, 5);
    }
    private IEnumerator Pause()
    {
        yield return new WaitForSeconds(1f);
        stop = !stop;
        StartCoroutine(Pause());
    }
}
