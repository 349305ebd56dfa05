/*
 * Stores a selectable character's index, name and description, and turns a "Lock" collider into a
 * "Character" when it leaves this trigger.
 */
using UnityEngine;

public class Index : MonoBehaviour
{
    public int index;
    public string squidName;
    public string squidDescription;

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Lock")
        {
            // After retagging, taps on that collider pass CharacterSelection's "Character" check.
            col.tag = "Character";
        }
    }
}
