/*
 * Eases the object along one axis or toward a target. A yPos or xPos other than 100 turns on
 * vertical or horizontal easing and keeps the other coordinate at its start value, and a set
 * target pulls the object toward that transform.
 */
using UnityEngine;

public class Lerping : MonoBehaviour
{
    public Transform target;
    public float xxx, yyy, yPos = 100, xPos = 100;

    // Use this for initialization
    void Start()
    {
        xxx = transform.position.x;
        yyy = transform.position.y;
        // Tells ToCollectMovements, when present, that this component is moving the object.
        if(transform.GetComponent<ToCollectMovements>() != null)
        {
            transform.GetComponent<ToCollectMovements>().isLerping = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (yPos != 100)
        {
            transform.position = Vector2.Lerp(transform.position, new Vector2(xxx, yPos), Time.deltaTime * 3f);
            if (Mathf.Abs(transform.position.y - yPos) < 0.1f)
            {
                transform.position = new Vector2(xxx, yPos);
                // After snapping to yPos, the component removes itself under moving or switching
                // ice, so it no longer overrides their movement.
                if (transform.parent.GetComponent<MovvingIce>() != null)
                {
                    Destroy(this);
                }
                if (transform.parent.GetComponent<SwitchPos>() != null)
                {
                    Destroy(this);
                }
            }
        }
        if(xPos != 100)
        {
            transform.position = Vector2.Lerp(transform.position, new Vector2(xPos, yyy), Time.deltaTime * 5f);
            if (Mathf.Abs(transform.position.x - xPos) < 0.1f)
            {
                transform.position = new Vector2(xPos, yyy);
            }
        }
        if (target != null)
        {
            transform.position = Vector2.Lerp(transform.position, target.position, Time.deltaTime * 6f);
        }
    }
}
