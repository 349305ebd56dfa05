/*
 * A six-tap code entry for a one-time gem reward. Each click is counted by the tag of the 2D
 * collider it hits, and a tag adds to correctCode only when tapped at its expected position. After
 * six taps, a fully correct entry adds 10 to "Gem" and sets "FreeGems", and Delay closes the pad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NumPad : MonoBehaviour
{
    public int code = 0;
    /// <summary>
    /// Every recognized tag increments this, so it is the position the next tap is checked against.
    /// </summary>
    public int inputCount = 0;
    public GameObject cam;
    public int correctCode = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, Vector2.zero);

            if (hit)
            {
                // The expected order is ToCollect, Barrier, WasteProduct, Dash, Magnet, Coins. A
                // wrong or misplaced tag still counts a tap; for example, Dash first leaves
                // correctCode at most 5.
                if (hit.transform.tag == "ToCollect")
                {
                    if(inputCount == 0)
                    {
                        correctCode++;
                    }
                    inputCount++;
                }
                else if (hit.transform.tag == "Barrier")
                {
                    if (inputCount == 1)
                    {
                        correctCode++;
                    }
                    inputCount++;
                }
                else if (hit.transform.tag == "IceBlock")
                {
                    // IceBlock, Respawn and BigGap never add to correctCode, so tapping any of
                    // them rules out the reward.
                    code = code + 100;
                    inputCount++;
                }
                else if (hit.transform.tag == "Respawn")
                {
                    code = code + 1000;
                    inputCount++;
                }
                else if (hit.transform.tag == "Dash")
                {
                    if (inputCount == 3)
                    {
                        correctCode++;
                    }
                    inputCount++;
                }
                else if (hit.transform.tag == "BigGap")
                {
                    code = code + 100000;
                    inputCount++;
                }
                else if (hit.transform.tag == "Magnet")
                {
                    if (inputCount == 4)
                    {
                        correctCode++;
                    }
                    inputCount++;
                }
                else if (hit.transform.tag == "Coins")
                {
                    if (inputCount == 5)
                    {
                        correctCode++;
                    }
                    inputCount++;
                }
                else if (hit.transform.tag == "WasteProduct")
                {
                    if (inputCount == 2)
                    {
                        correctCode ++;
                    }
                    inputCount++;
                }
            }
        }

        // Checked every frame; the "FreeGems" test limits the award to once.
        if (inputCount == 6)
        {
            if (correctCode == 6 && !PlayerPrefs.HasKey("FreeGems"))
            {
                PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") + 10);
                PlayerPrefs.SetInt("FreeGems", 1);
            }
            StartCoroutine(Delay());
        }
    }

    /// <summary>
    /// Moves cam by (+20, +20), reversing LockManager's shift, and then hides the pad.
    /// </summary>
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(.4f);
        cam.transform.position = new Vector3(cam.transform.position.x + 20, cam.transform.position.y + 20, cam.transform.position.z);
        gameObject.SetActive(false);
    }
}
