/*
 * Shows one of two randomly chosen background variants, held as the first two children of this
 * object, and swaps them once after 40 seconds. Start picks the variant and launches the Delay
 * coroutine, which toggles both children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BgEffectsManager : MonoBehaviour
{
    private GameObject first;
    private GameObject sec;
    // Start is called before the first frame update
    void Start()
    {
        first = transform.GetChild(0).gameObject;
        sec = transform.GetChild(1).gameObject;
        // The integer overload excludes its upper bound, so this yields 0 or 1 with equal odds.
        if (Random.Range(0, 2) == 0)
        {
            first.SetActive(true);
        }
        else
        {
            sec.SetActive(true);
        }
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        // Each child's active state is flipped on its own, so if only one was shown, the two trade
        // places. The coroutine does not restart, so the swap happens once per scene.
        yield return new WaitForSeconds(40);
        if (first.activeSelf)
        {
            first.SetActive(false);
        }
        else
        {
            first.SetActive(true);
        }
        if (sec.activeSelf)
        {
            sec.SetActive(false);
        }
        else
        {
            sec.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
