/*
 * Restores the store screen's unlocked squids and the current preview from PlayerPrefs, then lets
 * a click pick a new preview. Start reads three decimal-digit codes, FreeSquidCode,
 * FreeSquidCodeII and Character. Each digit switches one squid's sprite to full alpha and enables
 * its collider. The two free codes also set matching static flags on Preloader. Start then reads
 * Index to animate the saved selection. Update raycasts each click, and disabled colliders are not
 * hit, so a squid whose collider Start left off cannot be picked unless the scene enabled it. The
 * pick is saved back to Index for the next Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class SquidManager : MonoBehaviour
{
    /// <summary>
    /// Index-aligned with col, so squids[i] and col[i] belong to the same squid. Start reaches
    /// index 9, so both lists need at least ten entries.
    /// </summary>
    public List<SpriteRenderer> squids = new List<SpriteRenderer>();
    public List<BoxCollider2D> col = new List<BoxCollider2D>();
    /// <summary>
    /// Second set, paired with col2 the same way, also needing ten entries, driven by
    /// FreeSquidCodeII.
    /// </summary>
    public List<SpriteRenderer> squids2 = new List<SpriteRenderer>();
    public List<BoxCollider2D> col2 = new List<BoxCollider2D>();
    /// <summary>
    /// Bought squids paired with boughtCol; the Character code reaches index 7, so eight entries
    /// are needed.
    /// </summary>
    public List<SpriteRenderer> boughtSquids = new List<SpriteRenderer>();
    public List<BoxCollider2D> boughtCol = new List<BoxCollider2D>();
    /// <summary>
    /// The squid currently previewed with its Animator running; null until Start restores a nonzero
    /// Index or a click picks one.
    /// </summary>
    public GameObject storePreSquid;
    /// <summary>
    /// Activated only when the LimitedEdition key holds 1.
    /// </summary>
    public GameObject limitedEdiInvade;

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.HasKey("LimitedEdition") && PlayerPrefs.GetInt("LimitedEdition") == 1)
        {
            limitedEdiInvade.SetActive(true);
        }
        // Each code packs one flag per decimal digit, and the checks peel off powers of ten from
        // 10^9 down to 1. Example: 1000000101 takes 10^9 (squids[9]) and leaves 101, then takes
        // 100 (squids[2]) and leaves 1, then takes 1 (squids[0]). Each digit must be 0 or 1. Ten
        // such digits, 1111111111, still fit below int.MaxValue 2147483647.
        if (PlayerPrefs.HasKey("FreeSquidCode"))
        {
            int tempSquidCode = PlayerPrefs.GetInt("FreeSquidCode");
            if (tempSquidCode >= 1000000000)
            {
                // Alpha 1 shows the squid as unlocked, and the enabled collider lets Update's
                // raycast hit it.
                squids[9].color = new Color(255, 255, 255, 1);
                col[9].enabled = true;
                // Preloader keeps one static flag per free squid, set here for each unlocked
                // digit.
                Preloader.freesquid10 = true;
                tempSquidCode -= 1000000000;
            }
            if (tempSquidCode >= 100000000)
            {
                squids[8].color = new Color(255, 255, 255, 1);
                // Only this squid also hides its first child object when unlocked.
                squids[8].transform.GetChild(0).gameObject.SetActive(false);
                col[8].enabled = true;
                Preloader.freesquid9 = true;
                tempSquidCode -= 100000000;
            }
            if (tempSquidCode >= 10000000)
            {
                squids[7].color = new Color(255, 255, 255, 1);
                col[7].enabled = true;
                Preloader.freesquid8 = true;
                tempSquidCode -= 10000000;
            }
            if (tempSquidCode >= 1000000)
            {
                squids[6].color = new Color(255, 255, 255, 1);
                col[6].enabled = true;
                Preloader.freesquid7 = true;
                tempSquidCode -= 1000000;
            }
            if (tempSquidCode >= 100000)
            {
                squids[5].color = new Color(255, 255, 255, 1);
                col[5].enabled = true;
                Preloader.freesquid6 = true;
                tempSquidCode -= 100000;
            }
            if (tempSquidCode >= 10000)
            {
                squids[4].color = new Color(255, 255, 255, 1);
                col[4].enabled = true;
                Preloader.freesquid5 = true;
                tempSquidCode -= 10000;
            }
            if (tempSquidCode >= 1000)
            {
                squids[3].color = new Color(255, 255, 255, 1);
                col[3].enabled = true;
                Preloader.freesquid4 = true;
                tempSquidCode -= 1000;
            }
            if (tempSquidCode >= 100)
            {
                squids[2].color = new Color(255, 255, 255, 1);
                col[2].enabled = true;
                Preloader.freesquid3 = true;
                tempSquidCode -= 100;
            }
            if (tempSquidCode >= 10)
            {
                squids[1].color = new Color(255, 255, 255, 1);
                col[1].enabled = true;
                Preloader.freesquid2 = true;
                tempSquidCode -= 10;
            }
            if (tempSquidCode >= 1)
            {
                squids[0].color = new Color(255, 255, 255, 1);
                col[0].enabled = true;
                Preloader.freesquid1 = true;
                tempSquidCode -= 1;
            }
        }
        // Same digit decoding as above, applied to squids2, col2 and the freesquidII flags.
        if (PlayerPrefs.HasKey("FreeSquidCodeII"))
        {
            int tempSquidCode = PlayerPrefs.GetInt("FreeSquidCodeII");
            if (tempSquidCode >= 1000000000)
            {
                squids2[9].color = new Color(255, 255, 255, 1);
                col2[9].enabled = true;
                Preloader.freesquidII10 = true;
                tempSquidCode -= 1000000000;
            }
            if (tempSquidCode >= 100000000)
            {
                squids2[8].color = new Color(255, 255, 255, 1);
                col2[8].enabled = true;
                Preloader.freesquidII9 = true;
                tempSquidCode -= 100000000;
            }
            if (tempSquidCode >= 10000000)
            {
                squids2[7].color = new Color(255, 255, 255, 1);
                col2[7].enabled = true;
                Preloader.freesquidII8 = true;
                tempSquidCode -= 10000000;
            }
            if (tempSquidCode >= 1000000)
            {
                squids2[6].color = new Color(255, 255, 255, 1);
                col2[6].enabled = true;
                Preloader.freesquidII7 = true;
                tempSquidCode -= 1000000;
            }
            if (tempSquidCode >= 100000)
            {
                squids2[5].color = new Color(255, 255, 255, 1);
                col2[5].enabled = true;
                Preloader.freesquidII6 = true;
                tempSquidCode -= 100000;
            }
            if (tempSquidCode >= 10000)
            {
                squids2[4].color = new Color(255, 255, 255, 1);
                col2[4].enabled = true;
                Preloader.freesquidII5 = true;
                tempSquidCode -= 10000;
            }
            if (tempSquidCode >= 1000)
            {
                squids2[3].color = new Color(255, 255, 255, 1);
                col2[3].enabled = true;
                Preloader.freesquidII4 = true;
                tempSquidCode -= 1000;
            }
            if (tempSquidCode >= 100)
            {
                squids2[2].color = new Color(255, 255, 255, 1);
                col2[2].enabled = true;
                Preloader.freesquidII3 = true;
                tempSquidCode -= 100;
            }
            if (tempSquidCode >= 10)
            {
                squids2[1].color = new Color(255, 255, 255, 1);
                col2[1].enabled = true;
                Preloader.freesquidII2 = true;
                tempSquidCode -= 10;
            }
            if (tempSquidCode >= 1)
            {
                squids2[0].color = new Color(255, 255, 255, 1);
                col2[0].enabled = true;
                Preloader.freesquidII1 = true;
                tempSquidCode -= 1;
            }
        }
        // Character uses eight digits, 10^7 down to 1, for boughtSquids and sets no Preloader
        // flags. Example: 10000010 takes 10^7 (boughtSquids[7]) and leaves 10, then takes 10
        // (boughtSquids[1]).
        if (PlayerPrefs.HasKey("Character"))
        {
            int tempSquidCode = PlayerPrefs.GetInt("Character");
            if (tempSquidCode >= 10000000)
            {
                boughtSquids[7].color = new Color(255, 255, 255, 1);
                boughtCol[7].enabled = true;
                tempSquidCode -= 10000000;
            }
            if (tempSquidCode >= 1000000)
            {
                boughtSquids[6].color = new Color(255, 255, 255, 1);
                boughtCol[6].enabled = true;
                tempSquidCode -= 1000000;
            }
            if (tempSquidCode >= 100000)
            {
                boughtSquids[5].color = new Color(255, 255, 255, 1);
                boughtCol[5].enabled = true;
                tempSquidCode -= 100000;
            }
            if (tempSquidCode >= 10000)
            {
                boughtSquids[4].color = new Color(255, 255, 255, 1);
                boughtCol[4].enabled = true;
                tempSquidCode -= 10000;
            }
            if (tempSquidCode >= 1000)
            {
                boughtSquids[3].color = new Color(255, 255, 255, 1);
                boughtCol[3].enabled = true;
                tempSquidCode -= 1000;
            }
            if (tempSquidCode >= 100)
            {
                boughtSquids[2].color = new Color(255, 255, 255, 1);
                boughtCol[2].enabled = true;
                tempSquidCode -= 100;
            }
            if (tempSquidCode >= 10)
            {
                boughtSquids[1].color = new Color(255, 255, 255, 1);
                boughtCol[1].enabled = true;
                tempSquidCode -= 10;
            }
            if (tempSquidCode >= 1)
            {
                boughtSquids[0].color = new Color(255, 255, 255, 1);
                boughtCol[0].enabled = true;
                tempSquidCode -= 1;
            }
        }
        // Index is a single selection number: 1 to 8 map to boughtSquids[0..7], 9 to 18 to
        // squids[0..9], 19 and up to squids2. Example: 12 selects squids[3].
        int temp = PlayerPrefs.GetInt("Index");
        if (temp == 0)
        {
            // 0 (or an unset key) is the default squid, which this store does not show: no preview.
        }
        else if (temp < 9)
        {
            // Starting the Animator marks the saved pick as the preview. Storing it lets Update
            // stop it when another squid is clicked.
            boughtSquids[temp - 1].gameObject.GetComponent<Animator>().enabled = true;
            storePreSquid = boughtSquids[temp - 1].gameObject;
        }
        else if (temp < 19)
        {
            squids[temp - 9].gameObject.GetComponent<Animator>().enabled = true;
            storePreSquid = squids[temp - 9].gameObject;
        }
        else
        {
            // Example: 19 selects squids2[0] and 28 selects squids2[9].
            squids2[temp - 19].gameObject.GetComponent<Animator>().enabled = true;
            storePreSquid = squids2[temp - 19].gameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Picks run only on the frame the primary mouse button goes down.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // A zero direction makes the cast a point test that returns the collider under the
            // cursor, if any.
            RaycastHit2D hitInfo = Physics2D.Raycast(ray.origin, Vector2.zero);
            // RaycastHit2D converts to true only when something was hit. The tag check then keeps
            // colliders without the FreeSquid tag from being picked.
            if (hitInfo && hitInfo.transform.tag == "FreeSquid")
            {
                // Null when nothing has been previewed yet, as with Index 0 at start.
                if (storePreSquid != null)
                {
                    storePreSquid.GetComponent<Animator>().enabled = false;
                    // With its Animator off, the old preview is put back at its parent's origin in
                    // case the animation left it elsewhere.
                    storePreSquid.transform.localPosition = new Vector2(0f, 0f);
                }
                storePreSquid = hitInfo.transform.gameObject;
                storePreSquid.GetComponent<Animator>().enabled = true;
                // Saves the clicked squid's Index component value. It must follow the numbering
                // Start decodes, or the next Start will animate a different squid or index past
                // the end of a list.
                PlayerPrefs.SetInt("Index", storePreSquid.GetComponent<Index>().index);
            }
        }
    }
}
