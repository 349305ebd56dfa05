/*
 * Handles trigger contacts in one of two modes, chosen by screenCheck. Without it, the component
 * borrows obstacle lists from the Movement on babySquid, then hides or destroys the obstacles,
 * pickups and markers that enter it. With it, only moving ice blocks are handled, and they lose
 * their collider.
 */
using System.Collections.Generic;
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    public bool screenCheck;
    public Transform babySquid;
    public List<GameObject> eightIceBlocks = new List<GameObject>();
    public List <GameObject> eightIceBlocksII = new List<GameObject>();
    public List<GameObject> sideSpikes = new List<GameObject>();
    public GameObject barrierPrefab;
    public GameObject challengeThree, challengeFour;
    public GameObject coinI, coinII, coinIII;
    public Movement movement;

    // Start is called before the first frame update
    void Start()
    {
        if (!screenCheck)
        {
            // Assigns the same list objects that Movement holds, so changes made there are seen
            // here. This must run before any trigger, since movement is read there.
            movement = babySquid.GetComponent<Movement>();
            eightIceBlocks = movement.sixIceBlocks;
            eightIceBlocksII = movement.sixIceBlocksII;
            sideSpikes = movement.sideSpikes;
            barrierPrefab = movement.barrierPrefab;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (!screenCheck)
        {
            // Obstacles are matched through their parent. Objects with no parent, or parented to
            // camera, Retry or Player objects, are skipped.
            if (col.transform.parent != null && col.transform.parent.tag != "MainCamera" && col.transform.parent.tag != "Retry" && col.transform.parent.tag != "Player")
            {
                // The score picks which pool to search: at 25 or below the first ice list, above
                // it the second. A match is hidden, not destroyed.
                if (movement.score <= 25)
                {
                    for (int i = 0; i < eightIceBlocks.Count; i++)
                    {
                        if (eightIceBlocks[i] == col.transform.parent.gameObject)
                        {
                            col.transform.parent.gameObject.SetActive(false);
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < eightIceBlocksII.Count; i++)
                    {
                        if (eightIceBlocksII[i] == col.transform.parent.gameObject)
                        {
                            col.transform.parent.gameObject.SetActive(false);
                            break;
                        }
                    }
                }

                for (int i = 0; i < sideSpikes.Count; i++)
                {
                    if (sideSpikes[i] == col.transform.parent.gameObject)
                    {
                        col.transform.parent.gameObject.SetActive(false);
                        break;
                    }
                }

                // Parents of lerping colliders, switching ice and moving ice are destroyed
                // outright instead.
                if (col.GetComponent<Lerping>() != null)
                {
                    Destroy(col.transform.parent.gameObject);
                }

                if (col.transform.parent.GetComponent<SwitchPos>() != null || col.transform.parent.GetComponent<MovvingIce>() != null)
                {
                    Destroy(col.transform.parent.gameObject);
                }
            }

            // Speed pickups are hidden and their sprite colour is reset.
            if (col.transform.tag == "SpeedIncrease")
            {
                col.gameObject.SetActive(false);
                col.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
            }

            if (col.transform.tag == "FinishingLine")
            {
                Destroy(col.gameObject);
            }

            if (col.transform.tag == "ReviveBand")
            {
                col.gameObject.SetActive(false);
            }

            // A coin group is hidden and its coins are turned back on, unless the magnet is on, in
            // which case the group is destroyed.
            if (col.transform.tag == "CoinParent")
            {
                col.gameObject.SetActive(false);
                if (!Movement.magnetized)
                {
                    for (int i = 0; i < col.transform.childCount; i++)
                    {
                        col.transform.GetChild(i).gameObject.SetActive(true);
                    }
                }
                else
                {
                    Destroy(col.gameObject);
                }
            }

            if (col.transform.tag == "ToCollect")
            {
                col.gameObject.SetActive(false);
            }
        }
        else
        {
            // In screen-check mode, only ice blocks that carry Lerping lose their box collider, so
            // they stop triggering.
            if (col.transform.tag == "IceBlock")
            {
                if(col.GetComponent<Lerping>() != null)
                {
                    Destroy(col.GetComponent<BoxCollider2D>());
                }
            }
        }
    }
}
