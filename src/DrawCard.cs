/*
 * Drives a card reward sequence, using the clicked field as a step counter: even values wait for a
 * click, and odd values wait for DelayNextClick to move them on. The first click starts the head
 * animation, the second must hit a Dash, BigGap or Magnet card, the third reveals a random reward,
 * and the fourth destroys the whole setup. Update moves the picked card toward the camera while
 * zooming in, then slides it aside once it is revealed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrawCard : MonoBehaviour
{
    public List<string> allRemarks = new List<string>();
    public List<Sprite> rewards = new List<Sprite>();

    public int clicked;
    public GameObject rewardHead, card, cardHolder, firework, cam, spriteHolder;
    public Text remarks;
    public Camera camSize;
    public Vector3 camPrePos, camMove;
    public Animator upDown;
    public bool reveal;

    void Start()
    {
        camPrePos = cam.transform.position;
        if (cam != null)
        {
            cam.GetComponent<Camera>().orthographicSize = 6;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (clicked == 0)
            {
                rewardHead.GetComponent<Animator>().enabled = true;
                upDown.enabled = false;
                StartCoroutine(DelayEffects());
                // clicked must change before DelayNextClick starts, because the coroutine reads it
                // on its first step to choose the delay and the next value.
                clicked = 1;
                StartCoroutine(DelayNextClick());
            }
            else if(clicked == 2)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // A zero-length 2D raycast from the click point returns the collider under the
                // cursor.
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, Vector2.zero);

                if (hit)
                {
                    if (hit.transform.tag == "Dash" || hit.transform.tag == "BigGap" || hit.transform.tag == "Magnet")
                    {
                        // The hit card is detached from its parent so it can move freely in world
                        // space.
                        hit.transform.parent = null;
                        cardHolder = hit.transform.gameObject;
                        card.GetComponent<Animator>().enabled = false;

                        firework.transform.localPosition = cardHolder.transform.localPosition;
                        firework.SetActive(true);

                        clicked = 3;
                        StartCoroutine(DelayNextClick());
                    }
                }
            }
            else if(clicked == 4)
            {
                reveal = true;
                Card();
                clicked = 5;
                StartCoroutine(DelayNextClick());
            }
            else if(clicked == 6)
            {
                Destroy(spriteHolder);
                Destroy(cardHolder);
                Destroy(transform.parent.gameObject);
            }
        }

        // Until the reveal, the chosen card eases toward the camera centre, this object drops to a
        // local y of -20, and the orthographic size shrinks to about 3.
        if (cardHolder != null && !reveal)
        {
            cardHolder.transform.position = Vector2.Lerp(cardHolder.transform.position, new Vector3(cam.transform.position.x, cam.transform.position.y, 0), Time.deltaTime * 5f);
            transform.localPosition = Vector2.Lerp(transform.localPosition, new Vector2(transform.localPosition.x, -20), Time.deltaTime * 10);
            if (camSize.orthographicSize > 3)
            {
                camSize.orthographicSize -= Time.deltaTime * 5;
            }
        }

        if(reveal)
        {
            cardHolder.transform.position = Vector2.Lerp(cardHolder.transform.position, new Vector3(cam.transform.position.x + 4, cardHolder.transform.position.y, 0), Time.deltaTime * 4f);
        }
    }

    IEnumerator DelayEffects()
    {
        yield return new WaitForSeconds(1.4f);
        card.SetActive(true);
    }

    IEnumerator DelayNextClick()
    {
        // Timing: 1 becomes 2 and 3 becomes 4 after 1.5 s. Any other value, used after the reveal
        // at 5, becomes 6 after 0.3 s.
        if(clicked == 1)
        {
            yield return new WaitForSeconds(1.5f);
            clicked = 2;
        }
        else if(clicked == 3)
        {
            yield return new WaitForSeconds(1.5f);
            clicked = 4;
        }
        else
        {
            yield return new WaitForSeconds(0.3f);
            clicked = 6;
        }
    }

    public void Card()
    {
        // One random index selects both the sprite and the remark, so rewards and allRemarks must
        // stay the same length and order.
        int anyNum = Random.Range(0, rewards.Count);
        spriteHolder.transform.parent = null;

        spriteHolder.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = rewards[anyNum];
        remarks.text = allRemarks[anyNum];

        firework.transform.position = spriteHolder.transform.position;
        spriteHolder.SetActive(true);
        spriteHolder.transform.position = cardHolder.transform.position;
    }
}
