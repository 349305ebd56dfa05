/*
 * Spawns bubble copies forever at random intervals. Each SpawnBubbles run waits, spawns one bubble
 * with a random height and size, then starts a fresh run of itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bubbles : MonoBehaviour
{
    public GameObject bub;
    /// <summary>
    /// yPos is reused: first as the spawn height, then as the uniform scale.
    /// </summary>
    private float duration;
    private float yPos;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SpawnBubbles());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator SpawnBubbles()
    {
        // Delay between bubbles is between 0.5 and 1.5 seconds.
        duration = Random.Range(0.5f, 1.5f);
        yield return new WaitForSeconds(duration);
        yPos = Random.Range(-4.8f, 4.8f);
        // Spawned 2 units to the right of this object, at a height between -4.8 and 4.8.
        GameObject go = Instantiate(bub, new Vector2(transform.position.x + 2, yPos), Quaternion.identity);
        // Parented to this object's parent, so the bubble is a sibling of the spawner.
        go.transform.parent = transform.parent;
        yPos = Random.Range(0.07f, 0.4f);
        // Both axes use the same value, so a roll of 0.2 gives a 0.2 by 0.2 bubble.
        go.transform.localScale = new Vector2(yPos, yPos);
        StartCoroutine(SpawnBubbles());
    }
}
