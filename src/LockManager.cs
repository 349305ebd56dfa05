/*
 * Runs a character and trail shop. On start it reads unlock flags packed as decimal digits in
 * PlayerPrefs, removes the locks and price tags of owned characters, sets the static Preloader
 * flags and shows trail buttons. Each click is resolved by a 2D point raycast and handled
 * according to the hit object's tag. A Lock or Trail click copies that item's data into private
 * fields and opens a confirmation panel after a short delay. A later Purchase, GemPlusCharacter,
 * Gem or Try click then spends coins or gems, or starts a trial, using those stored fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class LockManager : MonoBehaviour {

    /// <summary>
    /// Indexed by squidIndex: the GemPlusCharacter and Gem branches activate trails[squidIndex],
    /// and GoBack hides every active entry.
    /// </summary>
    public List<GameObject> trails = new List<GameObject>();
    /// <summary>
    /// Lock objects by position: Start matches entries 0 to 8 to the decimal digits of "Character"
    /// from the ones place upward, and entries 8 to 11 to the digits of "CharacterII".
    /// </summary>
    public List<GameObject> allLocks = new List<GameObject>();
    /// <summary>
    /// Start shows entries 0 to 7 for characters that are unlocked but whose trail has not been
    /// bought yet.
    /// </summary>
    public List<GameObject> allTrailButtons = new List<GameObject>();
    public Text totalCoinsText;
    public Text gemText;
    public GameObject confirmation;
    /// <summary>
    /// Its first four children are hidden while a result or a trail offer is shown, and GoBack
    /// re-enables only children 0 and 1.
    /// </summary>
    public GameObject confirmText;
    public GameObject confirmImage;
    public GameObject parentImage;
    public GameObject tryButton;
    /// <summary>
    /// These private fields, through priceTag, are copied from the last clicked Lock or Trail. The
    /// later Purchase, GemPlusCharacter, Gem and Try branches and the delayed panel coroutines read
    /// them, so until such a click happens they hold defaults and null.
    /// </summary>
    private string squidName;
    private Sprite squidImage;
    private int squidPrice;
    /// <summary>
    /// Power of ten that identifies the item: it is added to the packed PlayerPrefs counters and
    /// matched against the Preloader bought and tried flags.
    /// </summary>
    private int code;
    private int squidIndex;
    private GameObject theLock;
    private GameObject lockOwner;
    private GameObject priceTag;
    public Text description;
    public GameObject firework;
    public bool moveToCenter;
    /// <summary>
    /// Stored when a Purchase or GemPlusCharacter button is clicked and hidden, so that GoBack can
    /// show it again; it stays null until then.
    /// </summary>
    public GameObject purchaseButton;
    public GameObject gemButton;
    public GameObject freeCoins;
    public GameObject numPad;
    public GameObject freeGemButton;

    // Use this for initialization
    void Start () {
        if (!PlayerPrefs.HasKey("FreeGems"))
        {
            freeGemButton.SetActive(true);
        }


        // "Character" packs nine ownership flags as decimal digits: 1 for allLocks[0], 10 for
        // allLocks[1], up to 100000000 for allLocks[8]. GetInt returns 0 for a missing key, so
        // then no lock is removed. The checks run from the highest place down and subtract each
        // place they find, so each lower check sees only the remainder. For example, 1010 passes
        // the 1000 test, leaves 10, then passes the 10 test, which unlocks allLocks[3] and
        // allLocks[1]. The decoding holds only while every digit is 0 or 1.
        int unlockedCharacters = PlayerPrefs.GetInt("Character");

        if (unlockedCharacters >= 100000000)
        {
            Destroy(allLocks[8].GetComponent<Lock>().priceTag);
            Destroy(allLocks[8]);
            Preloader.squid9 = true;
            unlockedCharacters -= 100000000;
        }

        if (unlockedCharacters >= 10000000)
        {
            Destroy(allLocks[7].GetComponent<Lock>().priceTag);
            Destroy(allLocks[7]);
            Preloader.squid8 = true;
            unlockedCharacters -= 10000000;
        }

        if (unlockedCharacters >= 1000000)
        {
            Destroy(allLocks[6].GetComponent<Lock>().priceTag);
            Destroy(allLocks[6]);
            Preloader.squid7 = true;
            unlockedCharacters -= 1000000;
        }

        if (unlockedCharacters >= 100000)
        {
            Destroy(allLocks[5].GetComponent<Lock>().priceTag);
            Destroy(allLocks[5]);
            Preloader.squid6 = true;
            unlockedCharacters -= 100000;
        }

        if (unlockedCharacters >= 10000)
        {
            Destroy(allLocks[4].GetComponent<Lock>().priceTag);
            Destroy(allLocks[4]);
            Preloader.squid5 = true;
            unlockedCharacters -= 10000;
        }

        if (unlockedCharacters >= 1000)
        {
            Destroy(allLocks[3].GetComponent<Lock>().priceTag);
            Destroy(allLocks[3]);
            Preloader.squid4 = true;
            unlockedCharacters -= 1000;
        }

        if (unlockedCharacters >= 100)
        {
            Destroy(allLocks[2].GetComponent<Lock>().priceTag);
            Destroy(allLocks[2]);
            Preloader.squid3 = true;
            unlockedCharacters -= 100;
        }

        if (unlockedCharacters >= 10)
        {
            Destroy(allLocks[1].GetComponent<Lock>().priceTag);
            Destroy(allLocks[1]);
            Preloader.squid2 = true;
            unlockedCharacters -= 10;
        }

        if (unlockedCharacters >= 1)
        {
            Destroy(allLocks[0].GetComponent<Lock>().priceTag);
            Destroy(allLocks[0]);
            Preloader.squid1 = true;
            unlockedCharacters -= 1;
        }

        // Character Mark
        unlockedCharacters = PlayerPrefs.GetInt("CharacterII");

        // "CharacterII" uses the same highest-first digit scheme: 1000 for allLocks[11], 100 for
        // allLocks[10], 10 for allLocks[9] and 1 for allLocks[8]. Unlike the first group, it sets
        // no Preloader flags.
        if (unlockedCharacters >= 1000)
        {
            Destroy(allLocks[11].GetComponent<Lock>().priceTag);
            Destroy(allLocks[11]);
            unlockedCharacters -= 1000;
        }

        if (unlockedCharacters >= 100)
        {
            Destroy(allLocks[10].GetComponent<Lock>().priceTag);
            Destroy(allLocks[10]);
            unlockedCharacters -= 100;
        }

        if (unlockedCharacters >= 10)
        {
            Destroy(allLocks[9].GetComponent<Lock>().priceTag);
            Destroy(allLocks[9]);
            unlockedCharacters -= 10;
        }

        if (unlockedCharacters >= 1)
        {
            Destroy(allLocks[8].GetComponent<Lock>().priceTag);
            Destroy(allLocks[8]);
            unlockedCharacters -= 1;
        }

        // Here we show the button for the one who don't have it yet and already seen

        if (Preloader.squid1 && !Preloader.bought1)
        {
            allTrailButtons[0].SetActive(true);
        }

        if (Preloader.squid2 && !Preloader.bought2)
        {
            allTrailButtons[1].SetActive(true);
        }

        if (Preloader.squid3 && !Preloader.bought3)
        {
            allTrailButtons[2].SetActive(true);
        }

        if (Preloader.squid4 && !Preloader.bought4)
        {
            allTrailButtons[3].SetActive(true);
        }

        if (Preloader.squid5 && !Preloader.bought5)
        {
            allTrailButtons[4].SetActive(true);
        }

        if (Preloader.squid6 && !Preloader.bought6)
        {
            allTrailButtons[5].SetActive(true);
        }

        if (Preloader.squid7 && !Preloader.bought7)
        {
            allTrailButtons[6].SetActive(true);
        }

        if (Preloader.squid8 && !Preloader.bought8)
        {
            allTrailButtons[7].SetActive(true);
        }

        // "Gem" reads as 0 if it was never set.
        gemText.text = "" + PlayerPrefs.GetInt("Gem");
    }

    // Update is called once per frame
    void Update () {

        // Only the frame in which the primary button goes down is handled. ScreenPointToRay gives
        // the click's world point, and a raycast with zero direction reports the 2D collider under
        // that point, if any.
        if (Input.GetMouseButtonDown(0))
        {

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, Vector2.zero);

            // The tag tests below are separate ifs, but a hit object has one tag, so at most one
            // branch runs per click.
            if (hit)
            {

                if (hit.transform.tag == "Death")
                {
                    // Opens a fixed external web page.
                    Application.OpenURL("https://developers.facebook.com/");
                }

                // "Player" and "Teleport" hits hide or show the confirmation panel and the
                // free-coins object together.
                if (hit.transform.tag == "Player")
                {
                    confirmation.SetActive(false);
                    freeCoins.SetActive(false);
                }

                if (hit.transform.tag == "Teleport")
                {
                    confirmation.SetActive(true);
                    freeCoins.SetActive(true);
                }
                
                // The data must be copied before the coroutine starts, because it reads squidName,
                // squidImage and squidIndex 0.2 s later. gemButton is hidden here, and only
                // DelayTextForTrail turns it on.
                if (hit.transform.tag == "Lock")
                {
                    Lock theSquid = hit.transform.GetComponent<Lock>();
                    squidPrice = theSquid.price;
                    squidName = theSquid.squidName;
                    squidImage = theSquid.squidSprite;
                    squidIndex = theSquid.index;
                    code = theSquid.code;
                    theLock = hit.transform.gameObject;
                    lockOwner = theSquid.owner;
                    priceTag = theSquid.priceTag;
                    confirmation.SetActive(true);
                    gemButton.SetActive(false);

                    StartCoroutine(DelayText());
                }

                // Copies the same fields as a Lock click, but the panel shows the trail offer.
                // theLock then points to the clicked trail object, which the Gem branch destroys.
                if (hit.transform.tag == "Trail")
                {
                    Lock theSquid = hit.transform.GetComponent<Lock>();
                    squidPrice = theSquid.price;
                    squidName = theSquid.squidName;
                    squidImage = theSquid.squidSprite;
                    squidIndex = theSquid.index;
                    code = theSquid.code;
                    theLock = hit.transform.gameObject;
                    lockOwner = theSquid.owner;
                    priceTag = theSquid.priceTag;

                    confirmation.SetActive(true);

                    StartCoroutine(DelayTextForTrail());
                }

                if (hit.transform.tag  == "BuyGems")
                {
                    StartCoroutine(OpenCode());
                }

                // Both tags need an Index component on the hit object; the text shows its name and
                // description on two lines.
                if (hit.transform.tag == "Description" || hit.transform.tag == "Character")
                {
                    description.text = hit.transform.GetComponent<Index>().squidName + " \n " + hit.transform.GetComponent<Index>().squidDescription;
                }

                // Reverses the (-20, -20) shift applied when the panel opened and returns the
                // panel to its closed state: result text and image hidden, fireworks and trails
                // off, image animation stopped, number pad closed. A button hidden by an earlier
                // buy is shown again through purchaseButton.
                if (hit.transform.tag == "GoBack")
                {
                    transform.position = new Vector3(transform.position.x + 20, transform.position.y + 20, transform.position.z);
                    confirmText.SetActive(false);
                    confirmText.transform.GetChild(0).gameObject.SetActive(true);
                    confirmText.transform.GetChild(1).gameObject.SetActive(true);
                    parentImage.SetActive(false);
                    confirmation.SetActive(false);
                    firework.SetActive(false);
                    for (int g = 0; g < trails.Count; g++)
                    {
                        if (trails[g].activeSelf)
                        {
                            trails[g].SetActive(false);
                        }
                    }
                    confirmImage.GetComponent<Animator>().enabled = false;

                    if (purchaseButton != null)
                    {
                        purchaseButton.SetActive(true);
                    }

                    numPad.SetActive(false);
                }

                // The gate is a fixed 5000 coins, while the amount subtracted is the clicked
                // lock's squidPrice. This branch needs an earlier Lock or Trail click, because
                // lockOwner and the other fields come from it.
                if (hit.transform.tag == "Purchase" && PlayerPrefs.GetInt("TotalCoins") >= 5000)
                {
                    purchaseButton = hit.transform.gameObject;
                    hit.transform.gameObject.SetActive(false);
                    confirmText.GetComponent<Text>().text = "" + squidName;
                    confirmText.transform.GetChild(0).gameObject.SetActive(false);
                    confirmText.transform.GetChild(1).gameObject.SetActive(false);
                    confirmText.transform.GetChild(2).gameObject.SetActive(false);
                    confirmText.transform.GetChild(3).gameObject.SetActive(false);
                    firework.SetActive(true);
                    confirmImage.GetComponent<Animator>().enabled = true;
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - squidPrice);
                    totalCoinsText.text = "" + PlayerPrefs.GetInt("TotalCoins");
                    // Indices 0 to 8 are recorded in "Character" and the rest in "CharacterII".
                    // Adding code sets that item's digit; for example, code 100 added to a
                    // "Character" of 1 gives 101.
                    if (squidIndex < 9)
                    {
                        int unlockedCharacters = PlayerPrefs.GetInt("Character");
                        PlayerPrefs.SetInt("Character", unlockedCharacters + code);
                    }
                    else
                    {
                        int unlockedII = PlayerPrefs.GetInt("CharacterII");
                        PlayerPrefs.SetInt("CharacterII", unlockedII + code);
                    }
                    // Removes the lock and its price tag and retags the owner "Character", so
                    // later clicks on it show its description; "Index" stores the bought index.
                    Destroy(theLock);
                    Destroy(priceTag);
                    lockOwner.tag = "Character";
                    PlayerPrefs.SetInt("Index", squidIndex);
                }

                // Costs 10 gems and grants both the character and its trail. The character digit
                // is set as in Purchase, and code is also added to "BoughtTrail".
                if (hit.transform.tag == "GemPlusCharacter" && PlayerPrefs.GetInt("Gem") >= 10)
                {
                    PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") - 10);
                    gemText.text = "" + PlayerPrefs.GetInt("Gem");
                    purchaseButton = hit.transform.gameObject;
                    hit.transform.gameObject.SetActive(false);
                    confirmText.GetComponent<Text>().text = "" + squidName + " + 痕迹";
                    confirmText.transform.GetChild(0).gameObject.SetActive(false);
                    confirmText.transform.GetChild(1).gameObject.SetActive(false);
                    confirmText.transform.GetChild(2).gameObject.SetActive(false);
                    confirmText.transform.GetChild(3).gameObject.SetActive(false);
                    firework.SetActive(true);
                    trails[squidIndex].SetActive(true);
                    confirmImage.GetComponent<Animator>().enabled = true;
                    if (squidIndex < 9)
                    {
                        int unlockedCharacters = PlayerPrefs.GetInt("Character");
                        PlayerPrefs.SetInt("Character", unlockedCharacters + code);
                    }
                    else
                    {
                        int unlockedII = PlayerPrefs.GetInt("CharacterII");
                        PlayerPrefs.SetInt("CharacterII", unlockedII + code);
                    }
                    PlayerPrefs.SetInt("BoughtTrail", PlayerPrefs.GetInt("BoughtTrail") + code);
                    // Maps code to its Preloader bought flag, from 1 to bought1 up to 100000000 to
                    // bought9; any other value sets none. Start checks these flags before showing
                    // a trail button.
                    if (code == 1)
                    {
                        Preloader.bought1 = true;
                    }
                    else if (code == 10)
                    {
                        Preloader.bought2 = true;
                    }
                    else if (code == 100)
                    {
                        Preloader.bought3 = true;
                    }
                    else if (code == 1000)
                    {
                        Preloader.bought4 = true;
                    }
                    else if (code == 10000)
                    {
                        Preloader.bought5 = true;
                    }
                    else if (code == 100000)
                    {
                        Preloader.bought6 = true;
                    }
                    else if (code == 1000000)
                    {
                        Preloader.bought7 = true;
                    }
                    else if (code == 10000000)
                    {
                        Preloader.bought8 = true;
                    }
                    else if (code == 100000000)
                    {
                        Preloader.bought9 = true;
                    }
                    Destroy(theLock);
                    Destroy(priceTag);
                    lockOwner.tag = "Character";
                    PlayerPrefs.SetInt("Index", squidIndex);
                }

                // Buys only the trail, for 10 gems. Unlike GemPlusCharacter, it leaves the
                // character counters, the price tag and the owner's tag unchanged. It destroys
                // theLock, which after a Trail click is the trail object.
                if (hit.transform.tag == "Gem" && PlayerPrefs.GetInt("Gem") >= 10)
                {
                    PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") - 10);
                    gemText.text = "" + PlayerPrefs.GetInt("Gem");
                    hit.transform.gameObject.SetActive(false);
                    confirmText.GetComponent<Text>().text = "你获得了" + squidName + "的痕迹！";
                    confirmText.transform.GetChild(0).gameObject.SetActive(false);
                    confirmText.transform.GetChild(1).gameObject.SetActive(false);
                    confirmText.transform.GetChild(2).gameObject.SetActive(false);
                    confirmText.transform.GetChild(3).gameObject.SetActive(false);
                    gemButton.SetActive(false);
                    firework.SetActive(true);
                    trails[squidIndex].SetActive(true);
                    confirmImage.GetComponent<Animator>().enabled = true;
                    PlayerPrefs.SetInt("BoughtTrail", PlayerPrefs.GetInt("BoughtTrail") + code);
                    if (code == 1)
                    {
                        Preloader.bought1 = true;
                    }
                    else if (code == 10)
                    {
                        Preloader.bought2 = true;
                    }
                    else if (code == 100)
                    {
                        Preloader.bought3 = true;
                    }
                    else if (code == 1000)
                    {
                        Preloader.bought4 = true;
                    }
                    else if (code == 10000)
                    {
                        Preloader.bought5 = true;
                    }
                    else if (code == 100000)
                    {
                        Preloader.bought6 = true;
                    }
                    else if (code == 1000000)
                    {
                        Preloader.bought7 = true;
                    }
                    else if (code == 10000000)
                    {
                        Preloader.bought8 = true;
                    }
                    else if (code == 100000000)
                    {
                        Preloader.bought9 = true;
                    }
                    Destroy(theLock);
                    PlayerPrefs.SetInt("Index", squidIndex);
                }

                // Records a trial: code is added to "TriedTrail" (the key is created holding code
                // on first use) and the matching tried flag is set. tryTrail and tryIndex are set
                // on Preloader before the scene at build index 2 is loaded.
                if (hit.transform.tag == "Try")
                {
                    if (PlayerPrefs.HasKey("TriedTrail"))
                    {
                        PlayerPrefs.SetInt("TriedTrail", PlayerPrefs.GetInt("TriedTrail") + code);
                    } else
                    {
                        PlayerPrefs.SetInt("TriedTrail", code);
                    }

                    if (code == 1)
                    {
                        Preloader.tried1 = true;
                    }
                    else if (code == 10)
                    {
                        Preloader.tried2 = true;
                    }
                    else if (code == 100)
                    {
                        Preloader.tried3 = true;
                    }
                    else if (code == 1000)
                    {
                        Preloader.tried4 = true;
                    }
                    else if (code == 10000)
                    {
                        Preloader.tried5 = true;
                    }
                    else if (code == 100000)
                    {
                        Preloader.tried6 = true;
                    }
                    else if (code == 1000000)
                    {
                        Preloader.tried7 = true;
                    }
                    else if (code == 10000000)
                    {
                        Preloader.tried8 = true;
                    }
                    else if (code == 100000000)
                    {
                        Preloader.tried9 = true;
                    }
                    Preloader.tryTrail = true;
                    Preloader.tryIndex = squidIndex;
                    SceneManager.LoadScene(2);
                }
            }
        }
    }

    /// <summary>
    /// Fills in the character offer 0.2 s after the click. It shifts this object by (-20, -20) to
    /// show the panel, sets the prompt and sprite from the stored fields, and decides whether the
    /// try button appears.
    /// </summary>
    IEnumerator DelayText()
    {
        yield return new WaitForSeconds(.2f);

        transform.position = new Vector3(transform.position.x - 20, transform.position.y - 20, transform.position.z);
        confirmText.SetActive(true);
        parentImage.SetActive(true);
        confirmText.GetComponent<Text>().text = "Purchase " + squidName + " ?";
        confirmImage.GetComponent<SpriteRenderer>().sprite = squidImage;
        // The try button needs at least 5000 coins and is hidden again if the item's tried flag is
        // set. The check pairs squidIndex 1 to 8 with tried1 to tried8, so other indices never
        // hide it this way.
        if (PlayerPrefs.GetInt("TotalCoins") < 5000)
        {
            tryButton.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("TotalCoins") >= 5000)
        {
            tryButton.SetActive(true);
        }
        if (squidIndex == 1 && Preloader.tried1 // 1
            || squidIndex == 2 && Preloader.tried2 // 10
            || squidIndex == 3 && Preloader.tried3 // 100
            || squidIndex == 4 && Preloader.tried4 // 1000
            || squidIndex == 5 && Preloader.tried5 // 10000
            || squidIndex == 6 && Preloader.tried6 // 100000
            || squidIndex == 7 && Preloader.tried7 // 1000000
            || squidIndex == 8 && Preloader.tried8) // 10000000
        {
            tryButton.SetActive(false);
        }

    }

    /// <summary>
    /// Same panel setup as DelayText, but it prompts for the trail, hides the four extra children
    /// of confirmText and shows gemButton.
    /// </summary>
    IEnumerator DelayTextForTrail()
    {
        yield return new WaitForSeconds(.2f);

        transform.position = new Vector3(transform.position.x - 20, transform.position.y - 20, transform.position.z);
        confirmText.SetActive(true);
        parentImage.SetActive(true);
        confirmImage.GetComponent<SpriteRenderer>().sprite = squidImage;
        if (PlayerPrefs.GetInt("TotalCoins") < 5000)
        {
            tryButton.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("TotalCoins") >= 5000)
        {
            tryButton.SetActive(true);
        }
        if (squidIndex == 1 && Preloader.tried1 // 1
            || squidIndex == 2 && Preloader.tried2 // 10
            || squidIndex == 3 && Preloader.tried3 // 100
            || squidIndex == 4 && Preloader.tried4 // 1000
            || squidIndex == 5 && Preloader.tried5 // 10000
            || squidIndex == 6 && Preloader.tried6 // 100000
            || squidIndex == 7 && Preloader.tried7 // 1000000
            || squidIndex == 8 && Preloader.tried8) // 10000000
        {
            tryButton.SetActive(false);
        }
        confirmText.GetComponent<Text>().text = "Buy " + squidName + "的痕迹？";
        confirmText.transform.GetChild(0).gameObject.SetActive(false);
        confirmText.transform.GetChild(1).gameObject.SetActive(false);
        confirmText.transform.GetChild(2).gameObject.SetActive(false);
        confirmText.transform.GetChild(3).gameObject.SetActive(false);

        gemButton.SetActive(true);
    }

    /// <summary>
    /// After 0.2 s, opens the number pad, but only while "FreeGems" is unset. Its counters are
    /// zeroed because NumPad keeps them after closing, and a leftover inputCount of 6 would end the
    /// next entry at once.
    /// </summary>
    IEnumerator OpenCode()
    {
        yield return new WaitForSeconds(.2f);

        if (!PlayerPrefs.HasKey("FreeGems"))
        {
            transform.position = new Vector3(transform.position.x - 20, transform.position.y - 20, transform.position.z);
            numPad.SetActive(true);
            numPad.GetComponent<NumPad>().inputCount = 0;
            numPad.GetComponent<NumPad>().correctCode = 0;
        }
    }
}
