/*
 * Gives the object a random starting orientation, with each axis scaled by rotation, and then
 * moves it each frame along its own local axis at speed units per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    public Vector3 rotation = new Vector3(0, 0, 1);
    public Vector3 axis = new Vector3(0, 0, 1);
    public float speed = 30;
    public bool gravity;
    Vector3 dir;

    void Start()
    {
        dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
    }

    void Update()
    {
        transform.Translate((axis * speed) * Time.deltaTime, Space.Self);
    }
}
