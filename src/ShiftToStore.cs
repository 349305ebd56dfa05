/*
 * When this object's collider is clicked, switches from cam1 to cam2 and spawns the fadeIn prefab
 * seven units above cam2.
 */
using UnityEngine;

public class ShiftToStore : MonoBehaviour
{

    public GameObject cam1, cam2, fadeIn;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnMouseDown()
    {
        cam1.SetActive(false);
        cam2.SetActive(true);
        Instantiate(fadeIn, new Vector3(cam2.transform.position.x, cam2.transform.position.y + 7, 0), Quaternion.identity);
    }
}
