/*
 * Runs an achievement panel: on start it reads earned and claimed flags from the static Preloader
 * class, tints each row yellow (earned but unclaimed) or green (claimed), and spawns a clickable
 * reward icon with a numeric code for every unclaimed row. Update resolves mouse clicks with a 2D
 * point raycast and acts on the hit object's tag: a "Dash" object toggles a smooth vertical
 * scroll, a "Lock" icon claims its code, and "Player" clicks step the reward popup along. A claim
 * writes progress to PlayerPrefs and Preloader, then opens a popup. The popup runs in a fixed
 * order: the first click waits out an effect, coins then count up in ticks and are saved, and a
 * further click or Escape closes it. The fields clickNum, enableClick and storeReward carry the
 * popup's state between Update and the coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Achievements : MonoBehaviour
{

    /// <summary>
    /// Row sprites by index: 0–8 for achievements 1–9, 9 shared by achievements 10, 11 and 12,
    /// 10–17 for beginner entries 1–8, and 18 for achievement 13. Start and Update index it
    /// directly, so it needs at least 19 entries, each with a SpriteRenderer.
    /// </summary>
    public List<GameObject> images = new List<GameObject>();
    public GameObject totalCoins;
    public Text totalCoinsText;
    /// <summary>
    /// Running coin total shown during the count-up. It is loaded from "TotalCoins" at claim time
    /// and written back when CoinIncrease finishes.
    /// </summary>
    public int coinCount;
    /// <summary>
    /// Hidden 1.7 s after the first popup click; nothing in this class turns it back on.
    /// </summary>
    public GameObject effects;

    /// <summary>
    /// Prefab cloned for each unclaimed row. Start writes the code into its child at index 1, and
    /// Update reads the code from the "Lock" object that was hit and destroys that object's parent,
    /// so the clickable "Lock" object must be that child.
    /// </summary>
    public GameObject rewardIcon;
    public GameObject storeHit;
    public GameObject downIcon;
    public bool clicked;

    public Text one;
    public Text two;
    public Text three;
    public Text four;
    public Text five;
    public Text six;
    public Text seven;
    public Text eight;
    public Text nine;
    public Text ten;
    public Text eleven;
    public Text beginOne;
    public Text beginTwo;
    public Text beginThree;
    public Text beginFour;
    public Text beginFive;
    public Text beginSix;
    public Text beginSeven;
    public Text beginEight;

    /// <summary>
    /// Panel y minus 4.4, set again at the end of Start; the scroll targets are midPos minus 4.4
    /// and midPos plus 4.4.
    /// </summary>
    float midPos;
    /// <summary>
    /// Target y of a scroll in progress; -1 means no scroll is running, and Update stops moving the
    /// panel once the value is reset to it.
    /// </summary>
    float scrollDown = -1;
    /// <summary>
    /// Flipped by each "Dash" click; true selects the lower scroll target.
    /// </summary>
    public bool down;
    /// <summary>
    /// True from a claim until CoinIncrease finishes; while true, "Lock" clicks are ignored.
    /// </summary>
    public bool enableClick;

    public GameObject rewardd;
    /// <summary>
    /// The live popup instance, or null when no popup is open. It is destroyed by either close
    /// path, and "Lock" clicks are refused while it exists.
    /// </summary>
    public GameObject storeReward;
    public AudioSource source;

    /// <summary>
    /// Popup stage: 0 waits for the first "Player" click, 1 means the delay and count-up are
    /// running, and 2 means the popup can be closed.
    /// </summary>
    int clickNum;
    public Text rewardComment;
    /// <summary>
    /// Tick count for CoinIncrease, 10 or 5, and it also sets the coins added per tick. An
    /// unrecognised code leaves the value from the previous claim, which starts at 0.
    /// </summary>
    int coinIncreaser;

    public Transform theParent;

    /// <summary>
    /// Runs in three passes: earned but unclaimed rows turn yellow and get icons, then claimed rows
    /// are forced green, then the beginner rows may be rewritten and the panel moved, and midPos is
    /// taken last.
    /// </summary>
    void Start()
    {
        midPos = transform.position.y - 4.4f;
        // Every block follows one pattern: when earned, set the row text; when also unclaimed,
        // tint the row yellow and clone an icon at the prefab's own x and the row's y plus 0.05.
        if (Preloader.achievement1)
        {
            one.text = "施展了一次4连冲";
            if(Preloader.collect1 == false)
            {
                images[0].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[0].transform.position.y + 0.05f),
                Quaternion.identity);
                // Achievements 1 to 9 and 10 use successive powers of ten, from 1 up to
                // 1000000000, as codes, so each code names exactly one row when Update reads it
                // back.
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 1;
                // Icons are parented to the panel's parent, not to the panel itself.
                instance.transform.parent = transform.parent;

            }
          
        }
        // Fewer than five super dashes revokes a set achievement2 and takes its digit, 10, off
        // "Skilled".
        if(PlayerPrefs.GetInt("SuperDashCount") < 5 && Preloader.achievement2)
        {
            Preloader.achievement2 = false;
            PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") - 10);
        }
        if (Preloader.achievement2)
        {
            two.text = "超级冲刺" + PlayerPrefs.GetInt("SuperDashCount") + " 次";
            if (Preloader.collect2 == false)
            {
                images[1].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[1].transform.position.y + 0.05f),
               Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 10;
            }

        }
        if (Preloader.achievement3)
        {
            three.text = "超级冲刺连击" + PlayerPrefs.GetInt("DashInOneGo");
            if (Preloader.collect3 == false)
            {
                images[2].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[2].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 100;
            }
        }
        if (Preloader.achievement4)
        {
            four.text = "8次以上跳跃依旧在同一条线内";
            if (Preloader.collect4 == false)
            {
                images[3].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[3].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 1000;
            }
        }
        if (Preloader.achievement5)
        {
            five.text = "不在同一条线内跳跃超过1次";
            if (Preloader.collect5 == false)
            {
                images[4].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[4].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 10000;
            }
        }
        if (Preloader.achievement6)
        {
            six.text = "50秒内获得了50分";
            if (Preloader.collect6 == false)
            {
                images[5].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[5].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 100000;
            }
        }
        if (Preloader.achievement7)
        {
            seven.text = "连击冲刺并同时获得一只冲刺鱿鱼";
            if(Preloader.collect7 == false)
            {
                images[6].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[6].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 1000000;
            }
        }
        if (Preloader.achievement8)
        {
            eight.text = "冲刺通过一处移动尖刺并施展连击冲刺";
            if(Preloader.collect8 == false)
            {
                images[7].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[7].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 10000000;
            }
        }
        if (Preloader.achievement9)
        {
            nine.text = "冲刺通过一处红色尖刺并施展连击冲刺";
            if(Preloader.collect9 == false)
            {
                images[8].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[8].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 100000000;
            }
        }
        // Achievements 11, 12 and 10 all write ten.text in that order, so the last earned tier's
        // text stays. For example, with 11 and 12 earned, the row shows achievement 12's text.
        if (Preloader.achievement11)
        {
            ten.text = "获得50分";
            if(Preloader.collect11 == false)
            {
                images[9].GetComponent<SpriteRenderer>().color = Color.yellow;
                // Achievements 10, 11 and 12 share row images[9]. A reward icon for 11 is spawned
                // only while 12 and 10 are each neither earned nor claimed, so a higher score tier
                // takes the row instead of the lower one.
                if (!Preloader.achievement12 && !Preloader.collect12 && !Preloader.achievement10 && !Preloader.collect10)
                {
                    GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[9].transform.position.y + 0.05f),
                Quaternion.identity);
                    instance.transform.parent = transform.parent;
                    instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 3;
                }
                
            }


            
        }
        if (Preloader.achievement12)
        {
            ten.text = "获得70分";
            if(Preloader.collect12 == false)
            {
                images[9].GetComponent<SpriteRenderer>().color = Color.yellow;
                // Achievement 12's icon is spawned only when achievement 10 is neither earned nor
                // claimed. With 11 and 12 earned and nothing claimed, 11's icon is skipped and
                // 12's icon gets code 300.
                if(!Preloader.achievement10 && !Preloader.collect10)
                {
                    GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[9].transform.position.y + 0.05f),
                Quaternion.identity);
                    instance.transform.parent = transform.parent;
                    instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 300;
                }
               
            }
            
        }
        if (Preloader.achievement10)
        {
            ten.text = "获得100分";
            if(Preloader.collect10 == false)
            {
                images[9].GetComponent<SpriteRenderer>().color = Color.yellow;
                // The top tier's icon has no extra condition and spawns whenever achievement 10 is
                // earned but unclaimed.
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[9].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 1000000000;
            }
        }
        //beginner stuff
        if (Preloader.beginner1)
        {
            beginOne.text = "收集一只双倍硬币鱿鱼";
            if(Preloader.beginnerCo1 == false)
            {
                images[10].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[10].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                // Beginner codes are 2 times a power of ten, from 2 for entry 1 to 20000000 for
                // entry 8, so they never equal an achievement code.
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 2;

            }
        }
        if (Preloader.beginner2)
        {
            beginTwo.text = "收集一只冲刺鱿鱼";
            if (Preloader.beginnerCo2 == false)
            {
                images[11].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[11].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 20;

            }
        }
        if (Preloader.beginner3)
        {
            beginThree.text = "收集一只磁铁鱿鱼";
            if (Preloader.beginnerCo3 == false)
            {
                images[12].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[12].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 200;

            }
        }
        if (Preloader.beginner4)
        {
            beginFour.text = "收集一只大空档鱿鱼";
            if (Preloader.beginnerCo4 == false)
            {
                images[13].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[13].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 2000;

            }
        }
        if (Preloader.beginner5)
        {
            beginFive.text = "收集一只生命鱿鱼";
            if (Preloader.beginnerCo5 == false)
            {
                images[14].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[14].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 20000;

            }
        }
        if (Preloader.beginner6)
        {
            beginSix.text = "收集一只广告鱿鱼";
            if (Preloader.beginnerCo6 == false)
            {
                images[15].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[15].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 200000;

            }
        }
        if (Preloader.beginner7)
        {
            beginSeven.text = "收到你的第一个挑战";
            if (Preloader.beginnerCo7 == false)
            {
                images[16].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[16].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 2000000;

            }
        }
        if (Preloader.beginner8)
        {
            beginEight.text = "施展了一次3连冲";
            if(Preloader.beginnerCo8 == false)
            {
                images[17].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[17].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 20000000;
            }
        }




        // Achievement 13 uses row 18, after the beginner rows, and code 30000, which lies outside
        // both the power-of-ten series and the doubled series.
        if (Preloader.achievement13)
        {
            eleven.text = "施展了一次5连冲";
            if(Preloader.collect13 == false)
            {
                images[18].GetComponent<SpriteRenderer>().color = Color.yellow;
                GameObject instance = Instantiate(rewardIcon, new Vector2(rewardIcon.transform.position.x, images[18].transform.position.y + 0.05f),
                Quaternion.identity);
                instance.transform.parent = transform.parent;
                instance.transform.GetChild(1).GetComponent<CoinToCollect>().code = 30000;
            }
        }

        //check is already collected

        if (Preloader.collect1)
        {
            // This pass runs after the yellow pass, so any claimed row ends up green whatever the
            // earlier blocks set.
            images[0].GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Preloader.collect2)
        {
            images[1].GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Preloader.collect3)
        {
            images[2].GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Preloader.collect4)
        {
            images[3].GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Preloader.collect5)
        {
            images[4].GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Preloader.collect6)
        {
            images[5].GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Preloader.collect7)
        {
            images[6].GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Preloader.collect8)
        {
            images[7].GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Preloader.collect9)
        {
            images[8].GetComponent<SpriteRenderer>().color = Color.green;
        }
        // && binds tighter than ||. The row turns green if 10 is claimed, if 11 is claimed while
        // neither 10 nor 12 is earned, or if 12 is claimed while 10 is not earned. For example,
        // with 11 and 12 earned and only 11 claimed, all three terms are false, so the row stays
        // yellow with 12's icon.
        if (Preloader.collect10 ||
            (Preloader.collect11 && !Preloader.achievement10 && !Preloader.achievement12
            || Preloader.collect12 && !Preloader.achievement10))
        {
            images[9].GetComponent<SpriteRenderer>().color = Color.green;
        }


        if (Preloader.beginnerCo1)
        {
            images[10].GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Preloader.beginnerCo2)
        {
            images[11].GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Preloader.beginnerCo3)
        {
            images[12].GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Preloader.beginnerCo4)
        {
            images[13].GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Preloader.beginnerCo5)
        {
            images[14].GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Preloader.beginnerCo6)
        {
            images[15].GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Preloader.beginnerCo7)
        {
            images[16].GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Preloader.beginnerCo8)
        {
            images[17].GetComponent<SpriteRenderer>().color = Color.green;
        }
        if (Preloader.collect13)
        {
            images[18].GetComponent<SpriteRenderer>().color = Color.green;
        }

        //afer collect all beginner stuff
        if(Preloader.beginner1 && Preloader.beginnerCo1 &&
            Preloader.beginner2 && Preloader.beginnerCo2 && 
            Preloader.beginner3 && Preloader.beginnerCo3 && 
            Preloader.beginner4 && Preloader.beginnerCo4 &&
            Preloader.beginner5 && Preloader.beginnerCo5 &&
            Preloader.beginner6 && Preloader.beginnerCo6)
        {
            // The condition covers only beginner entries 1 to 6, each earned and claimed; entries
            // 7 and 8 are not checked. Four rows are then relabelled with combined texts, and the
            // panel moves to local y -8.3 with z -10.
            beginFour.text = "收集了双倍硬币鱿鱼";
            beginFive.text = "收集了冲刺鱿鱼和磁铁鱿鱼";
            beginSix.text = "收集了大空档鱿鱼和额外生命鱿鱼";
            beginSeven.text = "收集了广告鱿鱼和你的第一个任务";
            transform.localPosition = new Vector3(transform.localPosition.x, -8.3f, -10);
        }

        // Taken after the possible move, so the scroll targets follow the final position. For
        // example, a world y of 1.0 gives midPos -3.4, a lower target of -7.8 and an upper target
        // of 1.0.
        midPos = transform.position.y - 4.4f;
    }

    void Update()
    {
        // Escape closes the popup only once counting has finished (clickNum 2), with the same
        // steps as the "Player"-click close below.
        if (Input.GetKeyDown(KeyCode.Escape) && clickNum == 2)
        {
            Destroy(storeReward);
            rewardComment.gameObject.SetActive(false);
            clickNum = 0;
            totalCoins.SetActive(false);
            downIcon.SetActive(true);
        }

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // A zero-direction ray returns the collider under the click point, and only that
            // single hit is checked. The RaycastHit2D converts to true only when a collider was
            // found.
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, Vector2.zero);
            if (hit)
            {
                if (hit.transform.tag == "Dash")
                {
                    // Each click switches direction, so clicks alternate between the lower and the
                    // upper target.
                    down = !down;
                    if (down)
                    {
                        scrollDown = midPos - 4.4f;
                    }
                    else
                    {
                        scrollDown = midPos + 4.4f;
                    }
                    // Mirrors the clicked object's x scale on every click, so its facing flips
                    // with each direction change.
                    hit.transform.localScale = new Vector2(hit.transform.localScale.x * -1, hit.transform.localScale.y);
                }

                // enableClick stays true from a claim until CoinIncrease finishes, and the popup
                // stays until it is closed, so a second reward cannot be claimed while one is open.
                if (hit.transform.tag == "Lock" && enableClick == false && storeReward == null)
                {
                    // The icon root is removed after one second. storeReward is set later in this
                    // same branch, which blocks a second claim on the icon during that second.
                    Destroy(hit.transform.parent.gameObject, 1f);
                    int code = hit.transform.GetComponent<CoinToCollect>().code;
                    // Codes split into two reward tiers by value: this set grants 10 ticks of 30
                    // coins (300 total), the set below grants 5 ticks of 10 coins (50 total). The
                    // five-dash claim (30000) is kept in "Skilledd" below, not in "Collected".
                    if (code == 1 || code == 10 || code == 100 || code == 1000 || code == 10000 || code == 100000 ||
                        code == 1000000 || code == 10000000 || code == 100000000
                        || code == 1000000000 || code == 30000)
                    {
                        // "Collected" adds up the claimed codes, and since each is a distinct
                        // power of ten, the sum keeps one digit per claimed achievement. For
                        // example, claiming 1 and then 100 stores 101, and all ten together make
                        // 1111111111, which fits in an int. Code 30000 never touches this key.
                        if (PlayerPrefs.HasKey("Collected") && code != 30000)
                        {
                            PlayerPrefs.SetInt("Collected", PlayerPrefs.GetInt("Collected") + code);
                        }
                        else if (code != 30000)
                        {
                            // With no key yet, the code itself is stored as the first value.
                            PlayerPrefs.SetInt("Collected", hit.transform.GetComponent<CoinToCollect>().code);
                        }
                        coinIncreaser = 10;
                        rewardComment.text = "干得好！\n你收到了300硬币！！！";
                    }
                    else if (code == 2 || code == 20 || code == 200 || code == 2000 || code == 20000 || code == 200000 ||
                            code == 2000000 || code == 20000000 || code == 3 || code == 300)
                    {
                        coinIncreaser = 5;
                        rewardComment.text = "干得好！\n你收到了50硬币！！！";
                    }
                    //lock success check
                    if (code == 1000000000) //locked 10
                    {
                        Preloader.collect10 = true;
                        images[9].GetComponent<SpriteRenderer>().color = Color.green;
                    }
                    // The chain maps each remaining code to its Preloader flag and row colour; at
                    // most one branch runs per claim.
                    if (code == 100000000) //locked 9
                    {
                        Preloader.collect9 = true;
                        images[8].GetComponent<SpriteRenderer>().color = Color.green;
                    }
                    else if (code == 10000000) //locked 8
                    {
                        Preloader.collect8 = true;
                        images[7].GetComponent<SpriteRenderer>().color = Color.green;
                    }
                    else if (code == 1000000) //locked 7
                    {
                        Preloader.collect7 = true;
                        images[6].GetComponent<SpriteRenderer>().color = Color.green;
                    }
                    else if (code == 100000) //locked 6
                    {
                        Preloader.collect6 = true;
                        images[5].GetComponent<SpriteRenderer>().color = Color.green;
                    }
                    else if (code == 10000) //locked 5
                    {
                        Preloader.collect5 = true;
                        images[4].GetComponent<SpriteRenderer>().color = Color.green;
                    }
                    else if (code == 1000) //locked 4
                    {
                        Preloader.collect4 = true;
                        images[3].GetComponent<SpriteRenderer>().color = Color.green;
                    }
                    else if (code == 100) //locked 3
                    {
                        Preloader.collect3 = true;
                        images[2].GetComponent<SpriteRenderer>().color = Color.green;
                    }
                    else if (code == 10) //locked 2
                    {
                        Preloader.collect2 = true;
                        images[1].GetComponent<SpriteRenderer>().color = Color.green;
                    }
                    else if (code == 1) //locked 1
                    {
                        Preloader.collect1 = true;
                        images[0].GetComponent<SpriteRenderer>().color = Color.green;
                    }

                    //locked beginner1
                    else if (code == 2)
                    {
                        Preloader.beginnerCo1 = true;
                        images[10].GetComponent<SpriteRenderer>().color = Color.green;
                        // "BeginnerCo" gets one tenth of the claimed code added, one power of ten
                        // per beginner entry. For example, claiming entries 1 and 3 adds up to
                        // 101.
                        PlayerPrefs.SetInt("BeginnerCo", PlayerPrefs.GetInt("BeginnerCo") + 1);
                    }
                    else if (code == 20) //beginner2
                    {
                        Preloader.beginnerCo2 = true;
                        images[11].GetComponent<SpriteRenderer>().color = Color.green;
                        PlayerPrefs.SetInt("BeginnerCo", PlayerPrefs.GetInt("BeginnerCo") + 10);
                    }
                    else if (code == 200) //beginner3
                    {
                        Preloader.beginnerCo3 = true;
                        images[12].GetComponent<SpriteRenderer>().color = Color.green;
                        PlayerPrefs.SetInt("BeginnerCo", PlayerPrefs.GetInt("BeginnerCo") + 100);
                    }
                    else if (code == 2000) //beginner4
                    {
                        Preloader.beginnerCo4 = true;
                        images[13].GetComponent<SpriteRenderer>().color = Color.green;
                        PlayerPrefs.SetInt("BeginnerCo", PlayerPrefs.GetInt("BeginnerCo") + 1000);
                    }
                    else if (code == 20000) //beginner5
                    {
                        Preloader.beginnerCo5 = true;
                        images[14].GetComponent<SpriteRenderer>().color = Color.green;
                        PlayerPrefs.SetInt("BeginnerCo", PlayerPrefs.GetInt("BeginnerCo") + 10000);
                    }
                    else if (code == 200000) //beginner6
                    {
                        Preloader.beginnerCo6 = true;
                        images[15].GetComponent<SpriteRenderer>().color = Color.green;
                        PlayerPrefs.SetInt("BeginnerCo", PlayerPrefs.GetInt("BeginnerCo") + 100000);
                    }
                    else if (code == 2000000) //beginner7
                    {
                        Preloader.beginnerCo7 = true;
                        images[16].GetComponent<SpriteRenderer>().color = Color.green;
                        PlayerPrefs.SetInt("BeginnerCo", PlayerPrefs.GetInt("BeginnerCo") + 1000000);

                    }
                    else if (code == 20000000) //beginner8
                    {
                        Preloader.beginnerCo8 = true;
                        images[17].GetComponent<SpriteRenderer>().color = Color.green;
                        PlayerPrefs.SetInt("BeginnerCo", PlayerPrefs.GetInt("BeginnerCo") + 10000000);
                    }

                    else if (code == 3) // comment 11
                    {
                        Preloader.collect11 = true;
                        // Uses the same rule as Start: row 9 turns green for 11 only if neither
                        // higher tier is earned or claimed, so a pending 12 or 10 reward keeps the
                        // row yellow.
                        if (!Preloader.achievement12 && !Preloader.collect12 && !Preloader.achievement10 && !Preloader.collect10)
                        {
                            images[9].GetComponent<SpriteRenderer>().color = Color.green;
                        }
                        // "Skilledd" gets one digit per score or five-dash claim: 10 for
                        // achievement 11, 1000 for 12 and 100000 for 13. For example, claiming 11
                        // and 13 gives 100010.
                        PlayerPrefs.SetInt("Skilledd", PlayerPrefs.GetInt("Skilledd") + 10);


                    }
                    else if (code == 300) //comment 12
                    {
                        Preloader.collect12 = true;
                        if(!Preloader.achievement10 && !Preloader.collect10)
                        {
                            images[9].GetComponent<SpriteRenderer>().color = Color.green;
                        }
                        PlayerPrefs.SetInt("Skilledd", PlayerPrefs.GetInt("Skilledd") + 1000);
                    }
                    else if (code == 30000)  //5 jmprush
                    {
                        Preloader.collect13 = true;
                        images[18].GetComponent<SpriteRenderer>().color = Color.green;
                        PlayerPrefs.SetInt("Skilledd", PlayerPrefs.GetInt("Skilledd") + 100000);
                    }

                    
                    // The popup is created at the panel's x and y with z 0 and placed under the
                    // panel's parent.
                    storeReward = Instantiate(rewardd, new Vector3(transform.position.x, transform.position.y, 0),
                                Quaternion.identity, transform.parent);
                    
                    // Counting starts from the saved total, so the coins are added on top of what
                    // was stored before.
                    coinCount = PlayerPrefs.GetInt("TotalCoins");
                    totalCoinsText.text = coinCount.ToString();
                    totalCoins.SetActive(true);
                    // The scroll control is hidden while the popup is open and shown again by
                    // either close path.
                    downIcon.SetActive(false);
                    enableClick = true;
                    clicked = true;
                    Preloader.canCollect = false;
                    Preloader.receivingReward = true;
                  
                }

                // "Player" clicks act only while a popup exists.
                if (hit.transform.tag == "Player" && storeReward != null)
                {
                    if (clickNum == 0)
                    {
                        // Moving to stage 1 at once makes further clicks do nothing during the 1.7
                        // s wait and the count-up.
                        clickNum = 1;
                        StartCoroutine(DisableEffect());
                    }
                    else if (clickNum == 2)
                    {
                        // Closing returns clickNum to 0, so the next claim starts the stages over.
                        Destroy(storeReward);
                        rewardComment.gameObject.SetActive(false);
                        clickNum = 0;
                        totalCoins.SetActive(false);
                        downIcon.SetActive(true);
                    }
                }
            }
        }

        // Each frame the panel moves 3 times deltaTime of the remaining distance, about 5% at 60
        // fps, so the motion eases out. Once it is within 0.1 units, scrolling stops where the
        // panel is, without a final jump to the target.
        if (scrollDown != -1)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, scrollDown, transform.position.z), Time.deltaTime * 3);
            if (Mathf.Abs(transform.position.y - scrollDown) < 0.1f)
            {
                scrollDown = -1;
            }
        }
    }

    /// <summary>
    /// Started by the first "Player" click on the popup; it waits 1.7 s, hides the effect, and only
    /// then starts the count-up.
    /// </summary>
    private IEnumerator DisableEffect()
    {
        yield return new WaitForSeconds(1.7f);
        effects.SetActive(false);
        StartCoroutine(CoinIncrease());
    }

    /// <summary>
    /// Shows the reward text, then adds coins once per 0.07 s tick. The 5-tick reward adds 10 per
    /// tick, 50 in about 0.35 s, and other tick counts add 30 per tick, 300 in about 0.7 s for 10
    /// ticks. With a tick count of 0 the loop is skipped and the total is saved unchanged.
    /// </summary>
    private IEnumerator CoinIncrease()
    {
        float duration = 0.07f;
        rewardComment.gameObject.SetActive(true);
        for (int i = 0; i < coinIncreaser; i++)
        {
            yield return new WaitForSeconds(duration);
            if (coinIncreaser == 5)
            {
                coinCount += 10;
            }
            else
            {
                coinCount += 30;
            }

            totalCoinsText.text = coinCount.ToString();

        }
        // The total is written only after the last tick.
        PlayerPrefs.SetInt("TotalCoins", coinCount);
        // Clearing enableClick allows the next claim, but storeReward still blocks it until the
        // popup is closed.
        enableClick = false;
        // Stage 2 lets a "Player" click or Escape close the popup.
        clickNum = 2;
    }
}
