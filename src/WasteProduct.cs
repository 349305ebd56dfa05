/*
 * Moves the object down every frame at a speed picked once at start.
 */
using UnityEngine;

public class WasteProduct : MonoBehaviour
{
    /// <summary>
    /// Start replaces any value set in the Inspector.
    /// </summary>
    public float moveSpeed = 0;

    private void Start()
    {
        //make randoming
        moveSpeed = Random.Range(1.1f, 2.1f);
    }

    private void Update()
    {
        //move waste down
        transform.Translate(Vector2.down * Time.deltaTime * moveSpeed);
    }
}
