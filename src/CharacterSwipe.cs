/*
 * Slides a two-page panel. A tap on "SpeedIncrease" heads to page one and a tap on "Coins" heads
 * to page two. Each frame eases the panel toward the target. When it arrives it stops, hides the
 * other page's text and swaps which arrow button shows.
 */
using UnityEngine;

public class CharacterSwipe : MonoBehaviour
{
    /// <summary>
    /// 0 means idle, 1 means sliding to pageOnePos and 2 means sliding to pageTwoPos.
    /// </summary>
    private int page;
    public Vector2 pageOnePos;
    public GameObject pageOneText;
    public GameObject pageTwoText;
    public Vector2 pageTwoPos;
    public GameObject leftButton;
    public GameObject rightButton;
    void Update()
    {
       if (Input.GetMouseButtonDown(0))
       {
           Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
           RaycastHit2D hit = Physics2D.Raycast(ray.origin, Vector2.zero); 
           if (hit) 
           {
               if (hit.transform.tag == "Coins")
               {
                   // Taps are ignored while a slide is under way, because page is only non-zero
                   // until arrival.
                   if (page == 0)
                   {
                       page = 2;
                       pageTwoText.SetActive(true);
                   }
               }
               if (hit.transform.tag == "SpeedIncrease")
               {
                   if (page == 0)
                   {
                       page = 1;
                       pageOneText.SetActive(true);
                   }
               }
           }
       }
       if (page == 1)
       {
           transform.localPosition = Vector2.Lerp(transform.localPosition, pageOnePos, Time.deltaTime * 3);
           // Arrival is checked on x only, within 0.05, since Lerp alone would never reach the
           // target exactly.
           if (Mathf.Abs(transform.localPosition.x - pageOnePos.x) < 0.05f)
           {
               page = 0;
               pageTwoText.SetActive(false);
               leftButton.SetActive(false);
               rightButton.SetActive(true);
           }
       }
       else if(page == 2)
       {
           transform.localPosition = Vector2.Lerp(transform.localPosition, pageTwoPos, Time.deltaTime * 3);
           if (Mathf.Abs(transform.localPosition.x - pageTwoPos.x) < 0.05f)
           {
               page = 0;
               pageOneText.SetActive(false);
               leftButton.SetActive(true);
               rightButton.SetActive(false);
           }
       }
    }
}
