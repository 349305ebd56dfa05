/*
 * Runs the tutorial overlay on the moving object. While Movement.tutorial is set, it shows a
 * dimmer and a text box. At fixed x positions it slows the Movement to 2.5, fades the dimmer in
 * and shows a lesson line. A click becomes possible through ClickTimer 0.5 s after a lesson
 * appears and sets fadeComment. That fades dimmer and text out and restores speed 3.8, and passing
 * the next reset x clears fadeComment so the following stop can show. Once Movement.dieCount
 * exceeds 5, it spawns two arrows a single time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TutorialComments : MonoBehaviour
{
    /// <summary>
    /// The Movement on this same object; this script writes its moveSpeed and gateCount, and the
    /// stops are read from this object's x position.
    /// </summary>
    Movement movement;
    public GameObject blueScreen, arrow;
    /// <summary>
    /// Cached renderer of blueScreen, whose alpha moves between 0 and 0.6.
    /// </summary>
    SpriteRenderer blueScreenColor;
    Text textHolder;
    public GameObject WelcomeText;
    /// <summary>
    /// enableClick gates the click that dismisses a lesson. fadeComment true means the overlay is
    /// fading out instead of showing.
    /// </summary>
    public bool enableClick, fadeComment;
    int textState;

    void Start()
    {
        // Without the static tutorial flag, the welcome text object and this component are
        // destroyed, so Update never drives the overlay.
        if (Movement.tutorial)
        {
            movement = transform.GetComponent<Movement>();
            blueScreenColor = blueScreen.GetComponent<SpriteRenderer>();
            textHolder = WelcomeText.GetComponent<Text>();
            // Starts the dimmer already at 0.6 alpha, the same level the fade-in Lerps in Update
            // aim for.
            blueScreenColor.color = new Color(blueScreenColor.color.r, blueScreenColor.color.g, blueScreenColor.color.b, 0.6f);
            WelcomeText.SetActive(true);
            // The first click can end the welcome only after ClickTimer's half second.
            StartCoroutine(ClickTimer());
        }
        else
        {
            Destroy(WelcomeText);
            Destroy(this);
        }
    }

    void Update()
    {
        // Covers the tutorial flag being cleared mid-run, and the else keeps the overlay logic
        // from running on the frame the component is removed.
        if (!Movement.tutorial)
        {
            Destroy(this);
        }
        else
	{
        if (!fadeComment)
        {
            // The start point uses exact float equality, while later stops use Mathf.Approximately
            // and tolerate tiny rounding in the position.
            if (transform.position.x == 0)
            {
                // Each stop slows the mover to 2.5 and eases dimmer and text toward visible. With
                // a factor of 5 times deltaTime at 60 fps, each frame closes about 8% of the
                // remaining gap.
                movement.moveSpeed = 2.5f;
                blueScreenColor.color = Color.Lerp(blueScreenColor.color, new Color(blueScreenColor.color.r, blueScreenColor.color.g,
                blueScreenColor.color.b, 0.6f), Time.deltaTime * 5f);
                textHolder.color = Color.Lerp(textHolder.color, new Color(255f, 255f, 255f, 1f), Time.deltaTime * 7f);

            }
            else if (Mathf.Approximately(transform.position.x, 16))
            {
                // The stops at 16, 40, 52, 64 and 84 differ only in font size and text.
                textHolder.fontSize = 70;
                movement.moveSpeed = 2.5f;
                // ClickTimer is started on every frame spent at a stop, and the first one to
                // finish sets enableClick after 0.5 s.
                StartCoroutine(ClickTimer());
                textHolder.text = "第一课：\n \n选择正确的道路";
                blueScreenColor.color = Color.Lerp(blueScreenColor.color, new Color(blueScreenColor.color.r, blueScreenColor.color.g,
                blueScreenColor.color.b, 0.6f), Time.deltaTime * 5f);
                textHolder.color = Color.Lerp(textHolder.color, new Color(255f, 255f, 255f, 1f), Time.deltaTime * 7f);

            }
            else if (Mathf.Approximately(transform.position.x, 40))
            {
                textHolder.fontSize = 60;
                movement.moveSpeed = 2.5f;
                StartCoroutine(ClickTimer());
                textHolder.text = "第二课：\n \n没有死路\n \n自己选择路";
                blueScreenColor.color = Color.Lerp(blueScreenColor.color, new Color(blueScreenColor.color.r, blueScreenColor.color.g,
                blueScreenColor.color.b, 0.6f), Time.deltaTime * 5f);
                textHolder.color = Color.Lerp(textHolder.color, new Color(255f, 255f, 255f, 1f), Time.deltaTime * 7f);

            }
            else if (Mathf.Approximately(transform.position.x, 52))
            {
                textHolder.fontSize = 70;
                movement.moveSpeed = 2.5f;
                StartCoroutine(ClickTimer());
                textHolder.text = "第三课：\n \n自行承担风险";
                blueScreenColor.color = Color.Lerp(blueScreenColor.color, new Color(blueScreenColor.color.r, blueScreenColor.color.g,
                blueScreenColor.color.b, 0.6f), Time.deltaTime * 5f);
                textHolder.color = Color.Lerp(textHolder.color, new Color(255f, 255f, 255f, 1f), Time.deltaTime * 7f);

            }
            else if (Mathf.Approximately(transform.position.x, 64))
            {
                textHolder.fontSize = 70;
                movement.moveSpeed = 2.5f;
                StartCoroutine(ClickTimer());
                textHolder.text = "第四课：\n \n跑吧\n \n别回头";
                blueScreenColor.color = Color.Lerp(blueScreenColor.color, new Color(blueScreenColor.color.r, blueScreenColor.color.g,
                blueScreenColor.color.b, 0.6f), Time.deltaTime * 5f);
                textHolder.color = Color.Lerp(textHolder.color, new Color(255f, 255f, 255f, 1f), Time.deltaTime * 7f);

            }
            else if (Mathf.Approximately(transform.position.x, 84))
            {
                textHolder.fontSize = 70;
                movement.moveSpeed = 2.5f;
                StartCoroutine(ClickTimer());
                textHolder.text = "试试看连点3次";
                blueScreenColor.color = Color.Lerp(blueScreenColor.color, new Color(blueScreenColor.color.r, blueScreenColor.color.g,
                blueScreenColor.color.b, 0.6f), Time.deltaTime * 5f);
                textHolder.color = Color.Lerp(textHolder.color, new Color(255f, 255f, 255f, 1f), Time.deltaTime * 7f);

            }
        }
        else
        {
            // Fading out uses slower factors than fading in. At 60 fps alpha drops about 5% a
            // frame, so 0.6 reaches 0.1 after roughly 35 frames.
            blueScreenColor.color = Color.Lerp(blueScreenColor.color, new Color(blueScreenColor.color.r, blueScreenColor.color.g,
                blueScreenColor.color.b, 0f), Time.deltaTime * 3f);
            textHolder.color = Color.Lerp(textHolder.color, new Color(255f, 255f, 255f, 0f), Time.deltaTime * 4f);

            // Lerp never reaches zero, so below 0.1 it snaps to clear. gateCount counts the hint
            // once, on the frame the dimmer clears.
            if (blueScreenColor.color.a <= 0.1f)
            {
                if (blueScreenColor.color.a > 0)
                {
                    movement.gateCount++;
                }
                blueScreenColor.color = new Color(blueScreenColor.color.r, blueScreenColor.color.g, blueScreenColor.color.b, 0f);
                textHolder.color = new Color(255f, 255f, 255f, 0f);
                // The mover returns to full speed 3.8 only once the dimmer is clear.
                movement.moveSpeed = 3.8f;
            }
            // Each reset x lies before a stop: 4 before 16, 24 before 40, 44 before 52, 60 before
            // 64 and 72 before 84. These use exact float equality, so Movement must land on these
            // values exactly.
            if (transform.position.x == 4 || transform.position.x == 24 || transform.position.x == 44 || transform.position.x == 60 || transform.position.x == 72)
            {
                fadeComment = false;
            }
        }
        // Clicks count only while enableClick is set, and clearing it makes one click start one
        // fade.
        if (Input.GetMouseButtonDown(0) && enableClick)
        {
            fadeComment = true;
            enableClick = false;
        }
        // Setting dieCount to 101 moves it past this window, so the arrows spawn once unless
        // something lowers dieCount again.
        if (Movement.dieCount > 5 && Movement.dieCount < 100)
        {
            Instantiate(arrow, new Vector2(16.19f, 0.23f), Quaternion.identity);
            Instantiate(arrow, new Vector2(32.13f, 3.02f), Quaternion.identity);
            Movement.dieCount = 101;
        }
	}

    }

    /// <summary>
    /// Opens the click window half a second after it is started.
    /// </summary>
    IEnumerator ClickTimer()
    {
        yield return new WaitForSeconds(.5f);
        enableClick = true;
    }
}
