/*
 * Jumps the object to a random height every 1.8 seconds and then eases it back to its starting
 * height. Each cycle picks a yPos between -4.8 and 3.8, moves quickly until within 0.1 of it,
 * snaps there, then sets returnBack for the slower return.
 */
using UnityEngine;

public class SwitchPos : MonoBehaviour
{
    public float duration;
    public float yPos;
    public float yOri;
    public bool returnBack;
    // Start is called before the first frame update
    void Start()
    {
        yOri = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        // The first jump waits for the initial duration; later jumps are 1.8 s apart.
        if(duration < 0f)
        {
            yPos = Random.Range(-4.8f, 3.8f);
            returnBack = false;
            duration = 1.8f;
        }
        else
        {
            duration -= Time.deltaTime;
        }

        if(!returnBack)
        {
            if(Mathf.Abs(transform.position.y - yPos) > 0.1f)
            {
                transform.position = Vector2.Lerp(transform.position, new Vector2(transform.position.x, yPos), Time.deltaTime * 20f);
            }
            else
            {
                transform.position = new Vector2(transform.position.x, yPos);
                returnBack = true;
            }
        }
        else
        {
            transform.position = Vector2.Lerp(transform.position, new Vector2(transform.position.x, yOri), Time.deltaTime * 8f);
        }
    }
}
