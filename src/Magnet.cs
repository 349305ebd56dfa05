/*
 * Pulls pickups toward this object: when a trigger with one of the listed pickup tags enters, it
 * gets a Lerping component whose target is this transform.
 */
using UnityEngine;

public class Magnet : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "ToCollect" || col.tag == "Coins" || col.tag=="ExtraHealth" || col.tag=="Dash" || col.tag=="BigGap" || col.tag==
                           "Magnet" || col.tag == "Advertisement" || col.tag=="Task" || col.tag == "ReviveBand" || col.tag == "Invincible" || col.tag == "DoubleBoost")
        {
            // An object that re-enters keeps the one Lerping it got.
            if (col.GetComponent<Lerping>() == null)
            {
                col.gameObject.AddComponent<Lerping>().target = transform;
            }
        }
    }
}
