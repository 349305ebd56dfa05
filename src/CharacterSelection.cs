/*
 * Character picker: a tap on a "Character"-tagged object deselects the previous pick and selects
 * the new one. Its box is highlighted in grey, its animator is started and its Index value is
 * saved as the "Index" preference. It also shows the saved coin total on start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelection : MonoBehaviour
{
    public Text totalCoins;
    /// <summary>
    /// Static, so the last picked object is shared by every instance and outlives this component.
    /// </summary>
    public static GameObject character;
    public List<GameObject> boxes = new List<GameObject>();
    public Color lightGrey;
    public Transform BackButton;
    /// <summary>
    /// Holds the Index value of the current pick. It is used both to un-highlight that box later
    /// and as the value saved to PlayerPrefs.
    /// </summary>
    private int previousIndex;
    // Start is called before the first frame update
    void Start()
    {
        totalCoins.text = "" + PlayerPrefs.GetInt("TotalCoins");
    }

    // Update is called once per frame
    void Update()
    {
       if (Input.GetMouseButtonDown(0))
       {
           Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); RaycastHit2D hit = Physics2D.Raycast(ray.origin, Vector2.zero); 
           if (hit) 
           {
               if (hit.transform.tag == "Character")
               {
                   if (character != null)
                   {
                       // A box with exactly one child has that child tinted too. Other child
                       // counts leave children untouched.
                       boxes[previousIndex].GetComponent<SpriteRenderer>().color = lightGrey;
                       if (boxes[previousIndex].transform.childCount == 1)
                       {
                           boxes[previousIndex].transform.GetChild(0).GetComponent<SpriteRenderer>().color = lightGrey;
                       }
                       character.transform.GetComponent<Animator>().enabled = false;
                       // The old pick is stopped and snapped back to the centre of its slot, since
                       // its animation may have moved it.
                       character.transform.localPosition = new Vector2(0, 0);
                   }
                   character = hit.transform.gameObject;
                   // The Index value doubles as the position in boxes, so it must be below
                   // boxes.Count.
                   previousIndex = character.transform.GetComponent<Index>().index;
                   boxes[previousIndex].GetComponent<SpriteRenderer>().color = Color.grey;
                   if (boxes[previousIndex].transform.childCount == 1)
                   {
                       boxes[previousIndex].transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.grey;
                   }
                   character.GetComponent<Animator>().enabled = true;
                   // CamFollow reads this "Index" preference as the skin to dress the player in.
                   PlayerPrefs.SetInt("Index", previousIndex);
               }
               
           }
       }
    }
}
