/*
 * On Start, this caps the frame rate, writes default values for missing PlayerPrefs keys, and
 * unpacks several packed integer keys into static unlock flags, then keeps itself alive and loads
 * scene 1. Each packed key holds one flag per decimal place. It is read from the highest place
 * down, setting a flag and subtracting that power of ten whenever the remaining value reaches it.
 * The flags are static, so they are reached as Preloader members without an instance. After the
 * scene load, Update on the surviving object clears clicked after a short delay and
 * receivingReward after a long one, using cl so that at most one timer runs at a time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Preloader : MonoBehaviour
{
    /// <summary>
    /// achievement1 to 10 come from the decimal places of Skilled, and 11 to 13 from alternate
    /// places of Skilledd. This class only ever sets these flags to true.
    /// </summary>
    public static bool achievement1, achievement2, achievement3, achievement4, achievement5, achievement6, achievement7, achievement8, achievement9, achievement10, achievement11, achievement12, achievement13;
    /// <summary>
    /// One flag per decimal place of Beginner, from the ones place (beginner1) up to ten million
    /// (beginner8).
    /// </summary>
    public static bool beginner1, beginner2, beginner3, beginner4, beginner5, beginner6, beginner7, beginner8;
    /// <summary>
    /// collect1 to 10 come from Collected, and 11 to 13 from the tens, thousands and
    /// hundred-thousands places of Skilledd.
    /// </summary>
    public static bool collect1, collect2, collect3, collect4, collect5, collect6, collect7, collect8, collect9, collect10, collect11, collect12, collect13;
    /// <summary>
    /// Decoded from BeginnerCo with the same eight-place layout as Beginner.
    /// </summary>
    public static bool beginnerCo1, beginnerCo2, beginnerCo3, beginnerCo4, beginnerCo5, beginnerCo6, beginnerCo7, beginnerCo8;
    /// <summary>
    /// Decoded from Character: squid1 is the ones place, squid9 the hundred-millions place.
    /// </summary>
    public static bool squid1, squid2, squid3, squid4, squid5, squid6, squid7, squid8, squid9;
    /// <summary>
    /// Decoded from FreeSquidCode, ten places, ones through billions.
    /// </summary>
    public static bool freesquid1, freesquid2, freesquid3, freesquid4, freesquid5, freesquid6, freesquid7, freesquid8, freesquid9, freesquid10;
    /// <summary>
    /// Decoded from FreeSquidCodeII, with the same ten-place layout as FreeSquidCode but kept under
    /// a separate key.
    /// </summary>
    public static bool freesquidII1, freesquidII2, freesquidII3, freesquidII4, freesquidII5, freesquidII6, freesquidII7, freesquidII8, freesquidII9, freesquidII10;
    /// <summary>
    /// Decoded from TriedTrail, nine places.
    /// </summary>
    public static bool tried1, tried2, tried3, tried4, tried5, tried6, tried7, tried8, tried9;
    /// <summary>
    /// Decoded from BoughtTrail, nine places.
    /// </summary>
    public static bool bought1, bought2, bought3, bought4, bought5, bought6, bought7, bought8, bought9;
    /// <summary>
    /// Update hands these to timers that set them back to false, after 0.2 s for clicked and 4 s
    /// for receivingReward.
    /// </summary>
    public static bool clicked, receivingReward;
    /// <summary>
    /// True while a clearing timer is pending. It stops Update from starting a second coroutine
    /// every frame, and it is shared by both timers.
    /// </summary>
    public bool cl;
    public static bool splashed;
    public static int audiooo;
    public static bool canCollect;
    public static bool bgMusic;
    public static bool tryTrail;
    public static int tryIndex;
    /// <summary>
    /// Scratch value reused by every decoding block. It holds what remains of the key being read,
    /// and after a block it keeps whatever is left below the ones place check.
    /// </summary>
    public int code;

    private void Awake()
    {
        // Set in Awake so the cap is in place before any Start runs in the first scene.
        Application.targetFrameRate = 60;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Only a missing key is written, so an existing Gem balance is kept.
        if (!PlayerPrefs.HasKey("Gem"))
        {
            PlayerPrefs.SetInt("Gem", 0);
        }
        // Example: Skilled = 1010 reaches the 1000 check, setting achievement4 and leaving 10,
        // then reaches the 10 check, setting achievement2 and leaving 0. Ten places fit because
        // 1111111111 is below the int maximum of 2147483647.
        if (PlayerPrefs.HasKey("Skilled"))
        {
            code = PlayerPrefs.GetInt("Skilled");
            if (code >= 1000000000)
            {
                achievement10 = true;
                code -= 1000000000;
            }
            if (code >= 100000000)
            {
                achievement9 = true;
                code -= 100000000;
            }
            if (code >= 10000000)
            {
                achievement8 = true;
                code -= 10000000;
            }
            if (code >= 1000000)
            {
                achievement7 = true;
                code -= 1000000;
            }
            if (code >= 100000)
            {
                achievement6 = true;
                code -= 100000;
            }
            if (code >= 10000)
            {
                achievement5 = true;
                code -= 10000;
            }
            if (code >= 1000)
            {
                achievement4 = true;
                code -= 1000;
            }
            if (code >= 100)
            {
                achievement3 = true;
                code -= 100;
            }
            if (code >= 10)
            {
                achievement2 = true;
                code -= 10;
            }
            if (code >= 1)
            {
                achievement1 = true;
                code -= 1;
            }
        }
        else
        {
            // Writing 0 means the key exists on later runs, which then take the decoding path and
            // find no flags set.
            PlayerPrefs.SetInt("Skilled", 0);
        }
        // Eight places, highest ten million. Example: 10000001 sets beginner8, leaves 1, then sets
        // beginner1.
        if (PlayerPrefs.HasKey("Beginner"))
        {
            code = PlayerPrefs.GetInt("Beginner");
            if (code >= 10000000)
            {
                beginner8 = true;
                code -= 10000000;
            }
            if (code >= 1000000)
            {
                beginner7 = true;
                code -= 1000000;
            }
            if (code >= 100000)
            {
                beginner6 = true;
                code -= 100000;
            }
            if (code >= 10000)
            {
                beginner5 = true;
                code -= 10000;
            }
            if (code >= 1000)
            {
                beginner4 = true;
                code -= 1000;
            }
            if (code >= 100)
            {
                beginner3 = true;
                code -= 100;
            }
            if (code >= 10)
            {
                beginner2 = true;
                code -= 10;
            }
            if (code >= 1)
            {
                beginner1 = true;
                code -= 1;
            }
        }
        else
        {
            PlayerPrefs.SetInt("Beginner", 0);
        }
        // Same ten-place layout as Skilled. Unlike Skilled, a missing Collected key gets no
        // default written here, so collect1 to 10 simply stay false.
        if (PlayerPrefs.HasKey("Collected"))
        {
            code = PlayerPrefs.GetInt("Collected");
            if (code >= 1000000000)
            {
                collect10 = true;
                code -= 1000000000;
            }
            if (code >= 100000000)
            {
                collect9 = true;
                code -= 100000000;
            }
            if (code >= 10000000)
            {
                collect8 = true;
                code -= 10000000;
            }
            if (code >= 1000000)
            {
                collect7 = true;
                code -= 1000000;
            }
            if (code >= 100000)
            {
                collect6 = true;
                code -= 100000;
            }
            if (code >= 10000)
            {
                collect5 = true;
                code -= 10000;
            }
            if (code >= 1000)
            {
                collect4 = true;
                code -= 1000;
            }
            if (code >= 100)
            {
                collect3 = true;
                code -= 100;
            }
            if (code >= 10)
            {
                collect2 = true;
                code -= 10;
            }
            if (code >= 1)
            {
                collect1 = true;
                code -= 1;
            }
        }
        // Same eight-place layout as Beginner. A missing key is written as 0 below.
        if (PlayerPrefs.HasKey("BeginnerCo"))
        {
            code = PlayerPrefs.GetInt("BeginnerCo");
            if (code >= 10000000)
            {
                beginnerCo8 = true;
                code -= 10000000;
            }
            if (code >= 1000000)
            {
                beginnerCo7 = true;
                code -= 1000000;
            }
            if (code >= 100000)
            {
                beginnerCo6 = true;
                code -= 100000;
            }
            if (code >= 10000)
            {
                beginnerCo5 = true;
                code -= 10000;
            }
            if (code >= 1000)
            {
                beginnerCo4 = true;
                code -= 1000;
            }
            if (code >= 100)
            {
                beginnerCo3 = true;
                code -= 100;
            }
            if (code >= 10)
            {
                beginnerCo2 = true;
                code -= 10;
            }
            if (code >= 1)
            {
                beginnerCo1 = true;
                code -= 1;
            }
        }
        else
        {
            PlayerPrefs.SetInt("BeginnerCo", 0);
        }
        // Nine places, highest one hundred million. Example: Character = 101 passes the 100 check,
        // setting squid3 and leaving 1, then the ones check, setting squid1.
        if (PlayerPrefs.HasKey("Character"))
        {
            code = PlayerPrefs.GetInt("Character");
            if (code >= 100000000)
            {
                squid9 = true;
                code -= 100000000;
            }
            if (code >= 10000000)
            {
                squid8 = true;
                code -= 10000000;
            }
            if (code >= 1000000)
            {
                squid7 = true;
                code -= 1000000;
            }
            if (code >= 100000)
            {
                squid6 = true;
                code -= 100000;
            }
            if (code >= 10000)
            {
                squid5 = true;
                code -= 10000;
            }
            if (code >= 1000)
            {
                squid4 = true;
                code -= 1000;
            }
            if (code >= 100)
            {
                squid3 = true;
                code -= 100;
            }
            if (code >= 10)
            {
                squid2 = true;
                code -= 10;
            }
            if (code >= 1)
            {
                squid1 = true;
                code -= 1;
            }
        }
        else
        {
            PlayerPrefs.SetInt("Character", 0);
        }
        // Ten places mapped to freesquid10 down to freesquid1. The FreeSquid count seeded further
        // down is a separate key and is not decoded.
        if (PlayerPrefs.HasKey("FreeSquidCode"))
        {
            code = PlayerPrefs.GetInt("FreeSquidCode");
            if (code >= 1000000000)
            {
                freesquid10 = true;
                code -= 1000000000;
            }
            if (code >= 100000000)
            {
                freesquid9 = true;
                code -= 100000000;
            }
            if (code >= 10000000)
            {
                freesquid8 = true;
                code -= 10000000;
            }
            if (code >= 1000000)
            {
                freesquid7 = true;
                code -= 1000000;
            }
            if (code >= 100000)
            {
                freesquid6 = true;
                code -= 100000;
            }
            if (code >= 10000)
            {
                freesquid5 = true;
                code -= 10000;
            }
            if (code >= 1000)
            {
                freesquid4 = true;
                code -= 1000;
            }
            if (code >= 100)
            {
                freesquid3 = true;
                code -= 100;
            }
            if (code >= 10)
            {
                freesquid2 = true;
                code -= 10;
            }
            if (code >= 1)
            {
                freesquid1 = true;
                code -= 1;
            }
        }
        else
        {
            PlayerPrefs.SetInt("FreeSquidCode", 0);
        }
        // Decoded exactly like FreeSquidCode into its own set of flags, with 0 written when the
        // key is missing.
        if (PlayerPrefs.HasKey("FreeSquidCodeII"))
        {
            code = PlayerPrefs.GetInt("FreeSquidCodeII");
            if (code >= 1000000000)
            {
                freesquidII10 = true;
                code -= 1000000000;
            }
            if (code >= 100000000)
            {
                freesquidII9 = true;
                code -= 100000000;
            }
            if (code >= 10000000)
            {
                freesquidII8 = true;
                code -= 10000000;
            }
            if (code >= 1000000)
            {
                freesquidII7 = true;
                code -= 1000000;
            }
            if (code >= 100000)
            {
                freesquidII6 = true;
                code -= 100000;
            }
            if (code >= 10000)
            {
                freesquidII5 = true;
                code -= 10000;
            }
            if (code >= 1000)
            {
                freesquidII4 = true;
                code -= 1000;
            }
            if (code >= 100)
            {
                freesquidII3 = true;
                code -= 100;
            }
            if (code >= 10)
            {
                freesquidII2 = true;
                code -= 10;
            }
            if (code >= 1)
            {
                freesquidII1 = true;
                code -= 1;
            }
        }
        else
        {
            PlayerPrefs.SetInt("FreeSquidCodeII", 0);
        }
        // Nine places into tried9 to tried1. A missing key gets no default written, so the flags
        // stay false.
        if (PlayerPrefs.HasKey("TriedTrail"))
        {
            code = PlayerPrefs.GetInt("TriedTrail");
            if (code >= 100000000)
            {
                tried9 = true;
                code -= 100000000;
            }
            if (code >= 10000000)
            {
                tried8 = true;
                code -= 10000000;
            }
            if (code >= 1000000)
            {
                tried7 = true;
                code -= 1000000;
            }
            if (code >= 100000)
            {
                tried6 = true;
                code -= 100000;
            }
            if (code >= 10000)
            {
                tried5 = true;
                code -= 10000;
            }
            if (code >= 1000)
            {
                tried4 = true;
                code -= 1000;
            }
            if (code >= 100)
            {
                tried3 = true;
                code -= 100;
            }
            if (code >= 10)
            {
                tried2 = true;
                code -= 10;
            }
            if (code >= 1)
            {
                tried1 = true;
                code -= 1;
            }
        }
        // Same nine-place layout as TriedTrail into bought9 to bought1, and again a missing key
        // gets no default written.
        if (PlayerPrefs.HasKey("BoughtTrail"))
        {
            code = PlayerPrefs.GetInt("BoughtTrail");
            if (code >= 100000000)
            {
                bought9 = true;
                code -= 100000000;
            }
            if (code >= 10000000)
            {
                bought8 = true;
                code -= 10000000;
            }
            if (code >= 1000000)
            {
                bought7 = true;
                code -= 1000000;
            }
            if (code >= 100000)
            {
                bought6 = true;
                code -= 100000;
            }
            if (code >= 10000)
            {
                bought5 = true;
                code -= 10000;
            }
            if (code >= 1000)
            {
                bought4 = true;
                code -= 1000;
            }
            if (code >= 100)
            {
                bought3 = true;
                code -= 100;
            }
            if (code >= 10)
            {
                bought2 = true;
                code -= 10;
            }
            if (code >= 1)
            {
                bought1 = true;
                code -= 1;
            }
        }
        // Both keys are written together only when FreeSquid is missing. An existing FreeSquid
        // leaves FreeSquidDistant as it is, even if that key is absent.
        if (!PlayerPrefs.HasKey("FreeSquid"))
        {
            PlayerPrefs.SetInt("FreeSquid", 10);
            PlayerPrefs.SetInt("FreeSquidDistant", 20);
        }
        // Seeded only. CharacterII is not decoded into flags here.
        if (!PlayerPrefs.HasKey("CharacterII"))
        {
            PlayerPrefs.SetInt("CharacterII", 0);
        }
        // Places alternate between two groups: ones is achievement11, tens collect11, hundreds
        // achievement12, thousands collect12, ten-thousands achievement13, hundred-thousands
        // collect13. Example: 10010 sets achievement13, leaving 10, then collect11.
        if (PlayerPrefs.HasKey("Skilledd"))
        {
            code = PlayerPrefs.GetInt("Skilledd");
            if (code >= 100000)
            {
                collect13 = true;
                code -= 100000;
            }
            if (code >= 10000)
            {
                achievement13 = true;
                code -= 10000;
            }
            if (code >= 1000)
            {
                collect12 = true;
                code -= 1000;
            }
            if (code >= 100)
            {
                achievement12 = true;
                code -= 100;
            }
            if (code >= 10)
            {
                collect11 = true;
                code -= 10;
            }
            if (code >= 1)
            {
                achievement11 = true;
                code -= 1;
            }
        }
        else
        {
            PlayerPrefs.SetInt("Skilledd", 0);
        }
        if (!PlayerPrefs.HasKey("DashInOneGo"))
        {
            PlayerPrefs.SetInt("DashInOneGo", 0);
        }
        // GetInt returns 0 for a missing key, so the boost is switched on only when Appeared is
        // exactly 1. Otherwise CoinBoost.boosted keeps whatever value it already has.
        if (PlayerPrefs.GetInt("Appeared") == 1)
        {
            CoinBoost.boosted = true;
        }
        // Loads by build index, so scene order in the build settings matters. This object is kept,
        // so its Update keeps clearing clicked and receivingReward in later scenes.
        DontDestroyOnLoad(gameObject);
        SceneManager.LoadScene(1);
    }
    void Update()
    { 
        // If clicked and receivingReward are both true in one frame, the first branch starts the
        // 0.2 s timer and sets cl, so the second is skipped. After that timer clears cl, the next
        // frame starts the 4 s timer for receivingReward.
        if(clicked&&!cl)
        {
            StartCoroutine(EnableClick());
            cl = true;
        }
        if(receivingReward&&!cl)
        {
            StartCoroutine(LongerEnableClick());
            cl = true;
        }
    }
    /// <summary>
    /// WaitForSeconds counts scaled time, so while Time.timeScale is 0 this wait does not finish
    /// and clicked stays true.
    /// </summary>
    IEnumerator EnableClick()
    {
        yield return new WaitForSeconds(0.2f);
        clicked = false;
        // Clearing cl last lets the next Update start a new timer if either flag has been set
        // again.
        cl = false;
    }
    /// <summary>
    /// Same pattern as EnableClick with a 4 s wait. While it runs, cl also holds back clearing of
    /// clicked.
    /// </summary>
    IEnumerator LongerEnableClick()
    {
        yield return new WaitForSeconds(4f);
        receivingReward = false;
        cl = false;
    }
}
