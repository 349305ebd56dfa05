/*
 * Changes the alpha of ice blocks, barriers and speed pickups while they overlap this trigger.
 * Entry sets it to alphaValue, staying repeats that during the tutorial, and exit restores it.
 */
using UnityEngine;

public class FixIllusion : MonoBehaviour
{
    public float alphaValue;
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "IceBlock" || col.tag == "Barrier" || col.tag == "SpeedIncrease")
        {
            // Entry checks for a SpriteRenderer; stay and exit assume one is present.
            if (col.transform.GetComponent<SpriteRenderer>() != null)
            {
                Color originalColour = col.transform.GetComponent<SpriteRenderer>().color;
                col.transform.GetComponent<SpriteRenderer>().color = new Color(originalColour.r, originalColour.g, originalColour.b, alphaValue);
            }         
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (Movement.tutorial)
        {
            if (col.tag == "IceBlock" || col.tag == "Barrier" || col.tag == "SpeedIncrease")
            {
                Color originalColour = col.transform.GetComponent<SpriteRenderer>().color;
                col.transform.GetComponent<SpriteRenderer>().color = new Color(originalColour.r, originalColour.g, originalColour.b, alphaValue);
            }
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "IceBlock" || col.tag == "Barrier" || col.tag == "SpeedIncrease")
        {
            Color originalColour = col.transform.GetComponent<SpriteRenderer>().color;
            // Exit restores full opacity, except that a zero alphaValue leaves the object at 0.65
            // alpha. So a hiding zone fades objects only partly back, not fully.
            if (alphaValue != 0)
            {
                col.transform.GetComponent<SpriteRenderer>().color = new Color(originalColour.r, originalColour.g, originalColour.b, 1);
            }
            else
            {
                col.transform.GetComponent<SpriteRenderer>().color = new Color(originalColour.r, originalColour.g, originalColour.b, 0.65f);
            }
        }
    }
}
