/*
 * Eases the sprite's alpha toward 1, or toward 0 when fadeOut is set, and keeps its colour. Fading
 * out runs at half the fade-in rate, and with destroy set the component removes itself after half
 * a second.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour
{
    SpriteRenderer transColor;
    int speed;
    public bool destroy, fadeOut;
    // Start is called before the first frame update
    void Start()
    {
        if(fadeOut)
        {
            if(destroy)
            {
                Destroy(this, .5f);
            }          
            speed = 4;
        }
        else
        {
            speed = 8;
        }
        transColor = transform.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if(!fadeOut)
        {
            transColor.color = Color.Lerp(transColor.color, new Color(transColor.color.r, transColor.color.g, transColor.color.b, 1), Time.deltaTime * speed);
        }
        else
        {
            transColor.color = Color.Lerp(transColor.color, new Color(transColor.color.r, transColor.color.g, transColor.color.b, 0), Time.deltaTime * speed);
        }
    }
}
