/*
 * Eases the local position toward pos and removes this component once x is within 0.05 of it.
 */
using UnityEngine;

public class IconLerp : MonoBehaviour
{
    public Vector3 pos;

    // Update is called once per frame
    void Update()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, pos, Time.deltaTime * 7);
        if (Mathf.Abs(transform.localPosition.x - pos.x) < 0.05f)
        {
            Destroy(this);
        }
    }
}
