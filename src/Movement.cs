/*
 * Runs one side-scrolling run in Unity: Update moves the player between lowerLimit and upperLimit,
 * and each tap queues a horizontal dash segment of 4.1 units. Each landing at the end of a segment
 * adds a point and places the next obstacle, coins and pickups from pooled lists, with the current
 * challenge code choosing which kind. A chasing destroyer is eased toward destroyerPos every
 * frame. Outside hard mode the DestroyerMovement coroutine advances that target; in hard mode
 * bounces and landings do. OnTriggerEnter2D turns contacts into health, combo and reward-progress
 * changes. When the run ends, combo is set to 100, which Update treats as game over and uses to
 * lay out the revive, reward and rate prompts. Data that lasts between runs sits in PlayerPrefs
 * and in static fields shared with other classes such as Preloader, Retry and ToCollectMovements.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Movement : MonoBehaviour
{
    /// <summary>
    /// lowerLimit and upperLimit are the two y targets the player travels between when it is not
    /// dashing. A bounce registers once the player is within 0.8 of the limit it is heading for,
    /// and reached then flips.
    /// </summary>
    public float lowerLimit;
    public float upperLimit;
    /// <summary>
    /// Besides setting vertical speed, moveSpeed doubles as a state flag. The player moves at
    /// moveSpeed × 4 units per second, so 3.8 gives 15.2. A value of 0 means the game-over screen.
    /// A value of 0.1 is a hold used by the start prompt, stuns, super dashes and death. Mouse taps
    /// are also refused at 2.5.
    /// </summary>
    public float moveSpeed;
    /// <summary>
    /// Static copy of the speed. Start sets it from moveSpeed, a fatal hit sets it to 0, and Revive
    /// sets it to 3.8. This class never reads it back.
    /// </summary>
    public static float referMoveSpeed;
    /// <summary>
    /// Per-second factor for the horizontal Lerp during a dash. It is rebuilt from moveSpeed, slow
    /// and clickCount before the first Lerp of each segment, so the 17 here is replaced before use.
    /// </summary>
    public int dashSpeed = 17;
    public float dashOffset;
    /// <summary>
    /// True while the player heads for upperLimit, false while it heads for lowerLimit. Each bounce
    /// flips it, and so do BriefStun and a fatal hit taken outside a dash.
    /// </summary>
    public bool reached;
    /// <summary>
    /// Dash state read by Update: 0 runs vertical travel and 1 runs the horizontal dash step. The
    /// tutorial sets 5, which matches neither branch, so the player holds still until ComboExe sets
    /// it back to 0.
    /// </summary>
    public int dash;
    /// <summary>
    /// x target of the current dash segment, always 4.1 ahead of where the segment began. The
    /// Barrier contact uses this to find the segment's start again.
    /// </summary>
    public float dashPos;
    /// <summary>
    /// Static, so it keeps its value across scene loads. Awake overwrites it only for Tutorial pref
    /// values 0 to 3.
    /// </summary>
    public static bool tutorial = true;
    /// <summary>
    /// Target x the destroyer eases toward each frame. DestroyerMovement, hard-mode bounces and
    /// hard-mode landings move only this target. Revive moves both the target and the destroyer
    /// itself.
    /// </summary>
    public float destroyerPos = -18;
    /// <summary>
    /// Lerp factor for that easing. It is 10 while inScreen, then 2, 2.5 or 3 by score once
    /// DestroyerMovement sees the gap close.
    /// </summary>
    public float destroyerSpeed = 1f;
    public Text showScore, showScore2, showHighest2, showCoins,showCoins2, showTotalCoins;
    /// <summary>
    /// Static coin total for the run. Awake zeroes it, and it is added to the TotalCoins pref once
    /// when the run ends.
    /// </summary>
    public static int coinCount;
    public int score;
    public GameObject coinImage;
    public GameObject prefab, prefab2, prefab3, barrier;
    public Transform destroyer;
    /// <summary>
    /// Taps queued for the current dash chain. Each tap adds one and each finished segment takes
    /// one away; the chain stops when it returns to 0. ComboExe, barrier pushback and jerk-back
    /// clear it.
    /// </summary>
    private int clickCount;
    private AudioSource waterDrop;
    public AudioClip firstDrop, secDrop, thirdDrop, hitSide, zap,ding;
    /// <summary>
    /// Wall bounces since the last dash landing; each landing sets it back to 0. Starting at -4
    /// means the opening bounces of a run need four more contacts than later ones to reach the
    /// counts of 1 and 8 checked at the walls.
    /// </summary>
    int bounceCount = -4;
    /// <summary>
    /// Dash segments in the current chain; 3 or more at a wall starts a super dash. The value 100
    /// marks game over, and the resets at bounces, barrier pushback and jerk-back leave 100 in
    /// place.
    /// </summary>
    public int combo;
    /// <summary>
    /// Landings left before Update draws a new challenge. Each landing takes 1, so a draw of 3.4
    /// needs four landings to drop below 0.
    /// </summary>
    public float duration;
    /// <summary>
    /// Code for the special obstacle placed at the next landing; 0 means a plain block. Several
    /// codes step to another code after use (7 to 1, 12 to 2, 14 to 4), so a two-part pattern spans
    /// two landings.
    /// </summary>
    public int challenge;
    /// <summary>
    /// Special obstacle placed on the previous landing. The next landing reads its height to place
    /// the following obstacle, then clears it.
    /// </summary>
    GameObject ice;
    /// <summary>
    /// Collectible prefabs by index. Index 0 is spawned by challenge 1 and gives MissingHealth its
    /// flash colour; SpawnSpecialSquid draws indices 1 to 3, or lucky, from this list.
    /// </summary>
    public List<GameObject> toCollect = new List<GameObject>();
    public GameObject texts, textToDsiable, imageToDsiable, playButton, toCollectPrefab;
    public GameObject specialVid, specialReward;
    /// <summary>
    /// x to slide back to after a Barrier contact; 0 means no pushback is pending.
    /// </summary>
    public float posForBarrier = 0;
    /// <summary>
    /// Set to 1 by a barrier contact; input is refused while it is 1. Each later bounce adds one,
    /// and at 3 the barrier's target drops by the 7 it was raised and the count clears. The barrier
    /// therefore stays up for two bounces.
    /// </summary>
    public int barrierHitCount;
    Vector3 barrierPosToMove;
    Transform barrierObj;
    /// <summary>
    /// Distance destroyerPos advances per DestroyerMovement step. It is multiplied by 1.5 when the
    /// player gets more than 22.6 ahead and divided by 1.5 when that ends, so the pair brings it
    /// back to its prior value.
    /// </summary>
    private float destroyerIncrease = 1.6f;
    /// <summary>
    /// Regular block placed on the last landing. The next landing uses it for the coin midpoint,
    /// and the challenge code may modify it, move it or destroy it.
    /// </summary>
    GameObject obstacles;
    /// <summary>
    /// Static health: 2 at start, 1000 in the tutorial, 100 while Shield is active. On an ice
    /// contact, 1 means death and any higher value loses one.
    /// </summary>
    public static int health;
    public int showHealth;
    public GameObject firstHealth, secHealth, coins, coinsII, coinsIII;
    public List<GameObject> eightCoinEffects = new List<GameObject>();
    public List<GameObject> allCoins = new List<GameObject>(), allCoins2 = new List<GameObject>(), allCoins3 = new List<GameObject>();
    public List<GameObject> allBlueSquids = new List<GameObject>(), sideSpikes = new List<GameObject>();
    public List<GameObject> specialBlocks = new List<GameObject>(), specialBlocksII = new List<GameObject>();
    /// <summary>
    /// x where the current dash segment began; jerk-back slides the player here after a collision
    /// during a dash.
    /// </summary>
    float perviousPos;
    bool jerkBack;
    public GameObject gamePlane;
    /// <summary>
    /// True for 7 s after a BigGap pickup. While it is set, each new block and the blocks ComboExe
    /// spawns get Lerping targets 1.5 further out from the gap.
    /// </summary>
    public bool gapBig;
    public Transform blockParent;
    public bool spawn;
    public bool outOfControl;
    public GameObject warning;
    public GameObject dashEffect, comboEffect, lifeEffect, starEffect, magnetEffect,smallStarEffect,verySmallStarEffect,anotherVerySmall,anotherSmall,anotherBig;
    public GameObject coinEffect, hitEffect;
    public GameObject comments, fourComments;
    public Text fourCommentsText, commentsText;
    public GameObject firework;
    public List<GameObject> achievementArray = new List<GameObject>();
    /// <summary>
    /// Seconds between DestroyerMovement steps. 100 effectively freezes the destroyer at game over,
    /// and 0.3 applies while inScreen. Every 10 landings it drops by 0.04 while still above 0.55.
    /// </summary>
    public float destroyerMoveInterval;
    /// <summary>
    /// Holds destroyerMoveInterval while inScreen is set, so that DestroyerMovement can restore it.
    /// </summary>
    float storeDestroyerMoveInterval;
    /// <summary>
    /// True while the player is more than 22.6 ahead of the destroyer. Update sets it at a landing
    /// and DestroyerMovement clears it.
    /// </summary>
    public bool inScreen;
    public Transform smallDestroyer, smallIcon;
    /// <summary>
    /// Landings since the last destroyer-interval tightening, plus 5 per super dash. At game over
    /// it is overwritten with superDashCount for the end text.
    /// </summary>
    public int gateCount;
    public GameObject challengeNine, extra, magnet;
    public Transform comboBar, star;
    public Vector2 starScale;
    /// <summary>
    /// comboLength is the target x scale of comboBar: 0.5, 1 and 1.6 for combos 1, 2 and 3 or more.
    /// comboSpeed is the ramping rate Update uses while the bar shrinks.
    /// </summary>
    public float comboLength, comboSpeed;
    /// <summary>
    /// The star effect most recently shown by a tutorial combo. It is hidden on ice contacts and on
    /// Die, and destroyed by a barrier contact.
    /// </summary>
    public GameObject storeStar;
    public Text superDash;
    public Text bonusText;
    /// <summary>
    /// superDashCount counts super dashes this run. When rewardIndexxxx is 0 or more, Start always
    /// offers the reward challenge and uses it as the reward index; -1 leaves both to chance.
    /// </summary>
    public int superDashCount, rewardIndexxxx = -1;
    public GameObject fish;
    public GameObject bgOne;
    SpriteRenderer b;
    public GameObject bgTwo;
    SpriteRenderer bb;
    public GameObject bgThree;
    SpriteRenderer bbb;
    /// <summary>
    /// Landing counter that drives the background cycle at the end of Update; super dashes add 5.
    /// </summary>
    public int bgIntervals;
    SpriteRenderer planeColor;

    public GameObject iceTeleport;
    public GameObject storeIceTeleport;
    public GameObject checkIceTeleport;

    public bool slow;
    public GameObject waste, shinyStar, tutorialObstacles;
    public GameObject adButton, adDescription;

    /// <summary>
    /// achievementTarget is the count the accepted reward challenge needs, or the score for type 7.
    /// specialDuration is the number of landings until the next special pickup spawn; Update counts
    /// it down and each super dash cuts it by 5.
    /// </summary>
    public int achievementTarget, specialDuration = 100;
    public List<string> squidDescribe = new List<string>();
    public Text achievementCount;
    public GameObject achievementButton;
    /// <summary>
    /// Static flag set by collecting a Task. The next run's Start reads it, offers a reward
    /// challenge, and clears it.
    /// </summary>
    public static bool receivedTask;
    /// <summary>
    /// When false, Start shows the achievement panel chosen by the AchievementType pref.
    /// </summary>
    public bool randomAchievement;

    public Text rewardText;
    public GameObject rewardAtStart, rewardButton;
    /// <summary>
    /// Set when the player taps Accept. Every reward-progress counter checks it, so nothing is
    /// counted for a rejected offer.
    /// </summary>
    public bool rewardBool;
    /// <summary>
    /// Reward challenge type. 0, 1, 3 and 4 count collected pickups, 2 counts freed cages, 6 counts
    /// super dashes and 7 is a score target.
    /// </summary>
    public int rewardIndex;
    public GameObject giftAnim;
    public Text rewardAmountText, rewardSceneText, totalCoins;
    /// <summary>
    /// rewardAmount is the coin prize shown for the challenge. lastRewardIndex keeps the raw draw
    /// from before 5 is folded into 0.
    /// </summary>
    public static int rewardAmount, lastRewardIndex, taskLeft;
    
    public GameObject increaseText;
    /// <summary>
    /// Consecutive dash landings that were each followed by exactly one bounce. A second bounce
    /// after any landing resets it, and reaching 10 earns an achievement.
    /// </summary>
    int oneBounceCount;
    public GameObject notification;
    public bool doneAchievement;
    public Text achievementText;
    /// <summary>
    /// Set to 1 at the bounce that starts a super dash, raised to 2 by ComboExe, and lowered back
    /// to 1 by the next landing. A bounce that sees 1 decides whether the super dash streak
    /// continues.
    /// </summary>
    public int dashStreak;
    public Transform increaseWarning;
    /// <summary>
    /// Super dashes chained so far. The DashInOneGo pref keeps the best value of 1 + this count.
    /// </summary>
    public int superDashStreak;
    public GameObject triggerForAchievement;
    /// <summary>
    /// Set to 4 after passing a MovingBlock trigger and to 6 after a RedBlock trigger. The next
    /// bounce reads it and clears it.
    /// </summary>
    public int triggerCount = 0;
    public GameObject cam;
    public GameObject reviveButton;
    public GameObject sureOrNot;
    public GameObject reviveButton2;
    public GameObject sureOrNot2;
    /// <summary>
    /// toCollect index that SpawnSpecialSquid forces when this is not -1. Start sets it for reward
    /// types 1 to 3 on a one-in-five draw.
    /// </summary>
    int lucky=-1;
    /// <summary>
    /// Speed saved before a stun or death; BriefStun and Revive restore it.
    /// </summary>
    float saveMoveSpeed;
    /// <summary>
    /// destroyerMoveInterval as it was when game over froze it.
    /// </summary>
    float saveDestroyerSpeed;
    /// <summary>
    /// Handle to the pending DestroyerMovement step, so game over and Revive can stop it. Each step
    /// replaces it with the next one.
    /// </summary>
    Coroutine destroyerRoutine;
    /// <summary>
    /// Set once a revive prompt has been offered or a revive has happened. It blocks a second
    /// prompt, keeps the high score from being written again, and keeps the finishing line from
    /// returning.
    /// </summary>
    bool revived;
    /// <summary>
    /// Static flag polled every frame; when it is set, Update clears it and calls Revive.
    /// </summary>
    public static bool adsForRevive;
    public GameObject exitText, exitButton;
    bool doneAchievementII;
    int achievementInt;
    /// <summary>
    /// True on the run where the RateUs pref reaches exactly 25; otherwise Start destroys
    /// rateButton.
    /// </summary>
    public bool rateUs;
    public GameObject rateButton;
    public GameObject enjoy;
    /// <summary>
    /// True once a speed-up warning has been placed and is waiting for its speed step. Each step
    /// clears it so the next warning can appear.
    /// </summary>
    bool printedIncrease;
    /// <summary>
    /// Set when a bounce writes a trigger message. The next bounce blanks commentsText, and the 4+
    /// combo text at the same bounce gains a "Fearless " prefix.
    /// </summary>
    bool changedText;
    /// <summary>
    /// Set at the end of a super dash when combo is then 3 or more. The next WaitDash sets
    /// moveSpeed from a score table instead of the saved value, then clears it.
    /// </summary>
    bool bugFix;
    /// <summary>
    /// Count of skill events in the run; it is only incremented in this class.
    /// </summary>
    int endGameSkills;
    public GameObject audio1, audio2, audio3,audio4;
    Vector2 cachePos;
    /// <summary>
    /// True once dashSpeed has been computed for the current segment; it is cleared whenever a new
    /// segment starts.
    /// </summary>
    bool oneTime;
    bool rotated;
    public AudioClip notiSound;
    bool nextFrame;
    public GameObject barrierPrefab;
    /// <summary>
    /// Static flag set by a Magnet pickup or a revive, and cleared by DisableMagnet or
    /// DelayDemagnet.
    /// </summary>
    public static bool magnetized;
    /// <summary>
    /// Inactive copies of prefab kept ready for challenges 3 and 14. A copy is reused while it is
    /// inactive; if it is still in use, a new one is made.
    /// </summary>
    public GameObject challengeThree,challengeFour;
    /// <summary>
    /// Pickup queued by SpawnSpecialSquid; the next landing that has spawn set places it and clears
    /// it. The other pre* fields are scene instances reused while inactive.
    /// </summary>
    public GameObject preToCollect,trigger,preHealth,preDash,preMagnet,preBigGap;
    public AudioSource bgMusic;
    public AudioClip firstMusic,secMusic;
    /// <summary>
    /// Static count of tutorial hits, raised by TutorialDelay.
    /// </summary>
    public static int dieCount;
    public GameObject doubleButton;
    public GameObject fireworkForD;
    public GameObject doubleSquid;
    public Text gameLeft;
    /// <summary>
    /// Set from Tutorial pref 3. Hard mode swaps in hardDestroyer, which moves on bounces and
    /// landings instead of through DestroyerMovement.
    /// </summary>
    public bool hard;
    public GameObject hardDestroyer;
    public GameObject shield;
    /// <summary>
    /// Granted by a ReviveBand pickup. At game over it leads to the coin-priced revive offer.
    /// </summary>
    public bool allowRevive;
    public GameObject specialBandage,invincible, doubleBoost;
    public Text neverUseDoubleBoost;
    /// <summary>
    /// Health saved while Shield holds health at 100; it is 0 when no shield has saved anything.
    /// Handling invincibleDown restores health from it.
    /// </summary>
    int hundredHealth;
    public Text totalCoinsForRevive;
    public GameObject finishingLine;
    public int reviveAmount;
    public Text reviveAmountText;
    public GameObject perfectAppear,perfectfirework;
    public GameObject tripleDashText;
    /// <summary>
    /// Set by CageIntervals; the next plain landing uses it and clears it.
    /// </summary>
    public bool spawnCage;
    public GameObject squidMeter;
    public Text squidDistance;
    /// <summary>
    /// Static score at which the free squid appears on a spotted run, read from the
    /// FreeSquidDistant pref. It stays 0 until the meter first shows.
    /// </summary>
    public static int storeSquidDistance;
    public Transform spriteHolder;
    public GameObject spottedText;
    /// <summary>
    /// True on a free-squid run; catching the squid clears it.
    /// </summary>
    public bool spotted;
    public GameObject rUSure;
    public GameObject smallFirework;
    /// <summary>
    /// True once FreeSquid has been counted down this run, so it drops by only one per run.
    /// </summary>
    bool increased;
    /// <summary>
    /// Set at each landing so that Update redraws the score text once.
    /// </summary>
    bool changeScore;
    public NativeShare ss;
    bool ssBool;
    public GameObject caught,caughtButton;
    public Text squidName;
    public Image squidImage;
    /// <summary>
    /// True once the free squid is caught this run. Game over then shows the caught panel instead
    /// of the revive or rate prompts.
    /// </summary>
    public bool caughtIt;
    public GameObject freeSquidScene;
    GameObject storeScene;
    public GameObject buyReviveButton,middleAdsButton;
    bool sizeUp;
    /// <summary>
    /// When set, the next Update undoes what Shield applied (pitch, scale, magnet, animator, colour
    /// and health), then clears it.
    /// </summary>
    public bool invincibleDown;
    public List<GameObject> cages = new List<GameObject>();
    public int storeHealth;
    public GameObject timerBar;
    /// <summary>
    /// True while RewardDelay shows the prize; ReviveDelay then skips its prompt.
    /// </summary>
    bool rewardScene;
    /// <summary>
    /// Set by Revive so that the first landing afterwards places no obstacle.
    /// </summary>
    bool dontSpawnObs;
    public GameObject tryButton,noAd;
    /// <summary>
    /// Runs before Start, so Start sees this run's GameCount, FreeSquid and tutorial values.
    /// </summary>
    private void Awake()
    {
        // coinCount is static, so without this a new scene would open with the last run's coins.
        coinCount = 0;
        // GameCount counts runs. Start compares it with 20, 30 and 40, and a DoubleBoost pickup
        // sets it back to 1.
        if (PlayerPrefs.HasKey("GameCount"))
        {
            PlayerPrefs.SetInt("GameCount", PlayerPrefs.GetInt("GameCount") + 1);
        }
        else
        {
            PlayerPrefs.SetInt("GameCount", 1);
        }

        // FreeSquid counts runs left before a free-squid run, and a negative value gets a fresh
        // count of 5 to 9. A 0, which is also what GetInt returns for a missing key, becomes -1.
        // Start still sees that as ≤ 0 and makes this a spotted run, and the next Awake redraws
        // it. The < 0 check must stay before the == 0 check; otherwise a 0 would be redrawn in
        // this same call and no spotted run would happen.
        if (PlayerPrefs.GetInt("FreeSquid") < 0)
        {
            int random = Random.Range(5, 10);
            PlayerPrefs.SetInt("FreeSquid", random);
        }
        if (PlayerPrefs.GetInt("FreeSquid") == 0)
        {
            PlayerPrefs.SetInt("FreeSquid", PlayerPrefs.GetInt("FreeSquid") - 1);
        }

        // Tutorial pref values: 0 or missing plays the tutorial, 2 plays it once and stores 1, 1
        // is a normal run, and 3 is hard mode. Any other value leaves the static tutorial flag as
        // it was.
        if (PlayerPrefs.GetInt("Tutorial") == 1)
        {
            tutorial = false;
            Destroy(exitText);
            Destroy(exitButton);
            tutorialObstacles = null;
        }
        else if (PlayerPrefs.GetInt("Tutorial") == 0)
        {
            tutorial = true;
        }
        else if (PlayerPrefs.GetInt("Tutorial") == 2)
        {
            tutorial = true;
            PlayerPrefs.SetInt("Tutorial",1);
        }
        else if (PlayerPrefs.GetInt("Tutorial") == 3)
        {
            hard = true;
            tutorial = false;
            Destroy(exitText);
            Destroy(exitButton);
            tutorialObstacles = null;    
        }
        Screen.fullScreen = false;
        // Preloader.audiooo picks which one of the four audio objects to enable; values outside 1
        // to 4 enable none of them.
        if (Preloader.audiooo == 1)
        {
            audio1.SetActive(true);
        }
        else if (Preloader.audiooo == 2)
        {
            audio2.SetActive(true);
        }
        else if (Preloader.audiooo == 3)
        {
            audio3.SetActive(true);
        }
        else if (Preloader.audiooo == 4)
        {
            audio4.SetActive(true);
        }

        // Preloader.bgMusic then switches audio2 off, even if the line above just enabled it.
        if (Preloader.bgMusic)
        {
            audio2.SetActive(false);
        }
    }

    
    /// <summary>
    /// Chooses the background order, applies hard mode, counts toward the rate prompt, and decides
    /// between three openings: a normal start, a reward challenge offer, or a free-squid run. Only
    /// the normal start launches the cage, special-squid and destroyer coroutines here. The other
    /// two hold at speed 0.1 until Update sees an Accept or Reject tap.
    /// </summary>
    void Start()
    {
        referMoveSpeed = moveSpeed;
        score = 0;
        // Gives jerk-back a target even if a collision happens before the first dash.
        perviousPos = transform.position.x;
        duration = Random.Range(3f, 6f);

        showCoins.text = "" + coinCount;
        waterDrop = GetComponent<AudioSource>();
        // Two hearts: the first ice contact takes the health > 1 path and the second takes the
        // health == 1 death path.
        health = 2;
        showHealth = 2;
        // Starting the target at the destroyer's own x keeps it still until a step sets a new
        // target.
        destroyerPos = destroyer.position.x;

        planeColor = gamePlane.GetComponent<SpriteRenderer>();

        // Random.Range(0, 4) yields 0 to 3. Each case gives bgTwo and bgThree a different pair
        // from bgList, so the backgrounds that follow bgOne come in one of four fixed orders.
        int g = Random.Range(0, 4);//bg
        if (g == 1)
        {
            bgTwo = bgList[1];
            bgThree = bgList[2];
        }
        else if(g == 2)
        {
            bgTwo = bgList[2];
            bgThree = bgList[1];
        }
        else if (g == 3)
        {
            bgTwo = bgList[0];
            bgThree = bgList[1];
        }
        else if (g == 0)
        {
            bgTwo = bgList[2];
            bgThree = bgList[0];
        }
        
        
        b = bgOne.GetComponent<SpriteRenderer>();
        bb = bgTwo.GetComponent<SpriteRenderer>();
        bbb = bgThree.GetComponent<SpriteRenderer>();
        // Sorting orders -5 and -6 keep bgThree behind bgTwo while they cross-fade.
        bb.sortingOrder = -5;
        bbb.sortingOrder = -6;
        // Hard mode destroys the normal destroyer, uses hardDestroyer and starts at 4.2.
        // DestroyerMovement is never started in hard mode, so this destroyer only moves when
        // bounces and landings set destroyerPos.
        if (hard)
        {
            Destroy(destroyer.gameObject);
            destroyer = hardDestroyer.transform;
            hardDestroyer.SetActive(true);
            moveSpeed = 4.2f;
        }
        // RateUs counts runs up to 25. The value is read before the increment, so the run that
        // raises it from 24 to 25 does not prompt, and the run after does. A stored 60 (written by
        // the No button) is neither counted up nor prompted on, and Remind writes 0 to restart the
        // count.
        if (PlayerPrefs.HasKey("RateUs"))
        {
            int x = PlayerPrefs.GetInt("RateUs");
            if (x < 25)
            {
                PlayerPrefs.SetInt("RateUs", PlayerPrefs.GetInt("RateUs")+ 1);
            }
            if(x == 25)
            {
                rateUs = true;
            }
        }
        else
        {
            PlayerPrefs.SetInt("RateUs", 0);
        }
        if (!rateUs)
        {
            Destroy(rateButton);
        }
        
        // Non-tutorial runs place the first three pooled blocks 6, 10 and 14 ahead, at heights
        // drawn from the same -4.8 to 3.8 range that landings use.
        if (!tutorial)
        {
            float p;
            p = Random.Range(-4.8f, 3.8f);
            sixIceBlocks[0].transform.position = new Vector2(transform.position.x + 6, p);
            sixIceBlocks[0].SetActive(true);
            p = Random.Range(-4.8f, 3.8f);
            sixIceBlocks[1].transform.position = new Vector2(transform.position.x + 10, p);
            sixIceBlocks[1].SetActive(true);
            p = Random.Range(-4.8f, 3.8f);
            sixIceBlocks[2].transform.position = new Vector2(transform.position.x + 14, p);
            sixIceBlocks[2].SetActive(true);

            
            // x picks the opening: 2 is normal, 0 is the reward offer, 1 is a spotted run. The
            // reward branch then reuses x as the challenge target.
            int x = 2;

            // A Task collected last run, or a forced rewardIndexxxx, guarantees the offer.
            // receivedTask is cleared here, so a Task pays for only one offer.
            if (receivedTask || rewardIndexxxx >= 0)
            {
                receivedTask = false;
                x = 0;
            }

            // This check runs after the reward check and sets x to 1, so a free-squid run wins
            // over a reward offer. Speed 0.1 holds the player, and plane alpha 0.5 dims the screen
            // until Accept or Reject.
            if (PlayerPrefs.GetInt("FreeSquid") <= 0)
            {
                moveSpeed = 0.1f;
                spottedText.SetActive(true);
                spotted = true;
                rewardButton.SetActive(true);
                planeColor.color = new Color(planeColor.color.r, planeColor.color.g, planeColor.color.b, 0.5f);
                x = 1;
                squidMeter.SetActive(true);
                storeSquidDistance = PlayerPrefs.GetInt("FreeSquidDistant");
                // Shows the points left before the squid appears; for example, FreeSquidDistant 40
                // at score 0 shows 40.
                squidDistance.text = "" + (storeSquidDistance - score);
            }
            if (x == 0)
            {
                rewardAtStart.SetActive(true);
                moveSpeed = 0.1f;
                rewardButton.SetActive(true);
                planeColor.color = new Color(planeColor.color.r, planeColor.color.g, planeColor.color.b, 0.5f);

                // Random.Range(0, 8) yields 0 to 7. After lastRewardIndex keeps the raw draw, 5 is
                // folded into 0, so type 0 comes up 2 times in 8.
                rewardIndex = Random.Range(0, 8);
                if (rewardIndexxxx >= 0)
                {   
                    rewardIndex = rewardIndexxxx;
                }
                lastRewardIndex = rewardIndex;
                if (rewardIndex == 5)
                {
                    rewardIndex = 0;
                }

                // Every progress counter checks this pref, so it must be written after the fold.
                PlayerPrefs.SetInt("AchievementType", rewardIndex);
                // For type 0, x from 5 to 12 sets both the target and the prize: 5 to 7 pay 300, 8
                // to 10 pay 500, and 11 or 12 pay 700.
                if (rewardIndex == 0)
                {
                    
                    x = Random.Range(5, 13 );
                    if (x < 8)
                    {
                        rewardAmount = 300;
                    }
                    else if (x < 11)
                    {
                        rewardAmount = 500;
                    }
                    else
                    {
                        rewardAmount = 700;
                    }
                }
                else if(rewardIndex == 2)
                {
                    x = Random.Range(1, 4);
                    rewardAmount = 500;
                }
                else if (rewardIndex == 4)
                {
                    // Type 4 needs a single pickup for 300.
                    x = 1;
                    rewardAmount = 300;
                }
                else if (rewardIndex == 6)
                {
                    // Type 6 (super dashes) needs 3, 4 or 5, paying 300, 500 or 1000.
                    x = Random.Range(3, 6);
                    if (x == 3)
                    {
                        rewardAmount = 300;
                    }
                    else if (x == 4)
                    {
                        rewardAmount = 500;
                    }
                    else if (x == 5)
                    {
                        rewardAmount = 1000;
                    }
                }
                else if (rewardIndex == 7)
                {
                    // Type 7 is a score target. x from 4 to 7 pays 300, 500, 700 or 700 and is
                    // then multiplied by 10, so the target is 40 to 70 points.
                    x = Random.Range(4, 8);
                    if (x == 4)
                    {
                        rewardAmount = 300;
                    }
                    else if (x == 5)
                    {
                        rewardAmount = 500;
                    }
                    else 
                    {
                        rewardAmount = 700;
                    }
                    x *= 10;
                }
                else
                {

                    // Types 1 and 3 need one pickup for 300 or two for 700.
                    x = Random.Range(1, 3);
                    if (x == 1)
                    {
                        rewardAmount = 300;
                    }
                    else
                    {
                        x = 2;
                        rewardAmount = 700;
                    }
                }

                rewardAmountText.text = "" + rewardAmount;
                achievementTarget = x;
                // The AchievementCount pref is zeroed for the new challenge; progress during the
                // run is kept in achievementInt.
                PlayerPrefs.SetInt("AchievementCount", 0);
                // Types below 6 take the item name from squidDescribe[rewardIndex]. Types 2, 6 and
                // 7 then get their own sentences, which replace it.
                if (rewardIndex < 6)
                {
                    rewardText.text = "这轮中你能收集到" + x + " "+squidDescribe[rewardIndex]+" 吗？";
                }
                if (rewardIndex == 2)
                {
                    rewardText.text ="这轮中你能拯救" + x + " 只紫鱿鱼吗？";
                }
                else if (rewardIndex == 6)
                {
                    rewardText.text = "这轮中你能3连冲" + x + " 次吗？";
                }
                else if (rewardIndex == 7)
                {
                    rewardText.text = "得分挑战：" + x +" 吗？";
                }

                
                // One-in-five draw (0 to 4) for the lucky pickup; a GameCount above 40 forces it.
                int j = Random.Range(0, 5);

                if (PlayerPrefs.GetInt("GameCount") > 20)
                {
                    neverUseDoubleBoost.text = "加成即将结束";
                }
                // After 40 runs the boost cycle starts over. GameCount goes to -10, so the > 20
                // message needs 31 more runs, and Boosted, Appeared and TriedTrail are reset.
                if(PlayerPrefs.GetInt("GameCount") > 40)
                {
                    PlayerPrefs.SetInt("GameCount", -10);
                    PlayerPrefs.SetInt("Boosted", 0);
                    PlayerPrefs.SetInt("Appeared", 2);
                    j = 0;
                    PlayerPrefs.SetInt("TriedTrail", 0);
                }

                // lucky makes SpawnSpecialSquid force the pickup this challenge counts, for types
                // 1 to 3.
                if (j == 0)
                {
                    if (rewardIndex == 1 || rewardIndex == 2 || rewardIndex == 3)
                    {
                        lucky = rewardIndex;
                    }
                    else if (rewardIndex == 5)
                    {
                        lucky = 0;
                    }
                }




            }
            else if(!spotted)
            {
                if (PlayerPrefs.GetInt("GameCount") > 20)
                {
                    neverUseDoubleBoost.text = "加成即将结束";
                }
                // After 30 runs, Boosted is zeroed and Appeared is set to 2. These are the same
                // values the Double button writes when its charges run out.
                if (PlayerPrefs.GetInt("GameCount") > 30)
                {
                    PlayerPrefs.SetInt("Boosted", 0);
                    PlayerPrefs.SetInt("Appeared", 2);
                }


                StartCoroutine(CageIntervals());

                StartCoroutine(SpawnSpecialSquid());
                if (!hard)
                {
                    destroyerRoutine = StartCoroutine(DestroyerMovement());
                }
                Destroy(rewardAtStart);
                Destroy(giftAnim);
                Destroy(rewardSceneText);
            }
            // Shows the achievement panel chosen by the AchievementType pref and reads
            // AchievementTarget from prefs into achievementTarget. This replaces any target chosen
            // above.
            if (!randomAchievement)
            {
                achievementArray[PlayerPrefs.GetInt("AchievementType")].SetActive(true);
                achievementTarget = PlayerPrefs.GetInt("AchievementTarget");
                achievementCount.text = achievementInt+"/"+ achievementTarget;
            }
        }
        else
        {
            // The tutorial hides the score UI and sets health to 1000, so ice contacts take the
            // health > 1 rewind path rather than ending the run. The tutorial course is spawned at
            // the origin.
            textToDsiable.SetActive(false);
            imageToDsiable.SetActive(false);
            health = 1000;
            Instantiate(tutorialObstacles, new Vector2(0,0), Quaternion.identity);
        }


        // Holds at 0.1 for 0.3 s before play starts. DelayAtStart does nothing when Start has
        // already set 0.1 for a prompt.
        StartCoroutine(DelayAtStart(0.3f));
        smallDestroyer.gameObject.SetActive(true);
        smallIcon.gameObject.SetActive(true);

        // Hands this player and the noAd object to the scene's Adss component. FindObjectOfType
        // returns null when there is none.
        FindObjectOfType<Adss>().player = this;
        FindObjectOfType<Adss>().noAd = noAd;
    }
    /// <summary>
    /// Pool of plain blocks for landings up to score 25; sixIceBlocksII is the pool for higher
    /// scores. When a scan reaches a null slot, it fills that slot with a fresh instance.
    /// </summary>
    public List<GameObject> sixIceBlocks = new List<GameObject>();
    public List<GameObject> sixIceBlocksII = new List<GameObject>();

    /// <summary>
    /// The three backgrounds that Start assigns to bgTwo and bgThree.
    /// </summary>
    public List<GameObject> bgList = new List<GameObject>();
    /// <summary>
    /// Runs the whole game loop in one pass: challenge draw, tap input, then either vertical travel
    /// with bounce handling or a dash step with landing logic. After that come barrier pushback,
    /// jerk-back, destroyer and combo-bar easing, the background cycle, game-over setup and
    /// game-over taps.
    /// </summary>
    void Update()
    {
        // moveSpeed 0 is the game-over state, so none of this movement or input runs then. A speed
        // of 0.1 still runs it, which is why stuns and prompts hold at 0.1.
        if (moveSpeed != 0f)
        {
            // duration has fallen below 0, so a new challenge and a new wait are drawn by score
            // band.
            if (duration < 0 && !tutorial)
            {
                // Hard mode adds 20 to the score for the band choice and removes it again at the
                // end, so a hard run at score 15 draws from the 30–50 band.
                if (hard)
                {
                    score += 20;
                }
                // Below 10 points the only challenge is 20 (a side spike), and an inactive
                // teleport instance is made ahead of time.
                if (score < 10)
                {
                    challenge = 20;

                    storeIceTeleport = Instantiate(iceTeleport, new Vector2(0,0), Quaternion.identity);
                    storeIceTeleport.SetActive(false);
                    duration = Random.Range(4f, 7f);
                }
                else if (score >= 10 && score < 30)
                {
                    challenge = Random.Range(1, 7);
                    if (PlayerPrefs.GetInt("Highscore") < 20)
                    {
                        challenge = Random.Range(1, 6);
                        duration = Random.Range(5f, 10f);
                        if (challenge == 6)
                        {
                            challenge = 20;
                        }
                    }
                    if (score < 20 && challenge == 3)
                    {
                        challenge = 20;
                    }
                    if (challenge == 3 && challengeThree == null)
                    {
                        challengeThree = Instantiate(prefab, new Vector2(0, 0), Quaternion.identity);
                        challengeThree.SetActive(false);
                    }
                    if (challenge == 14 && challengeFour == null)
                    {
                        challengeFour = Instantiate(prefab, new Vector2(0, 0), Quaternion.identity);
                        challengeFour.SetActive(false);
                    }
                    // Challenges 4 to 6 use the shared trigger object. If it is still active from
                    // an earlier use, a new inactive one is made so both can exist.
                    if(challenge == 4 || challenge == 5 || challenge == 6)
                    {
                        if (trigger.activeSelf)
                        {
                            trigger = Instantiate(triggerForAchievement,new Vector2(0,0), Quaternion.identity);
                            trigger.SetActive(false);
                        }
                    }
                    // This 2–6 wait applies to the whole band and replaces the wait drawn above.
                    duration = Random.Range(2f, 6f);
                }
                else if(score >= 30 && score < 50)
                {
                    // The 30–50 band draws challenges 2 to 9, or 2 to 10 once the best score is 50
                    // or more.
                    if (PlayerPrefs.GetInt("Highscore") < 50)
                    {
                        challenge = Random.Range(2, 10);
                        duration = Random.Range(3f, 5f);
                    }
                    else
                    {
                        challenge = Random.Range(2, 11);
                        duration = Random.Range(3f, 5f);
                    }
                    // Challenge 5 sets the wait to 0, so the next landing takes it below 0 and
                    // another challenge is drawn at once.
                    if (challenge == 5)
                    {
                        duration = 0f;
                    }
                    if (challenge == 4 || challenge == 5 || challenge == 6)
                    {
                        if (trigger.activeSelf)
                        {
                            trigger = Instantiate(triggerForAchievement, new Vector2(0, 0), Quaternion.identity);
                            trigger.SetActive(false);
                        }
                    }
                    if (challenge == 3 && challengeThree == null)
                    {
                        challengeThree = Instantiate(prefab, new Vector2(0, 0), Quaternion.identity);
                        challengeThree.SetActive(false);
                    }
                    if (challenge == 14 && challengeFour == null)
                    {
                        challengeFour = Instantiate(prefab, new Vector2(0, 0), Quaternion.identity);
                        challengeFour.SetActive(false);
                    }
                    // Challenges 10 and 13 place a teleport, so an inactive one is made ahead of
                    // time.
                    if (challenge == 10 || challenge == 13)
                    {
                        storeIceTeleport = Instantiate(iceTeleport, new Vector2(0, 0), Quaternion.identity);
                        storeIceTeleport.SetActive(false);
                    }
                }
                else
                {
                    // From 50 points the draw is 5 to 14, with 5 turned into 3. Challenge 10 sets
                    // a wait of 1, so the next draw comes after two landings; challenge 11 sets a
                    // wait of 5.
                    challenge = Random.Range(5, 15);
                    duration = Random.Range(2f, 4f);
                    if (challenge == 5)
                    {
                        challenge = 3;
                    }
                    if (challenge == 10)
                    {
                        duration = 1f;
                    }
                    if (challenge == 11)
                    {
                        duration = 5f;
                    }
                    if (challenge == 4 || challenge == 5 || challenge == 6)
                    {
                        if (trigger.activeSelf)
                        {
                            trigger = Instantiate(triggerForAchievement, new Vector2(0, 0), Quaternion.identity);
                            trigger.SetActive(false);
                        }
                    }
                    if (challenge == 3 && challengeThree == null)
                    {
                        challengeThree = Instantiate(prefab, new Vector2(0, 0), Quaternion.identity);
                        challengeThree.SetActive(false);
                    }
                    if (challenge == 14 && challengeFour == null)
                    {
                        challengeFour = Instantiate(prefab, new Vector2(0, 0), Quaternion.identity);
                        challengeFour.SetActive(false);
                    }
                    if (challenge == 10 || challenge == 13)
                    {
                        storeIceTeleport = Instantiate(iceTeleport, new Vector2(0, 0), Quaternion.identity);
                        storeIceTeleport.SetActive(false);
                    }
                }
                if (hard)
                {
                    score -= 20;
                }

            }
            // The score text is redrawn only on the frame after a landing sets changeScore.
            if (changeScore)
            {
                showScore.text = score.ToString();
                changeScore = false;
            }
            // Mouse taps are refused at speeds 0, 0.1 and 2.5 and during barrier pushback; space
            // is refused at 0 and 0.1 and during pushback. Each accepted tap queues one segment in
            // clickCount. A tap starts a dash here only when none is running; otherwise the
            // landing code picks the queued tap up.
            if ((Input.GetMouseButtonDown(0) && moveSpeed != 0 && moveSpeed != 0.1f && moveSpeed != 2.5f && barrierHitCount != 1) 
                 || (Input.GetKeyDown("space") && moveSpeed != 0 && moveSpeed != 0.1f && barrierHitCount != 1))
            {
                clickCount++;
                if (dash == 0)
                {
                    dash = 1;
                    combo++;
                    oneTime = false;
                    rotated = false;
                    Parallaxing.move = true;
                    // The drop sound rises with the combo: the first clip, the second, then the
                    // third clip from combo 3 on.
                    if (Retry.soundEffects)
                    {
                        if (combo == 1)
                        {
                            waterDrop.PlayOneShot(firstDrop);
                        }
                        else if (combo == 2)
                        {
                            waterDrop.PlayOneShot(secDrop);
                        }
                        else if (combo >= 3)
                        {
                            waterDrop.PlayOneShot(thirdDrop);
                        }
                    }
                    // The new segment runs from the current x to 4.1 ahead. perviousPos is where
                    // jerk-back returns if this segment hits something.
                    perviousPos = transform.position.x;
                    dashPos = transform.position.x + 4.1f;
                    
                    // A barrierHitCount of 4 or more is left over from a barrier. A new dash
                    // clears it and forgets the barrier object.
                    if(barrierHitCount >= 4)
                    {
                        barrierHitCount = 0;
                        barrierObj = null;    
                    }
                    // Combo bar targets are 0.5, 1 and 1.6 for combos 1, 2 and 3 or more. Setting
                    // comboSpeed to 0 restarts the shrink ramp.
                    if (combo == 1)
                    {
                        comboLength = 0.5f;
                        starScale = new Vector2(0.9f, 0.9f);
                        comboSpeed = 0f;
                    }
                    else if (combo == 2)
                    {
                        comboLength = 1f;
                        starScale = new Vector2(0.9f, 0.9f);
                        comboSpeed = 0f;
                    }
                    else if (combo != 0)
                    {
                        comboLength = 1.6f;
                        starScale = new Vector2(1f, 1f);
                        comboSpeed = 0f;
                    }
                }
                // The tutorial caps a chain at 3 taps and ends it there.
                if(combo >= 4 && tutorial)
                {
                    combo = 3;
                    dash = 0;
                }
            }
            if (Input.GetMouseButtonDown(0))
            {
                // A Raycast with a zero direction returns the collider under the tap point, so
                // tagged sprites work as buttons.
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, Vector2.zero);
                if (hit)
                {
                    // Accept and Reject both resume play at 3.8 (4.2 in hard mode), restore the
                    // plane and start the timed spawners and the destroyer. Only Accept turns the
                    // challenge on.
                    if(hit.transform.tag == "Accept")
                    {
                        Destroy(rewardAtStart);
                        Destroy(rewardButton);
                        Destroy(spottedText);
                        if (!hard)
                        {
                            moveSpeed = 3.8f;
                        }
                        else
                        {
                            moveSpeed = 4.2f;
                        }
                        planeColor.color = new Color(planeColor.color.r, planeColor.color.g, planeColor.color.b, 0f);

                        StartCoroutine(CageIntervals());

                        StartCoroutine(SpawnSpecialSquid());
                        if (!hard)
                        {
                            destroyerRoutine = StartCoroutine(DestroyerMovement());
                        }
                        // On a spotted run Accept only dismisses the prompt. Otherwise it shows
                        // the challenge panel and sets rewardBool, which every progress counter
                        // checks.
                        if (!spotted)
                        {
                            achievementArray[PlayerPrefs.GetInt("AchievementType")].SetActive(true);
                            achievementCount.text = achievementInt + "/" + achievementTarget;
                            // Type 7 is a score target, so the panel shows the target number
                            // itself and the count text is blanked.
                            if (PlayerPrefs.GetInt("AchievementType") == 7)
                            {
                                achievementArray[PlayerPrefs.GetInt("AchievementType")].GetComponent<Text>().text = "" + achievementTarget;
                                achievementCount.text = "";
                            }
                            rewardBool = true;
                        }



                    }
                    if(hit.transform.tag == "Reject")
                    {
                        Destroy(rewardAtStart);
                        Destroy(rewardButton);

                        if (!hard)
                        {
                            moveSpeed = 3.8f;
                        }
                        else
                        {
                            moveSpeed = 4.2f;
                        }
                        planeColor.color = new Color(planeColor.color.r, planeColor.color.g, planeColor.color.b, 0f);

                        StartCoroutine(CageIntervals());

                        StartCoroutine(SpawnSpecialSquid());
                        if (!hard)
                        {
                            destroyerRoutine = StartCoroutine(DestroyerMovement());
                        }

                       
                    }
                }
            }
            // Vertical travel heads for lowerLimit while reached is false and for upperLimit while
            // it is true. LerpAngle at 10 × deltaTime eases the player toward 0° or 180°.
            if(dash == 0)
            {
                if (!reached)
                {
                    transform.eulerAngles = new Vector3(0, 0, Mathf.LerpAngle(transform.eulerAngles.z, 0, (Time.deltaTime) * 10));
                    transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x, lowerLimit), moveSpeed * 4 * Time.deltaTime);
                }
                else
                {
                    transform.eulerAngles = new Vector3(0, 0, Mathf.LerpAngle(transform.eulerAngles.z, 180, (Time.deltaTime) * 10));
                    transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x, upperLimit), moveSpeed * 4 * Time.deltaTime);
                }



                // Top bounce, within 0.8 of upperLimit while heading up. The bottom bounce below
                // repeats this block with small differences, so a change usually has to be made in
                // both places.
                if (transform.position.y > upperLimit - 0.8f && reached)
                {
                    if (changedText)
                    {
                        commentsText.text =" ";
                        changedText = false;
                    }
                    // bounceCount was zeroed by the last landing, so 1 here is the first bounce
                    // since that dash. Any later bounce breaks the oneBounceCount run.
                    bounceCount++;
                    if (bounceCount == 1)
                    {
                        oneBounceCount ++;
                    }
                    else
                    {
                        oneBounceCount = 0;
                        commentsText.gameObject.SetActive(false);
                    }
                    
                    // Ten dashes in a row, each followed by one bounce. Each Skilled award adds
                    // its own power of ten, from 1 up to 1000000000, and the Preloader flags keep
                    // an award from being added again while set. All ten together sum to
                    // 1111111111, which fits in an int.
                    if(oneBounceCount == 10)
                    {
                        if (!Preloader.achievement5)
                        {
                            PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 10000);
                            Preloader.achievement5 = true;
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            achievementText.text = "没有在同一条线内跳跃超过一次";
                            Preloader.canCollect = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                        }

                        endGameSkills++;
                    }
                    // Eight bounces without a dash, once the score is above 10.
                    if (bounceCount == 8 && score > 10 && !Preloader.achievement4)
                    {
                        PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 1000);
                        Preloader.achievement4 = true;
                        achievementText.text = "8次以上跳跃依旧在同一条线内";
                        notification.SetActive(true);
                        notification.GetComponent<Notification>().moveDown = true;
                        Preloader.canCollect = true;
                        if (Retry.soundEffects)
                        {
                            waterDrop.PlayOneShot(notiSound);
                        }
                        endGameSkills++;
                    }

                    // In hard mode each top bounce moves the destroyer target to its current x
                    // plus 1.9 (2.1 from score 50). The run ends if the destroyer is within 8 of
                    // the player on either side.
                    if (hard)
                    {
                        if(score < 50)
                        {
                            destroyerPos = destroyer.position.x + 1.9f;
                        }
                        else
                        {
                            destroyerPos = destroyer.position.x + 2.1f;
                        }
                        if (Mathf.Abs(destroyer.position.x - transform.position.x) < 8f)
                        {
                            Die();
                        }
                    }


                    // A bounce right after a super dash (dashStreak 1) with another 3+ combo
                    // extends the streak. DashInOneGo keeps the best 1 + superDashStreak; for
                    // example, the first chained super dash stores 2.
                    if (dashStreak == 1 && combo >= 3)
                    {
                        endGameSkills++;
                        if (!Preloader.achievement3)
                        {
                            PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 100);
                            Preloader.achievement3 = true;
                            Preloader.canCollect = true;
                            PlayerPrefs.SetInt("DashInOneGo", 1 + superDashStreak);
                            achievementText.text = "超级冲刺连击" + (superDashStreak + 1);
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                        }
                        else
                        {
                            if(PlayerPrefs.GetInt("DashInOneGo") < 1 + superDashStreak)
                            {
                                PlayerPrefs.SetInt("DashInOneGo", 1 + superDashStreak);
                                achievementText.text = "超级冲刺连击" + (superDashStreak + 1);
                                notification.SetActive(true);
                                notification.GetComponent<Notification>().moveDown = true;
                                if (Retry.soundEffects)
                                {
                                    waterDrop.PlayOneShot(notiSound);
                                }
                            }
                            // From the third chained super dash on, the streak count replaces the
                            // triple-dash text.
                            if (superDashStreak >= 2)
                            {
                                changedText = true;
                                fourCommentsText.text = "超级冲刺连击：" + (superDashStreak + 1);
                                tripleDashText.SetActive(false);
                            }
                        }
                    }
                    // A short combo ends the streak. Either way dashStreak returns to 0 here, and
                    // it is set to 1 again below if this bounce starts a super dash.
                    if (dashStreak == 1 && combo < 3)
                    {
                        superDashStreak = 0;    
                    }
                    if (dashStreak == 1)
                    {
                        dashStreak = 0;
                    }
                    

                    
                    // triggerCount 4 means this chain passed a moving block's trigger. With a 3+
                    // combo, the first time awards achievement8; later times only show a message
                    // and set changedText.
                    if(triggerCount == 4 && combo >= 3)
                    {
                        if (!Preloader.achievement8)
                        {
                            PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 10000000);
                            Preloader.achievement8 = true;
                            if (combo == 3)
                            {
                                achievementText.text = "冲刺通过一处移动尖刺并施展" + "三连冲";
                            }
                            else
                            {
                                achievementText.text = "冲刺通过一处移动尖刺并施展" + combo + "-Dash-Combo";
                            }
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            Preloader.canCollect = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                        }
                        else
                        {
                            if (combo == 3)
                            {
                                changedText = true;
                                commentsText.text = "到点！";
                            }
                            else
                            {
                                changedText = true;
                                fourCommentsText.text = "到点！";
                            }
                        }
                        endGameSkills++;
                    }
                    // triggerCount 6 means a red (SwitchPos) block; it follows the same pattern as
                    // the moving block.
                    if(triggerCount == 6 && combo >= 3)
                    {
                        if (!Preloader.achievement9)
                        {
                            PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 100000000);
                            Preloader.achievement9 = true;
                            if (combo == 3)
                            {
                                achievementText.text = "冲刺通过一处红色尖刺并施展" + "三连冲";
                            }
                            else
                            {
                                achievementText.text = "冲刺通过一处红色尖刺并施展" + combo + "-Dash-Combo";
                            }
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            Preloader.canCollect = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                        }
                        else
                        {
                            if (combo == 3)
                            {
                                changedText = true;
                                commentsText.text = "无所畏惧！";
                            }
                            else
                            {
                                changedText = true;
                                fourCommentsText.text = "无所畏惧！";
                            }
                        }
                        endGameSkills++;
                    }
                    // Cleared at every bounce, so a trigger only counts for the chain that ends at
                    // this bounce.
                    triggerCount = 0;




                    // A combo of exactly 3 at a wall starts a super dash through WaitDash, unless
                    // a barrier push is active. In the tutorial, dash 5 then holds the player
                    // until ComboExe.
                    if (combo == 3 && barrierHitCount != 1)
                    {
                        StartCoroutine(WaitDash());
                        if (tutorial)
                        {
                            dash = 5;
                        }

                        dashStreak = 1;
                        superDashStreak++;
                        comments.SetActive(true);
                       // Reward type 6 counts super dashes, up to the target.
                       if(rewardBool && PlayerPrefs.GetInt("AchievementType") == 6 && achievementInt < achievementTarget)
                        {
                            achievementInt++;
                            achievementCount.text = achievementInt + "/" + achievementTarget;
                        }
                    }
                    else if (combo >= 4 && barrierHitCount != 1)
                    {
                        StartCoroutine(WaitDash());
                        if (tutorial)
                        {
                            dash = 5;
                        }
                        dashStreak = 1;
                        superDashStreak++;
                        fourComments.SetActive(true);
                        StopCoroutine(Shield());
                        StartCoroutine(Shield());

                        // changedText here means a trigger message was written at this same
                        // bounce, so the combo text gets the Fearless prefix.
                        if (!changedText)
                        {
                            fourCommentsText.text = combo + "-Dash-Combo";
                        }
                        else
                        {
                            fourCommentsText.text = "Fearless " + combo + "-Dash-Combo";
                        }

                        

                        if (rewardBool && PlayerPrefs.GetInt("AchievementType") == 6 && achievementInt < achievementTarget)
                        {
                            achievementInt++;
                            achievementCount.text = achievementInt + "/" + achievementTarget;
                        }
                    }
                    // First 5-dash and 4-dash combos. Skilledd and Beginner are separate running
                    // totals of powers of ten, like Skilled.
                    if (combo == 5 && barrierHitCount != 1)
                    {
                        if (!Preloader.achievement13)
                        {
                            PlayerPrefs.SetInt("Skilledd", PlayerPrefs.GetInt("Skilledd") + 10000);
                            Preloader.achievement13 = true;
                            achievementText.text = "第一次施展了5连冲";
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            Preloader.canCollect = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                        }
                        endGameSkills++;
                    }
                    if (combo == 4 && barrierHitCount != 1)
                    {
                        if (!Preloader.achievement1)
                        {
                            PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 1);
                            Preloader.achievement1 = true;
                            achievementText.text = "第一次施展了4连冲";
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            Preloader.canCollect = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                        }
                        endGameSkills++;
                    }
                    if (combo == 3 && barrierHitCount != 1)
                    {
                        if(!Preloader.beginner8)
                        {
                            PlayerPrefs.SetInt("Beginner", PlayerPrefs.GetInt("Beginner") + 10000000);
                            Preloader.beginner8 = true;
                            achievementText.text = "第一次施展了3连冲";
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            Preloader.canCollect = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                        }
                    }
                    
                    // Every bounce ends the chain, except that the game-over value 100 is kept.
                    if(combo != 100)
                    {
                        combo = 0;
                    }
                    if(combo < 3)
                    {
                        comboLength = 0f;
                        starScale = new Vector2(0.8f, 0.8f);
                    }
                    
                    reached = false;
                    if (Retry.soundEffects)
                    {
                        waterDrop.PlayOneShot(hitSide);
                    }
                    // After a barrier contact the count rises with each bounce. At 3 the barrier's
                    // target drops by the 7 it was raised, so it stays up for two bounces.
                    if(barrierHitCount >= 1)
                    {
                        barrierHitCount++;
                    }
                    if(barrierHitCount >= 3)
                    {
                        barrierPosToMove = new Vector2(barrierPosToMove.x, barrierPosToMove.y - 7f);
                        barrierHitCount = 0;
                    }
                }
                // Bottom bounce, which mirrors the top one. Here a broken one-bounce run does not
                // hide commentsText, and hard mode always moves the destroyer target by 2.
                if (transform.position.y < lowerLimit + 0.8f && !reached)
                {
                    if (changedText)
                    {
                        commentsText.text = " ";
                        changedText = false;
                    }
                    bounceCount++;
                    if (bounceCount == 1)
                    {
                        oneBounceCount ++;
                    }
                    else
                    {
                        oneBounceCount = 0;
                    }
                    if (oneBounceCount == 10)
                    {
                        if (!Preloader.achievement5)
                        {
                            PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 10000);
                            Preloader.achievement5 = true;
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            achievementText.text = "没有在同一条线内跳跃超过一次";
                            Preloader.canCollect = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                        }

                        endGameSkills++;
                    }
                    if (bounceCount == 8 && score > 10 && !Preloader.achievement4)
                    {
                        PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 1000);
                        Preloader.achievement4 = true;
                        achievementText.text = "8次以上跳跃依旧在同一条线内";
                        notification.SetActive(true);
                        notification.GetComponent<Notification>().moveDown = true;
                        Preloader.canCollect = true;
                        if (Retry.soundEffects)
                        {
                            waterDrop.PlayOneShot(notiSound);
                        }
                        endGameSkills++;
                    }

                    if (hard)
                    {
                        destroyerPos = destroyer.position.x + 2f;
                        if (Mathf.Abs(destroyer.position.x - transform.position.x) < 8f)
                        {
                            Die();
                        }
                    }
                    if (dashStreak == 1 && combo >= 3)
                    {
                        endGameSkills++;
                        if (!Preloader.achievement3)
                        {
                            PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 100);
                            Preloader.achievement3 = true;
                            Preloader.canCollect = true;
                            
                            PlayerPrefs.SetInt("DashInOneGo", 1+ superDashStreak);
                            achievementText.text = "超级冲刺连击" + (superDashStreak + 1);
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                        }
                        else
                        {
                            if (PlayerPrefs.GetInt("DashInOneGo") < 1 + superDashStreak)
                            {
                                PlayerPrefs.SetInt("DashInOneGo", 1 + superDashStreak);
                                achievementText.text = "超级冲刺连击" + (superDashStreak + 1);
                                notification.SetActive(true);
                                notification.GetComponent<Notification>().moveDown = true;
                                if (Retry.soundEffects)
                                {
                                    waterDrop.PlayOneShot(notiSound);
                                }
                            }
                            if (superDashStreak >= 2)
                            {
                                changedText = true;
                                fourCommentsText.text = "超级冲刺连击：" + (superDashStreak + 1);
                                tripleDashText.SetActive(false);
                            }
                        }
                    }
                    if (dashStreak == 1 && combo < 3)
                    {
                        superDashStreak = 0;
                    }
                    if (dashStreak == 1)
                    {
                        dashStreak = 0;
                    }
                    

                    if (triggerCount == 4 && combo >= 3)
                    {
                        if (!Preloader.achievement8)
                        {
                            PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 10000000);
                            Preloader.achievement8 = true;
                            if (combo == 3)
                            {
                                achievementText.text = "冲刺通过一处移动尖刺并施展" + "三连冲";
                            }
                            else
                            {
                                achievementText.text = "冲刺通过一处移动尖刺并施展" + combo + "-Dash-Combo";
                            }
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                            Preloader.canCollect = true;
                        }
                        else
                        {
                            if (combo == 3)
                            {
                                changedText = true;
                                commentsText.text = "到点！";
                            }
                            else
                            {
                                changedText = true;
                                fourCommentsText.text = "到点！";
                            }
                        }
                        endGameSkills++;
                    }
                    if (triggerCount == 6 && combo >= 3)
                    {
                        if (!Preloader.achievement9)
                        {
                            PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 100000000);
                            Preloader.achievement9 = true;
                            if (combo == 3)
                            {
                                achievementText.text = "冲刺通过一处红色尖刺并施展" + "三连冲";
                            }
                            else
                            {
                                achievementText.text = "冲刺通过一处红色尖刺并施展" + combo + "-Dash-Combo";
                            }
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            Preloader.canCollect = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                        }
                        else
                        {
                            if(combo == 3)
                            {
                                changedText = true;
                                commentsText.text = "无所畏惧！";
                            }
                            else
                            {
                                changedText = true;
                                fourCommentsText.text = "无所畏惧！";
                            }
                        }
                        endGameSkills++;
                    }
                    triggerCount = 0;
                    if (combo == 3 && barrierHitCount != 1)
                    {
                        StartCoroutine(WaitDash());
                        if (tutorial)
                        {
                            dash = 5;
                        }

                        dashStreak = 1;
                        superDashStreak++;
                        comments.SetActive(true);
                        if (rewardBool && PlayerPrefs.GetInt("AchievementType") == 6 && achievementInt < achievementTarget)
                        {
                            achievementInt++;
                            achievementCount.text = achievementInt + "/" + achievementTarget;
                        }
                    }
                    else if (combo >= 4 && barrierHitCount != 1)
                    {
                        StartCoroutine(WaitDash());
                        if (tutorial)
                        {
                            dash = 5;
                        }
                        dashStreak = 1;
                        superDashStreak++;
                        fourComments.SetActive(true);
                        StopCoroutine(Shield());
                        StartCoroutine(Shield());

                        if (!changedText)
                        {
                            fourCommentsText.text = combo + "-Dash-Combo";
                        }
                        else
                        {
                            fourCommentsText.text = "Fearless " + combo + "-Dash-Combo";
                        }
                        if (rewardBool && PlayerPrefs.GetInt("AchievementType") == 6 && achievementInt < achievementTarget)
                        {
                            achievementInt++;
                            achievementCount.text = achievementInt + "/" + achievementTarget;
                        }
                    }
                    if (combo == 5 && barrierHitCount != 1)
                    {
                        if (!Preloader.achievement13)
                        {
                            PlayerPrefs.SetInt("Skilledd", PlayerPrefs.GetInt("Skilledd") + 10000);
                            Preloader.achievement13 = true;
                            achievementText.text = "第一次施展了5连冲";
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            Preloader.canCollect = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                        }
                        endGameSkills++;
                    }
                    if (combo == 4 && barrierHitCount != 1)
                    {
                        if (!Preloader.achievement1)
                        {
                            PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 1);
                            Preloader.achievement1 = true;
                            achievementText.text = "第一次施展了4连冲";
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            Preloader.canCollect = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                        }
                        endGameSkills++;
                    }
                    if (combo == 3 && barrierHitCount != 1)
                    {
                        if (!Preloader.beginner8)
                        {
                            PlayerPrefs.SetInt("Beginner", PlayerPrefs.GetInt("Beginner") + 10000000);
                            Preloader.beginner8 = true;
                            achievementText.text = "第一次施展了3连冲";
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            Preloader.canCollect = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                        }
                    }
                    if (combo != 100)
                    {
                        combo = 0;
                    }
                    if (combo < 3)
                    {
                        comboLength = 0f;
                        starScale = new Vector2(0.8f, 0.8f);
                    }
                    // The next travel heads up toward upperLimit.
                    reached = true;
                    if (Retry.soundEffects)
                    {
                        waterDrop.PlayOneShot(hitSide);
                    }

                    if (barrierHitCount >= 1)
                    {
                        barrierHitCount++;
                    }
                    if (barrierHitCount >= 3)
                    {
                        barrierPosToMove = new Vector2(barrierPosToMove.x, barrierPosToMove.y - 7f);
                        barrierHitCount = 0;
                    }
                }
            }
            else
            {
                // Dash step. It runs while dash is 1, except when a barrier push or jerk-back is
                // moving the player back.
                if (barrierHitCount != 1 && dash == 1 && !jerkBack)
                {
                    if (!tutorial)
                    {
                        // dashSpeed is fixed once per segment: 12 below speed 3.9, 13 below 4.0,
                        // otherwise 14. Slow takes 3 off, and two or more queued taps take 2 off.
                        // For example, speed 4.2 with two taps gives 14 − 2 = 12.
                        if (!oneTime)
                        {
                            if (moveSpeed < 3.9f)
                            {
                                dashSpeed = 12;
                            }
                            else if (moveSpeed < 4.0f)
                            {
                                dashSpeed = 13;
                            }
                            else
                            {
                                dashSpeed = 14;
                            }

                            if (slow)
                            {
                                dashSpeed -= 3;
                            }

                            if (clickCount == 2)
                            {
                                dashSpeed -= 2;    
                            }
                            if(clickCount >= 3)
                            {
                                dashSpeed -= 2;    
                            }
                            cachePos = new Vector2(dashPos, transform.position.y);
                            oneTime = true;
                        }
                        // While slow, the same table is recomputed every frame, so queued-tap
                        // changes apply mid-segment.
                        if (slow)
                        {
                            if (moveSpeed < 3.9f)
                            {
                                dashSpeed = 12;
                            }
                            else if (moveSpeed < 4.0f)
                            {
                                dashSpeed = 13;
                            }
                            else
                            {
                                dashSpeed = 14;
                            }

                            if (slow)
                            {
                                dashSpeed -= 3;
                            }

                            if (clickCount == 2)
                            {
                                dashSpeed -= 2;    
                            }
                            if(clickCount >= 3)
                            {
                                dashSpeed -= 2;    
                            }
                        }

                        // A Lerp factor of dashSpeed × deltaTime closes a fixed share of the
                        // remaining distance each frame; 14 at 60 fps closes about 23%. The
                        // segment therefore slows as it nears dashPos.
                        transform.position = Vector2.Lerp(transform.position, new Vector2(dashPos, transform.position.y), dashSpeed * Time.deltaTime);
                        if (!rotated)
                        {
                            transform.eulerAngles = new Vector3(0, 0, Mathf.LerpAngle(transform.eulerAngles.z, 90, (Time.deltaTime) * 300));
                        }
                        // Within 0.3 of the target the segment counts as landed. The player snaps
                        // to dashPos − 0.1, and the next obstacle, pickups, score and speed
                        // changes are handled.
                        if (transform.position.x > dashPos - 0.3f)
                        {
                            transform.position = new Vector2(dashPos -0.1f, transform.position.y);
                            // Default height for the next obstacle, -4.8 to 3.8; the challenge
                            // cases clamp it or replace it.
                            float randomHeight = Random.Range(-4.8f, 3.8f);

                            // Right after a revive, one landing skips placement entirely.
                            if(dontSpawnObs == true)
                            {
                                dontSpawnObs = false;
                            }
                            else
                            {
                                // Continues challenge 3: the next block goes 2 above the one
                                // placed last time.
                                if (challenge == 3 && ice != null)
                                {
                                    randomHeight = ice.transform.position.y + 2f;
                                    ice = null;
                                    challenge = 0;
                                }
                                // On half of the landings, if the next height differs from the
                                // last block by more than 0.6, a coin goes 12 ahead at the
                                // midpoint. For example, a last block at -2 and a next height of 3
                                // give 0.5.
                                if (obstacles != null)
                                {
                                    int choice = Random.Range(0, 2);
                                    if (choice == 0)
                                    {
                                        if (Mathf.Abs(obstacles.transform.position.y - randomHeight) > 0.6f)
                                        {
                                            float tepx = transform.position.x + 12;
                                            float tepy = obstacles.transform.position.y + randomHeight;
                                            tepy = tepy / 2;
                                            // Coin pool by score: allCoins up to 40, allCoins2 up
                                            // to 60, and allCoins3 beyond that and in hard mode.
                                            // The scan takes the first inactive coin or fills the
                                            // first null slot with a new one; if every slot is
                                            // active, no coin is placed.
                                            if (!hard)
                                            {
                                                if (score <= 40)
                                                {
                                                    for (int bbbbbbb = 0; bbbbbbb < allCoins.Count; bbbbbbb++)
                                                    {
                                                        if (allCoins[bbbbbbb] != null)
                                                        {
                                                            if (!allCoins[bbbbbbb].activeSelf)
                                                            {
                                                                allCoins[bbbbbbb].transform.position = new Vector2(tepx, tepy);
                                                                allCoins[bbbbbbb].SetActive(true);
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            allCoins[bbbbbbb] = Instantiate(coins, new Vector2(tepx, tepy), Quaternion.identity);
                                                            break;
                                                        }
                                                    }
                                                }
                                                else if (score <= 60)
                                                {
                                                    for (int bbbbbbb = 0; bbbbbbb < allCoins2.Count; bbbbbbb++)
                                                    {
                                                        if (allCoins2[bbbbbbb] != null)
                                                        {
                                                            if (!allCoins2[bbbbbbb].activeSelf)
                                                            {
                                                                allCoins2[bbbbbbb].transform.position = new Vector2(tepx, tepy);
                                                                allCoins2[bbbbbbb].SetActive(true);
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            allCoins2[bbbbbbb] = Instantiate(coinsII, new Vector2(tepx, tepy), Quaternion.identity);
                                                            break;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    for (int bbbbbbb = 0; bbbbbbb < allCoins3.Count; bbbbbbb++)
                                                    {
                                                        if (allCoins3[bbbbbbb] != null)
                                                        {
                                                            if (!allCoins3[bbbbbbb].activeSelf)
                                                            {
                                                                allCoins3[bbbbbbb].transform.position = new Vector2(tepx, tepy);
                                                                allCoins3[bbbbbbb].SetActive(true);
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            allCoins3[bbbbbbb] = Instantiate(coinsIII, new Vector2(tepx, tepy), Quaternion.identity);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                for (int bbbbbbb = 0; bbbbbbb < allCoins3.Count; bbbbbbb++)
                                                {
                                                    if (allCoins3[bbbbbbb] != null)
                                                    {
                                                        if (!allCoins3[bbbbbbb].activeSelf)
                                                        {
                                                            allCoins3[bbbbbbb].transform.position = new Vector2(tepx, tepy);
                                                            allCoins3[bbbbbbb].SetActive(true);
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        allCoins3[bbbbbbb] = Instantiate(coinsIII, new Vector2(tepx, tepy), Quaternion.identity);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // The last block is forgotten before the new one is chosen.
                                obstacles = null;
                                // A special obstacle from the last landing is still pending. This
                                // landing therefore uses a special block, or only a side spike for
                                // challenge 20, instead of a plain pooled block.
                                if (ice != null)
                                {
                                    if (challenge == 20)
                                    {
                                        for (int bbbbbbb = 0; bbbbbbb < sideSpikes.Count; bbbbbbb++)
                                        {
                                            if (sideSpikes[bbbbbbb] != null && !sideSpikes[bbbbbbb].activeSelf)
                                            {
                                                sideSpikes[bbbbbbb].transform.position = new Vector2(transform.position.x + 14, randomHeight);
                                                sideSpikes[bbbbbbb].SetActive(true);
                                                break;
                                            }
                                        }
                                        challenge = 0;
                                    }
                                    else if (score <= 25)
                                    {
                                        for (int bbbbbbb = 0; bbbbbbb < specialBlocks.Count; bbbbbbb++)
                                        {
                                            if (specialBlocks[bbbbbbb] != null && !specialBlocks[bbbbbbb].activeSelf)
                                            {
                                                specialBlocks[bbbbbbb].transform.position = new Vector2(transform.position.x + 14, randomHeight);
                                                specialBlocks[bbbbbbb].SetActive(true);
                                                obstacles = specialBlocks[bbbbbbb];
                                                obstacles.transform.parent = blockParent;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // v counts destroyed (null) slots. Past 17 of them, the
                                        // list is cleared and refilled with 20 new inactive
                                        // blocks, after this landing's block is made directly if
                                        // the scan found none.
                                        int v = 0;
                                        for (int bbbbbbb = 0; bbbbbbb < specialBlocksII.Count; bbbbbbb++)
                                        {
                                            if (specialBlocksII[bbbbbbb] != null)
                                            {
                                                if (!specialBlocksII[bbbbbbb].activeSelf)
                                                {
                                                    specialBlocksII[bbbbbbb].transform.position = new Vector2(transform.position.x + 14, randomHeight);
                                                    specialBlocksII[bbbbbbb].SetActive(true);
                                                    obstacles = specialBlocksII[bbbbbbb];
                                                    obstacles.transform.parent = blockParent;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                v++;
                                            }
                                        }
                                        if (v > 17)
                                        {
                                            if (obstacles == null)
                                            {
                                                obstacles = Instantiate(prefab2, new Vector2(transform.position.x + 14, randomHeight), Quaternion.identity, blockParent);
                                            }
                                            specialBlocksII.Clear();
                                            for (int bbbbbbb = 0; bbbbbbb < 20; bbbbbbb++)
                                            {
                                                GameObject storeInstan = Instantiate(prefab2, new Vector2(0, 0), Quaternion.identity, blockParent);
                                                storeInstan.SetActive(false);
                                                specialBlocksII.Add(storeInstan);
                                            }
                                        }
                                    }
                                }
                                else if (ice == null)
                                {
                                    if (challenge == 0)
                                    {
                                        if (score <= 25)
                                        {
                                            // The scan takes the first inactive block or refills
                                            // the first null slot. If every block is active, none
                                            // is taken and the fallback below makes one.
                                            for (int bbbbbbb = 0; bbbbbbb < sixIceBlocks.Count; bbbbbbb++)
                                            {
                                                if (sixIceBlocks[bbbbbbb] != null)
                                                {
                                                    if (!sixIceBlocks[bbbbbbb].activeSelf)
                                                    {
                                                        sixIceBlocks[bbbbbbb].transform.position = new Vector2(transform.position.x + 14, randomHeight);
                                                        sixIceBlocks[bbbbbbb].SetActive(true);
                                                        obstacles = sixIceBlocks[bbbbbbb];
                                                        obstacles.transform.parent = blockParent;
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    obstacles = Instantiate(prefab, new Vector2(transform.position.x + 14, randomHeight), Quaternion.identity, blockParent);
                                                    sixIceBlocks[bbbbbbb] = obstacles;
                                                    obstacles.transform.parent = blockParent;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            for (int bbbbbbb = 0; bbbbbbb < sixIceBlocksII.Count; bbbbbbb++)
                                            {
                                                if (sixIceBlocksII[bbbbbbb] != null)
                                                {
                                                    if (!sixIceBlocksII[bbbbbbb].activeSelf)
                                                    {
                                                        sixIceBlocksII[bbbbbbb].transform.position = new Vector2(transform.position.x + 14, randomHeight);
                                                        sixIceBlocksII[bbbbbbb].SetActive(true);
                                                        obstacles = sixIceBlocksII[bbbbbbb];
                                                        obstacles.transform.parent = blockParent;
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    obstacles = Instantiate(prefab2, new Vector2(transform.position.x + 14, randomHeight), Quaternion.identity, blockParent);
                                                    sixIceBlocksII[bbbbbbb] = obstacles;
                                                    obstacles.transform.parent = blockParent;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else if (score <= 25)
                                    {
                                        for (int bbbbbbb = 0; bbbbbbb < specialBlocks.Count; bbbbbbb++)
                                        {
                                            if (specialBlocks[bbbbbbb] != null && !specialBlocks[bbbbbbb].activeSelf)
                                            {
                                                specialBlocks[bbbbbbb].transform.position = new Vector2(transform.position.x + 14, randomHeight);
                                                specialBlocks[bbbbbbb].SetActive(true);
                                                obstacles = specialBlocks[bbbbbbb];
                                                obstacles.transform.parent = blockParent;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        int v = 0;
                                        for (int bbbbbbb = 0; bbbbbbb < specialBlocksII.Count; bbbbbbb++)
                                        {
                                            if (specialBlocksII[bbbbbbb] != null)
                                            {
                                                if (!specialBlocksII[bbbbbbb].activeSelf)
                                                {
                                                    specialBlocksII[bbbbbbb].transform.position = new Vector2(transform.position.x + 14, randomHeight);
                                                    specialBlocksII[bbbbbbb].SetActive(true);
                                                    obstacles = specialBlocksII[bbbbbbb];
                                                    obstacles.transform.parent = blockParent;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                v++;
                                            }
                                        }
                                        if (v > 17)
                                        {
                                            specialBlocksII.Clear();
                                            if (obstacles == null)
                                            {
                                                obstacles = Instantiate(prefab2, new Vector2(transform.position.x + 14, randomHeight), Quaternion.identity, blockParent);
                                            }
                                            for (int bbbbbbb = 0; bbbbbbb < 20; bbbbbbb++)
                                            {
                                                GameObject storeInstan = Instantiate(prefab2, new Vector2(0, 0), Quaternion.identity, blockParent);
                                                storeInstan.SetActive(false);
                                                specialBlocksII.Add(storeInstan);
                                            }
                                        }
                                    }

                                    // Fallback for when no pool gave a block.
                                    if(obstacles == null)
                                    {
                                        obstacles = Instantiate(prefab, new Vector2(transform.position.x + 14, randomHeight), Quaternion.identity, blockParent);
                                    }
                                    
                                    
                                    // During BigGap each part of the block gets one Lerping whose
                                    // yPos is 1.5 further out: up for the upper part, down for the
                                    // lower. This widens the gap by 3 in total.
                                    if (gapBig)
                                    {
                                        GameObject childOne = obstacles.transform.GetChild(0).gameObject;
                                        if (childOne.GetComponent<Lerping>() == null)
                                        {
                                            childOne.AddComponent<Lerping>();
                                            if (childOne.transform.localPosition.y > 0)
                                            {
                                                childOne.GetComponent<Lerping>().yPos = childOne.transform.position.y + 1.5f;
                                            }
                                            else
                                            {
                                                childOne.GetComponent<Lerping>().yPos = childOne.transform.position.y - 1.5f;
                                            }
                                        }
                                        if (obstacles.transform.childCount == 2)
                                        {
                                            GameObject childTwo = obstacles.transform.GetChild(1).gameObject;
                                            if (childTwo.GetComponent<Lerping>() == null)
                                            {
                                                childTwo.AddComponent<Lerping>();
                                                if (childTwo.transform.localPosition.y < 0)
                                                {
                                                    childTwo.GetComponent<Lerping>().yPos = childTwo.transform.position.y - 1.5f;
                                                }
                                                else
                                                {
                                                    childTwo.GetComponent<Lerping>().yPos = childTwo.transform.position.y + 1.5f;
                                                }
                                            }
                                        }
                                    }
                                }
                                // extra is the collectible that challenge 1 placed last time. If
                                // it is above the new height, the block is moved to its height;
                                // extra is destroyed either way.
                                if (extra != null)
                                {
                                    if (extra.transform.position.y > randomHeight)
                                    {
                                        if (obstacles != null)
                                        {
                                            obstacles.transform.position = new Vector2(obstacles.transform.position.x, extra.transform.position.y);
                                        }

                                        Destroy(extra);
                                    }
                                    else
                                    {
                                        Destroy(extra);
                                    }
                                }
                                // Lines up the pending special obstacle with the new height. A
                                // teleport's teleportPos can raise it first. Then, if it sits
                                // below the new height, it is raised to it, except for challenge
                                // 2, which instead draws a new height between -4.8 and the
                                // obstacle's height.
                                if (ice != null)
                                {
                                    if (storeIceTeleport != null && storeIceTeleport.transform.childCount > 0)
                                    {
                                        float pos = storeIceTeleport.transform.GetChild(0).GetComponent<Teleport>().teleportPos;
                                        if (ice.transform.position.y < pos)
                                        {
                                            ice.transform.position = new Vector2(ice.transform.position.x, pos);
                                        }
                                        storeIceTeleport = null;
                                    }
                                    if (ice.transform.position.y < randomHeight)
                                    {
                                        if (challenge != 2)
                                        {
                                            ice.transform.position = new Vector2(ice.transform.position.x, randomHeight);
                                        }
                                        else
                                        {
                                            randomHeight = Random.Range(-4.8f, ice.transform.position.y);
                                        }

                                        // Challenge 1 places a toCollect[0] 14 ahead at the
                                        // obstacle's height, with a duration of 40.
                                        if (challenge == 1)
                                        {
                                            extra = Instantiate(toCollect[0], new Vector2(transform.position.x + 14, ice.transform.position.y), Quaternion.identity);
                                            extra.GetComponent<ToCollectMovements>().duration = 40;
                                        }
                                        ice = null;
                                    }
                                    else
                                    {
                                        ice = null;
                                    }
                                }

                                // Challenge 20 caps the height at 1 and places a side spike 16
                                // ahead, which becomes the pending obstacle for the next landing.
                                if (challenge == 20)
                                {
                                    if (randomHeight > 1f)
                                    {
                                        randomHeight = 1f;
                                        if (obstacles != null)
                                        {
                                            obstacles.transform.position = new Vector2(obstacles.transform.position.x, randomHeight);
                                        }
                                    }
                                    for (int bbbbbbb = 0; bbbbbbb < sideSpikes.Count; bbbbbbb++)
                                    {
                                        if (sideSpikes[bbbbbbb] != null && !sideSpikes[bbbbbbb].activeSelf)
                                        {
                                            sideSpikes[bbbbbbb].transform.position = new Vector2(transform.position.x + 16, randomHeight);
                                            sideSpikes[bbbbbbb].SetActive(true);
                                            ice = sideSpikes[bbbbbbb];
                                            break;
                                        }
                                    }
                                }
                                // A cage that is due goes onto this plain landing's block and is
                                // then used up.
                                if (spawnCage && obstacles != null && challenge == 0)
                                {
                                    for (int i = 0; i < cages.Count; i++)
                                    {
                                        if (cages[i] != null && !cages[i].activeSelf)
                                        {
                                            cages[i].transform.position = new Vector2(transform.position.x + 14, obstacles.transform.position.y);
                                            cages[i].SetActive(true);
                                            break;
                                        }
                                    }
                                    spawnCage = false;
                                }
                                else if (challenge == 1 || challenge == 7 || challenge == 12)
                                {
                                    if (challenge == 1 && randomHeight > 3f)
                                    {
                                        randomHeight = 3f;
                                        if (obstacles != null)
                                        {
                                            obstacles.transform.position = new Vector2(obstacles.transform.position.x, randomHeight);
                                        }
                                    }
                                    for (int bbbbbbb = 0; bbbbbbb < sideSpikes.Count; bbbbbbb++)
                                    {
                                        if (sideSpikes[bbbbbbb] != null && !sideSpikes[bbbbbbb].activeSelf)
                                        {
                                            sideSpikes[bbbbbbb].transform.position = new Vector2(transform.position.x + 16, randomHeight);
                                            sideSpikes[bbbbbbb].SetActive(true);
                                            ice = sideSpikes[bbbbbbb];
                                            break;
                                        }
                                    }
                                    if (challenge == 1)
                                    {
                                        challenge = 0;
                                    }
                                    else if (challenge == 7)
                                    {
                                        challenge = 1;
                                    }
                                    else if (challenge == 12)
                                    {
                                        challenge = 2;
                                    }
                                }
                                else if (challenge == 2 || challenge == 8)
                                {
                                    // Barrier challenges. Below score 25 the height stays within
                                    // ±2.5. The plain block is replaced by a barrier, and
                                    // challenge 8 adds a side spike.
                                    if (score < 25)
                                    {
                                        if (randomHeight > 2.5f)
                                        {
                                            randomHeight = 2.5f;
                                        }
                                        if (randomHeight < -2.5f)
                                        {
                                            randomHeight = -2.5f;
                                        }
                                    }
                                    if (obstacles != null)
                                    {
                                        Destroy(obstacles.gameObject);
                                    }
                                    Instantiate(barrier, new Vector2(transform.position.x + 14, randomHeight), Quaternion.identity);
                                    if (challenge == 8)
                                    {
                                        for (int bbbbbbb = 0; bbbbbbb < sideSpikes.Count; bbbbbbb++)
                                        {
                                            if (sideSpikes[bbbbbbb] != null && !sideSpikes[bbbbbbb].activeSelf)
                                            {
                                                sideSpikes[bbbbbbb].transform.position = new Vector2(transform.position.x + 16, randomHeight);
                                                sideSpikes[bbbbbbb].SetActive(true);
                                                ice = sideSpikes[bbbbbbb];
                                                break;
                                            }
                                        }
                                    }
                                    challenge = 0;
                                }
                                else if (challenge == 3)
                                {
                                    // Challenge 3 caps the height at 2. challengeThree is reused
                                    // if idle or copied, placed 16 ahead with its first part
                                    // raised 2, and left pending. challenge stays 3, so the next
                                    // landing continues it.
                                    if (randomHeight > 2f && challenge == 3)
                                    {
                                        randomHeight = 2f;
                                        if (obstacles != null)
                                        {
                                            obstacles.transform.position = new Vector2(transform.position.x + 14, randomHeight);
                                        }
                                    }
                                    if (challengeThree != null)
                                    {
                                        if (!challengeThree.activeSelf)
                                        {
                                            challengeThree.SetActive(true);
                                        }
                                        else
                                        {
                                            challengeThree = Instantiate(prefab, new Vector2(0, 0), Quaternion.identity);
                                        }
                                        challengeThree.transform.position = new Vector2(transform.position.x + 16, randomHeight);
                                        ice = challengeThree;
                                        challengeThree.transform.GetChild(0).position = new Vector2(ice.transform.GetChild(0).position.x, ice.transform.GetChild(0).position.y + 2);
                                        challengeThree.transform.GetChild(1).position = new Vector2(ice.transform.GetChild(1).position.x, ice.transform.GetChild(1).position.y);
                                    }
                                }
                                else if (challenge == 4 || challenge == 5)
                                {
                                    // Moving block: MovvingIce is added to the plain block and the
                                    // trigger is placed at the same height, tagged MovingBlock, so
                                    // passing it sets triggerCount to 4.
                                    if (obstacles != null)
                                    {
                                        obstacles.AddComponent<MovvingIce>();
                                    }
                                    challenge = 0;
                                    trigger.SetActive(true);
                                    trigger.transform.position = new Vector2(transform.position.x + 14, randomHeight);
                                    trigger.tag = "MovingBlock";
                                }
                                else if (challenge == 6)
                                {
                                    // Red block: SwitchPos is added, both parts are tinted red,
                                    // and the trigger is tagged RedBlock, which sets triggerCount
                                    // to 6.
                                    if (obstacles != null)
                                    {
                                        obstacles.AddComponent<SwitchPos>();
                                        obstacles.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.red;
                                        obstacles.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.red;
                                    }

                                    challenge = 0;
                                    trigger.SetActive(true);
                                    trigger.transform.position = new Vector2(transform.position.x + 14, randomHeight);
                                    trigger.tag = "RedBlock";
                                }
                                else if (challenge == 9)
                                {
                                    // Challenge 9 replaces the block with the challengeNine prefab
                                    // at a fixed height of -3.
                                    challenge = 0;
                                    if (obstacles != null)
                                    {
                                        Destroy(obstacles.gameObject);
                                    }
                                    Instantiate(challengeNine, new Vector2(transform.position.x + 14, -3f), Quaternion.identity);
                                }
                                else if (challenge == 10)
                                {
                                    // Challenge 10 replaces the block with the teleport made when
                                    // the challenge was drawn.
                                    if (obstacles != null)
                                    {
                                        Destroy(obstacles.gameObject);
                                    }
                                    if (storeIceTeleport != null)
                                    {
                                        storeIceTeleport.SetActive(true);
                                        storeIceTeleport.transform.position = new Vector2(transform.position.x + 14, randomHeight);
                                    }

                                    challenge = 0;
                                }
                                else if (challenge == 13)
                                {
                                    // Challenge 13 places a side spike and the teleport. challenge
                                    // returns to 0 only if there was a block to destroy.
                                    for (int bbbbbbb = 0; bbbbbbb < sideSpikes.Count; bbbbbbb++)
                                    {
                                        if (sideSpikes[bbbbbbb] != null && !sideSpikes[bbbbbbb].activeSelf)
                                        {
                                            sideSpikes[bbbbbbb].transform.position = new Vector2(transform.position.x + 16, randomHeight);
                                            sideSpikes[bbbbbbb].SetActive(true);
                                            ice = sideSpikes[bbbbbbb];
                                            break;
                                        }
                                    }
                                    if (storeIceTeleport != null)
                                    {
                                        storeIceTeleport.SetActive(true);
                                        storeIceTeleport.transform.position = new Vector2(transform.position.x + 14, randomHeight);
                                    }

                                    if (obstacles != null)
                                    {
                                        Destroy(obstacles.gameObject);
                                        challenge = 0;
                                    }
                                }
                                else if (challenge == 11)
                                {
                                    // Challenge 11 adds a waste object. Passing through it slows
                                    // the player by 1.2 until leaving it.
                                    Instantiate(waste, new Vector2(transform.position.x + 14, randomHeight), Quaternion.identity);
                                    challenge = 0;
                                }
                                else if (challenge == 14)
                                {
                                    // Challenge 14 places challengeFour high (y 2.9) with its
                                    // second part lowered 6.6. It then sets challenge 4, so the
                                    // next landing adds a moving block, and leaves nothing
                                    // pending.
                                    if (challengeFour.activeSelf)
                                    {
                                        challengeFour = Instantiate(prefab, new Vector2(0, 0), Quaternion.identity);
                                    }
                                    challengeFour.transform.position = new Vector2(transform.position.x + 16, 2.9f);
                                    challengeFour.SetActive(true);
                                    ice = challengeFour;
                                    ice.transform.GetChild(1).transform.position = new Vector2(ice.transform.GetChild(1).transform.position.x, ice.transform.GetChild(1).transform.position.y - 6.6f);
                                    challenge = 4;
                                    if (trigger.activeSelf)
                                    {
                                        trigger = Instantiate(triggerForAchievement, new Vector2(0, 0), Quaternion.identity);
                                        trigger.SetActive(false);
                                    }
                                    ice = null;
                                }
                            }
                            

                            // Integer draw from 0 to 14. 12, 13 and 14 (3 in 15) put a blue squid
                            // 8 ahead, with no coin or health target set on it.
                            int p = Random.Range(0, 15);

                            if (p > 11)
                            {
                                randomHeight = Random.Range(-4.3f, 4.1f);
                                for (int mmmmmm = 0; mmmmmm < allBlueSquids.Count; mmmmmm++)
                                {
                                    if (allBlueSquids[mmmmmm] != null && !allBlueSquids[mmmmmm].activeSelf)
                                    {
                                        allBlueSquids[mmmmmm].transform.position = new Vector2(transform.position.x + 8, randomHeight);
                                        allBlueSquids[mmmmmm].SetActive(true);
                                        ToCollectMovements storeScript = allBlueSquids[mmmmmm].GetComponent<ToCollectMovements>();
                                        storeScript.dashPos = allBlueSquids[mmmmmm].transform.position.x;
                                        storeScript.coin = null;
                                        storeScript.secHealth = null;
                                        break;
                                    }
                                }
                            }


                            // specialDuration counts landings. When it is no longer above 0, a
                            // special spawn happens and the count restarts at 10, 15 or 23.
                            if (specialDuration > 0)
                            {
                                specialDuration--;
                            }
                            else
                            {
                                spawn = true;
                                specialDuration = Random.Range(0, 3);
                                if (specialDuration == 0)
                                {
                                    specialDuration = 10;
                                }
                                else if(specialDuration == 1)
                                {
                                    specialDuration = 15;
                                }
                                else
                                {
                                    specialDuration = 23;
                                }
                                
                            }

                            // A pickup queued by SpawnSpecialSquid is placed 8 ahead first. A draw
                            // from 0 to 3 then picks one spawn 12 ahead: 1 a video squid unless
                            // the ad button is up, 0 a task unless one was received, 2 a revive
                            // bandage unless revive is already allowed, 3 nothing. While the squid
                            // meter shows without a revive, only 1 or 2 are drawn.
                            if (spawn)
                            {
                                randomHeight = Random.Range(-4.3f, 4.1f);

                                if(preToCollect != null)
                                {
                                    preToCollect.SetActive(true);
                                    preToCollect.transform.position = new Vector2(transform.position.x + 8, randomHeight);
                                    preToCollect = null;
                                }

                                int special1 = Random.Range(0, 4);
                                if (squidMeter.activeSelf && !allowRevive)
                                {
                                    special1 = Random.Range(1, 3);
                                }

                                if (special1 == 1)
                                {
                                    if (!adButton.activeSelf)
                                    {
                                        specialVid.transform.position = new Vector2(transform.position.x + 12, 4f);
                                        specialVid.SetActive(true);
                                    }

                                }
                                else if (special1 == 0)
                                {
                                    if (!receivedTask && specialReward != null)
                                    {
                                        specialReward.transform.position = new Vector2(transform.position.x + 12, 4f);
                                        specialReward.SetActive(true);
                                    }
                                }
                                else if(special1 == 2)
                                {
                                    if(!allowRevive && specialBandage != null)
                                    {
                                        specialBandage.transform.position = new Vector2(transform.position.x + 12, 4f);
                                        specialBandage.SetActive(true);
                                    }
                                }
                                spawn = false;
                            }
                        // Landing bookkeeping: bounces are reset, one is taken off the challenge
                        // wait, and one point is scored.
                        bounceCount = 0;
                        duration--;
                        if (dashStreak >= 2)
                        {
                            dashStreak--;
                        }
                        score++;
                        changeScore = true;

                        // On a spotted run, each landing has a 1 in 6 chance to show the meter
                        // until it appears. Within 3 points of the distance the meter hides and
                        // the free squid is placed 12 ahead, marked 2 when the distance is 70 or
                        // more.
                        if (spotted)
                        {
                            if (storeSquidDistance == 0 && !squidMeter.activeSelf)
                            {
                                int g = Random.Range(0, 6);
                                if (g == 0)
                                {
                                    squidMeter.SetActive(true);
                                    storeSquidDistance = PlayerPrefs.GetInt("FreeSquidDistant");
                                }
                            }

                            if(storeSquidDistance != 0 && storeSquidDistance - score <= 3)
                            {
                                squidMeter.SetActive(false);
                                if(spriteHolder != null && !spriteHolder.gameObject.activeSelf)
                                {
                                    spriteHolder.position = new Vector2(transform.position.x + 12, -3.5f);
                                    if(PlayerPrefs.GetInt("FreeSquidDistant") >= 70)
                                    {
                                        spriteHolder.GetComponent<ToCollectMovements>().freeSquid = 2;
                                    }
                                    spriteHolder.gameObject.SetActive(true);
                                }
                            }

                            // Within 10 points the meter grows by 0.03 per landing; DelayMeterText
                            // updates its number 0.1 s later.
                            if (squidMeter.activeSelf)
                            {
                                StartCoroutine(DelayMeterText());
                                if(storeSquidDistance - score < 10)
                                {
                                    squidMeter.transform.localScale = new Vector2(squidMeter.transform.localScale.x + 0.03f, squidMeter.transform.localScale.y + 0.03f);
                                }
                            }
                        }
                        
                        // Time.timeSinceLevelLoad counts from the run's start (the scene's load), so this
                        // fires when 50 points come within the run's first 50 seconds.
                        if(score >= 50 && Time.timeSinceLevelLoad <= 50f && !doneAchievement)
                        {
                            if (!Preloader.achievement6)
                            {
                                PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 100000);
                                Preloader.achievement6 = true;
                                achievementText.text = "精彩！你在50秒内获得了50分！";
                                notification.SetActive(true);
                                notification.GetComponent<Notification>().moveDown = true;
                                Preloader.canCollect = true;
                                if (Retry.soundEffects)
                                {
                                    waterDrop.PlayOneShot(notiSound);
                                }
                            }
                            doneAchievement = true;
                        }
                        // At 100 points the achievement is awarded the first time; later runs show
                        // a firework message instead.
                        if (score >= 100 && !doneAchievementII)
                        {
                            if (!Preloader.achievement10)
                            {
                                PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 1000000000);
                                Preloader.achievement10 = true;
                                showScore.fontSize = 190;
                                achievementText.text = "哇，你获得了100分！";
                                notification.GetComponent<Notification>().moveDown = true;
                                notification.SetActive(true);
                                Preloader.canCollect = true;
                                if (Retry.soundEffects)
                                {
                                    waterDrop.PlayOneShot(notiSound);
                                }
                            }
                            else
                            {
                                fourCommentsText.text = "1 0 0";
                                fourComments.SetActive(true);
                                firework.SetActive(true);
                                StartCoroutine(CommentDisable());
                            }
                            endGameSkills++;
                            doneAchievementII = true;
                        }
                        if (score >= 50 && !Preloader.achievement11)
                        {
                            PlayerPrefs.SetInt("Skilledd", PlayerPrefs.GetInt("Skilledd") + 1);
                            Preloader.achievement11 = true;
                            achievementText.text = "哇，你获得了50分！";
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            Preloader.canCollect = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                            endGameSkills++;
                        }
                        if (score >= 70 && !Preloader.achievement12)
                        {
                            PlayerPrefs.SetInt("Skilledd", PlayerPrefs.GetInt("Skilledd") + 100);
                            Preloader.achievement12 = true;
                            achievementText.text = "哇，你获得了70分！";
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            Preloader.canCollect = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                            endGameSkills++;
                        }

                        // Progress icons: while smallIcon's local y is under 6.5, it moves 0.28
                        // right per landing; otherwise smallDestroyer moves 0.25 left.
                        if(smallIcon.localPosition.y < 6.5)
                        {
                            smallIcon.position = new Vector2(smallIcon.position.x + 0.28f, smallIcon.position.y);
                        }
                        else
                        {
                            smallDestroyer.position = new Vector2(smallDestroyer.position.x - 0.25f, smallDestroyer.position.y);
                        }



                        // Once the player is more than 22.6 ahead, the destroyer catches up
                        // faster: steps every 0.3 s, steps 1.5 × larger, and easing at 10.
                        // DestroyerMovement reverses this when the gap closes.
                        if ((transform.position.x - destroyer.position.x > 22.6f) && !inScreen)
                        {
                            inScreen = true;
                            storeDestroyerMoveInterval = destroyerMoveInterval;
                            destroyerMoveInterval = 0.3f;
                            destroyerIncrease = destroyerIncrease * 1.5f;
                            destroyerSpeed = 10f;
                        }
                        
                        // FreeSquid is counted down once per run, after the score passes 3; that
                        // countdown is what eventually produces a spotted run.
                        if (score > 3 && !increased)
                        {
                            if (PlayerPrefs.HasKey("FreeSquid"))
                            {
                                PlayerPrefs.SetInt("FreeSquid", PlayerPrefs.GetInt("FreeSquid") - 1);
                            }
                            increased = true;
                        }

                        bgIntervals++;
                        
                        // Every 10 landings the destroyer interval shrinks by 0.04 while above
                        // 0.55; while inScreen, the saved interval shrinks instead. Starting from
                        // 0.9, it reaches 0.54 after nine steps and stays there.
                        gateCount++;
                        if (gateCount >= 10)
                        {
                            if (destroyerMoveInterval == 0.3f)
                            {
                                if (storeDestroyerMoveInterval > 0.55f)
                                {
                                    storeDestroyerMoveInterval -= 0.04f;
                                }
                            }
                            else
                            {
                                if (destroyerMoveInterval > 0.55f)
                                {
                                    destroyerMoveInterval -= 0.04f;
                                }
                            }

                            gateCount = 0;
                        }


                        // Once the score is within 8 of the best, the finishing line is placed
                        // where the best score falls: 32 ahead, less 4 per point already past. For
                        // example, best 50 at score 44 places it 24 ahead.
                        if(finishingLine != null && !revived)
                        {
                            if(score >= PlayerPrefs.GetInt("Highscore") - 8)
                            {   if (!finishingLine.activeSelf)
                                {
                                    int i = (score - (PlayerPrefs.GetInt("Highscore") - 8)) * 4;
                                    finishingLine.gameObject.SetActive(true);
                                    finishingLine.transform.position = new Vector2(transform.position.x + 32 - i, 0.33f);
                                }
                            }
                        }

                        // Normal mode places a warning 8 points before each speed step, at scores
                        // 12, 32, 52, 72 and 92. The steps happen at 20, 40, 60, 80 and 100, to
                        // 4.0, 4.2, 4.4, 4.6 and 4.8. The moveSpeed checks keep the steps in order
                        // and stop any step from repeating.
                        if (!hard)
                        {
                            if (!printedIncrease)
                            {
                                if (score >= 12 && moveSpeed < 3.9f)
                                {
                                    int i = (score - 12) * 4;
                                    increaseWarning.gameObject.SetActive(true);
                                    increaseWarning.position = new Vector2(transform.position.x + 32 - i, 0f);
                                    printedIncrease = true;
                                }
                                else if (score >= 32 && moveSpeed < 4.1f)
                                {
                                    int i = (score - 32) * 4;
                                    increaseWarning.gameObject.SetActive(true);
                                    increaseWarning.position = new Vector2(transform.position.x + 32 - i, 0f);
                                    printedIncrease = true;
                                    sixIceBlocks.Clear();
                                }
                                else if (score >= 52 && moveSpeed < 4.3f)
                                {
                                    int i = (score - 52) * 4;
                                    increaseWarning.gameObject.SetActive(true);
                                    increaseWarning.position = new Vector2(transform.position.x + 32 - i, 0f);
                                    printedIncrease = true;
                                }
                                else if (score >= 72 && moveSpeed < 4.5f)
                                {
                                    int i = (score - 72) * 4;
                                    increaseWarning.gameObject.SetActive(true);
                                    increaseWarning.position = new Vector2(transform.position.x + 32 - i, 0f);
                                    printedIncrease = true;
                                }
                                else if (score >= 92 && moveSpeed < 4.7f)
                                {
                                    int i = (score - 92) * 4;
                                    increaseWarning.gameObject.SetActive(true);
                                    increaseWarning.position = new Vector2(transform.position.x + 32 - i, 0f);
                                    printedIncrease = true;
                                }
                            }

                            // Speed steps are skipped while slow; only the warning is faded at the
                            // exact threshold scores. A missed step is taken on a later landing
                            // once slow ends, because its moveSpeed check still passes.
                            if (!slow)
                            {
                                if (score >= 20 && moveSpeed < 3.9f)
                                {
                                    moveSpeed = 4f;
                                    printedIncrease = false;
                                    increaseWarning.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.3f);
                                }
                                else if (score >= 40 && moveSpeed < 4.1f)
                                {
                                    moveSpeed = 4.2f;
                                    printedIncrease = false;
                                    increaseWarning.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.3f);
                                    StartCoroutine(BgMusicIncrease());
                                }
                                else if (score >= 60 && moveSpeed < 4.3f)
                                {
                                    moveSpeed = 4.4f;
                                    printedIncrease = false;
                                    increaseWarning.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.3f);
                                }
                                else if (score >= 80 && moveSpeed < 4.5f)
                                {
                                    moveSpeed = 4.6f;
                                    printedIncrease = false;
                                    increaseWarning.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.3f);
                                    StartCoroutine(BgMusicIncrease());
                                }
                                else if (score >= 100 && moveSpeed < 4.7f)
                                {
                                    moveSpeed = 4.8f;
                                    printedIncrease = false;
                                    increaseWarning.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.3f);
                                }
                            }
                            else
                            {
                                if (score == 20 || score == 40 || score == 60 || score == 80 || score == 100)
                                {
                                    increaseWarning.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.3f);
                                }
                            }
                        }
                        else
                        {
                            // Hard mode pulls the destroyer target up to 21 behind when the
                            // destroyer is farther than that. Warnings come at 42 and 92, and
                            // speed steps at 50 (4.5) and 100 (4.8).
                            if (Mathf.Abs(destroyer.position.x - transform.position.x) > 21f)
                            {
                                destroyerPos = transform.position.x - 21f;
                            }
                            if (!printedIncrease)
                            {
                                if (score >= 42 && moveSpeed < 4.4f)
                                {
                                    int i = (score - 42) * 4;
                                    increaseWarning.gameObject.SetActive(true);
                                    increaseWarning.position = new Vector2(transform.position.x + 32 - i, 0f);
                                    printedIncrease = true;
                                }
                                else if (score >= 92 && moveSpeed < 4.7f)
                                {
                                    int i = (score - 92) * 4;
                                    increaseWarning.gameObject.SetActive(true);
                                    increaseWarning.position = new Vector2(transform.position.x + 32 - i, 0f);
                                    printedIncrease = true;
                                }
                            }

                            if (!slow)
                            {
                                if (score >= 50 && moveSpeed < 4.4f)
                                {
                                    moveSpeed = 4.5f;
                                    printedIncrease = false;
                                    increaseWarning.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.3f);
                                }
                                if (score >= 100 && moveSpeed < 4.7f)
                                {
                                    moveSpeed = 4.8f;
                                    printedIncrease = false;
                                    increaseWarning.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.3f);
                                }
                            }
                        }
                        
                        // One queued tap is used up. If more are queued, the chain continues from
                        // here with a new 4.1 segment.
                        clickCount--;
                        if (clickCount == 0)
                        {
                            dash = 0;
                        }
                        else
                        {
                            combo++;
                            if (Retry.soundEffects)
                            {
                                if (combo == 1)
                                {
                                    waterDrop.PlayOneShot(firstDrop);
                                }
                                else if (combo == 2)
                                {
                                    waterDrop.PlayOneShot(secDrop);
                                }
                                else if (combo >= 3)
                                {
                                    waterDrop.PlayOneShot(thirdDrop);
                                }
                            }
                            perviousPos = transform.position.x;
                            dashPos = transform.position.x + 4.1f;

                            rotated = false;
                            
                            oneTime = false;
                            



                            if (combo == 1)
                            {
                                comboLength = 0.5f;
                                starScale = new Vector2(0.9f, 0.9f);
                                comboSpeed = 0f;
                            }
                            else if (combo == 2)
                            {
                                comboLength = 1f;
                                starScale = new Vector2(0.9f, 0.9f);
                                comboSpeed = 0f;
                            }
                            else if (combo != 0)
                            {
                                comboLength = 1.6f;
                                starScale = new Vector2(1f, 1f);
                                comboSpeed = 0f;
                            }
                        }
                        }
                    }
                else
                {
                    // Tutorial dash: the same segment motion, without spawning or scoring. Chains
                    // end at combo 3, and reaching x ≈ 110 finishes the tutorial.
                    if (moveSpeed < 3.8f)
                    {
                        dashSpeed = 12;
                    }
                    if (moveSpeed < 3.9f)
                    {
                        dashSpeed = 12;
                    }
                    else if (moveSpeed < 4.0f)
                    {
                        dashSpeed = 13;
                    }
                    else
                    {
                        dashSpeed = 14;
                    }

                    if (clickCount == 2)
                    {
                        dashSpeed -= 2;
                    }
                    if (clickCount >= 3)
                    {
                        dashSpeed -= 2;
                    }

                    transform.position = Vector2.Lerp(transform.position, new Vector2(dashPos, transform.position.y), dashSpeed * Time.deltaTime);
                    if (!reached)
                    {
                        transform.eulerAngles = new Vector3(0, 0, Mathf.LerpAngle(transform.eulerAngles.z, 90, (Time.deltaTime) * 40));
                    }
                    else
                    {
                        transform.eulerAngles = new Vector3(0, 0, Mathf.LerpAngle(transform.eulerAngles.z, 90, (Time.deltaTime) * 40));
                    }

                    if (transform.position.x > dashPos - 0.3f)
                    {
                        transform.position = new Vector2(dashPos - 0.1f, transform.position.y);
                        bounceCount = 0;
                        duration--;
                        
                        gateCount++;
                        clickCount--;
                        if (clickCount == 0)
                        {
                            dash = 0;
                        }
                        else
                        {
                            combo++;
                            if (Retry.soundEffects)
                            {
                                if (combo == 1)
                                {
                                    waterDrop.PlayOneShot(firstDrop);
                                }
                                else if (combo == 2)
                                {
                                    waterDrop.PlayOneShot(secDrop);
                                }
                                else if (combo >= 3)
                                {
                                    waterDrop.PlayOneShot(thirdDrop);
                                }
                            }
                            
                            perviousPos = transform.position.x;
                            dashPos = transform.position.x + 4.1f;

                            if (combo == 1)
                            {
                                comboLength = 0.5f;
                                starScale = new Vector2(0.9f, 0.9f);

                                // Each star effect is created the first time it is needed, then
                                // moved and restarted by switching it inactive and active again.
                                if (verySmallStarEffect == null)
                                {
                                    verySmallStarEffect = Instantiate(anotherVerySmall, transform.position, Quaternion.identity);
                                }
                                verySmallStarEffect.SetActive(false);
                                verySmallStarEffect.transform.position = new Vector2(transform.position.x + 2, transform.position.y);
                                verySmallStarEffect.SetActive(true);
                                storeStar = verySmallStarEffect;
                                comboSpeed = 0f;
                            }
                            else if (combo == 2)
                            {
                                comboLength = 1f;
                                starScale = new Vector2(0.9f, 0.9f);
                                if (smallStarEffect == null)
                                {
                                    smallStarEffect = Instantiate(anotherSmall, transform.position, Quaternion.identity);
                                }
                                smallStarEffect.SetActive(false);
                                smallStarEffect.transform.position = new Vector2(transform.position.x + 2, transform.position.y);
                                smallStarEffect.SetActive(true);
                                storeStar = smallStarEffect;
                                comboSpeed = 0f;
                            }
                            else if (combo != 0)
                            {
                                comboLength = 1.6f;
                                starScale = new Vector2(1f, 1f);

                                if (magnetEffect == null)
                                {
                                    magnetEffect = Instantiate(anotherBig, transform.position, Quaternion.identity);
                                }
                                magnetEffect.SetActive(false);
                                magnetEffect.transform.position = new Vector2(transform.position.x + 2, transform.position.y);
                                magnetEffect.SetActive(true);
                                storeStar = magnetEffect;
                                comboSpeed = 0f;
                            }
                        }

                        if(combo >= 4)
                        {
                            dash = 0;
                            combo = 3;
                        }

                        // Within 5 of x 110 the tutorial ends: combo 100 brings up game over and
                        // the Tutorial pref is stored as 1.
                        if (Mathf.Abs(transform.position.x - 110f) < 5f)
                        {
                            showHighest2.fontSize = 50;
                            combo = 100;
                            Destroy(exitText);
                            Destroy(exitButton);
                            firework.SetActive(true);
                            tutorial = false;
                            PlayerPrefs.SetInt("Tutorial", 1);
                        }
                    }
                }
                }
            }
        }
        // Barrier pushback eases back to posForBarrier at 10 × deltaTime, then snaps there and
        // ends the chain once within 0.5.
        if (posForBarrier != 0 && barrierHitCount == 1)
        {
            transform.position = Vector2.Lerp(transform.position, new Vector2(posForBarrier, transform.position.y), Time.deltaTime * 10);
            if (transform.position.x < posForBarrier + 0.5f)
            {
                dash = 0;
                transform.position = new Vector2(posForBarrier, transform.position.y);
                if (combo != 100)
                {
                    combo = 0;
                }
                posForBarrier = 0;
                clickCount = 0;
            }
        }
        // The barrier that was hit eases toward its raised or lowered target.
        if(barrierObj != null)
        {
            barrierObj.position = Vector2.Lerp(barrierObj.position, barrierPosToMove, 10 * Time.deltaTime);
        }

        // The tutorial also ends 0.5 s after the player passes x 100.
        if (tutorial)
        {
            if (transform.position.x > 100)
            {
                StartCoroutine(TutorialDelayEnd());
            }
        }

        // Jerk-back after a collision during a dash eases back to the segment start at 4 ×
        // deltaTime. Within 0.1 it clears all dash and streak state, but keeps combo when health
        // is 0 so that the game-over value survives.
        if (jerkBack)
        {
            transform.position = Vector2.Lerp(transform.position, new Vector2(perviousPos, transform.position.y), Time.deltaTime * 4);
            if (transform.position.x - perviousPos < 0.1f)
            {
                transform.position = new Vector2(perviousPos, transform.position.y);
                jerkBack = false;
                dash = 0;
                clickCount = 0;
                bounceCount = 0;
                oneBounceCount = 0;
                superDashStreak = 0;
                dashStreak = 0;
                if(health > 0)
                {
                    combo = 0;
                }
                // A teleport touched during the failed dash gets the colliders on its children 1
                // and 2 switched back on.
                if(checkIceTeleport != null)
                {
                    checkIceTeleport.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
                    checkIceTeleport.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = true;
                    checkIceTeleport = null;
                }
                
            }
        }
        // Ends a shield. It takes back Shield's +0.5 pitch, grows the player back to 1.15, hides
        // the magnet with magnetized clearing 3 s later, and restores the saved health.
        if (invincibleDown)
        {
            
            bgMusic.pitch -= 0.5f;
            sizeUp = true;
            StartCoroutine(DelayDemagnet());
            magnet.SetActive(false);
            GetComponent<Animator>().enabled = false;
            health = hundredHealth;
            hundredHealth = 0;
            GetComponent<SpriteRenderer>().color = Color.white;
            invincibleDown = false;
        }
        if (sizeUp)
        {
            // Scale eases toward 1.15 and snaps there once past 1.1.
            transform.localScale = Vector2.Lerp(transform.localScale, new Vector2(1.15f,1.15f), Time.deltaTime);
            if (transform.localScale.x > 1.1f)
            {
                transform.localScale = new Vector2(1.15f, 1.15f);
                sizeUp = false;
            }
        }

        if (destroyer != null)
        {
            // The destroyer eases toward destroyerPos at destroyerSpeed × deltaTime and snaps once
            // within 0.05.
            if (Mathf.Abs(destroyerPos - destroyer.position.x) > 0.05f)
            {
                destroyer.position = Vector2.Lerp(destroyer.position, new Vector2(destroyerPos, destroyer.position.y), destroyerSpeed * Time.deltaTime);
            }
            else
            {
                destroyer.position = new Vector2(destroyerPos, destroyer.position.y);
            }
        }

        if(comboBar != null)
        {
            // The combo bar grows quickly by Lerp. It shrinks by MoveTowards at a speed that rises
            // by 1 per second; after 0.5 s of shrinking it moves 0.5 units per second.
            if (Mathf.Abs(comboLength - comboBar.localScale.x) > 0.02f)
            {
                if (comboLength > comboBar.localScale.x)
                {
                    comboSpeed = 0f;
                    star.localScale = Vector2.Lerp(star.localScale, starScale, 10 * Time.deltaTime);
                    comboBar.localScale = Vector2.Lerp(comboBar.localScale, new Vector2(comboLength, comboBar.localScale.y), 15 * Time.deltaTime);
                }
                else
                {
                    comboSpeed += Time.deltaTime * 1;
                    star.localScale = Vector2.Lerp(star.localScale, starScale, 10 * Time.deltaTime);
                    comboBar.localScale = Vector2.MoveTowards(comboBar.localScale, new Vector2(comboLength, comboBar.localScale.y), comboSpeed * Time.deltaTime);
                }
            }
            else
            {
                comboBar.localScale = new Vector2(comboLength, comboBar.localScale.y);
            }
        }

        

        // Background cycle driven by landings. From 31 to 59, bgOne fades out over bgTwo. Above
        // 60, bgTwo fades out to bgThree. Above 90, bgOne fades back in. Above 110 the counter
        // returns to 20 and bgTwo and bgThree are reset, so the cycle repeats.
        if (bgIntervals > 30 && bgIntervals < 60)
        {
            if (!bgTwo.activeSelf)
            {
                bgTwo.SetActive(true);
                if(bgTwo.transform.childCount>0)
                bgTwo.GetComponentInChildren<WhitePiece>().start = 1;
                if(bgOne.transform.childCount>0)
                bgOne.GetComponentInChildren<WhitePiece>().start = 4;
            }
            if (b.color.a > 0.05f)
            {
                // Color.Lerp at 0.5 × deltaTime moves toward alpha 0, snapping once at or below
                // 0.05.
                b.color = Color.Lerp(b.color, new Color(255f, 255f, 255f, 0f), Time.deltaTime * 0.5f);
            }
            else
            {
                b.color = new Color(255f, 255f, 255f, 0f);
                if (bgOne.transform.childCount > 0)
                    bgOne.SetActive(false);
            }
        }
        if (bgIntervals > 60)
        {
            if (!bgThree.activeSelf)
            {
                bgThree.SetActive(true);
                if(bgThree.transform.childCount > 0)
                bgThree.GetComponentInChildren<WhitePiece>().start = 1;
                if(bgTwo.transform.childCount>0)
                bgTwo.transform.GetChild(0).GetComponent<WhitePiece>().start = 4;
            }
            if (bb.color.a > 0.05f)
            {
                bb.color = Color.Lerp(bb.color, new Color(255f, 255f, 255f, 0f), Time.deltaTime * 0.5f);
            }
            else
            {
                bb.color = new Color(255f, 255f, 255f, 0f);
                if(bgTwo.transform.childCount > 0)
                bgTwo.SetActive(false);
            }
        }
        if (bgIntervals > 90)
        {
            if (!bgOne.activeSelf)
            {
                b.color = new Color(255f, 255f, 255f, 0f);
                bgOne.SetActive(true);
                if(bgTwo.transform.childCount > 0)
                bgTwo.transform.GetChild(0).GetComponent<WhitePiece>().start = 4;
                if(bgThree.transform.childCount > 0)
                bgThree.transform.GetChild(0).GetComponent<WhitePiece>().start = 4;
            }
            if (b.color.a != 1)
            {
                b.color = Color.Lerp(b.color, new Color(255f, 255f, 255f, 1f), Time.deltaTime * 0.5f);
            }
        }
        if (bgIntervals > 110)
        {
            bgIntervals = 20;
            bb.color = new Color(255f, 255f, 255f, 1f);
            bgTwo.SetActive(false);

            bbb.color = new Color(255f, 255f, 255f, 1f);
            bgThree.SetActive(false);
        }
        // The game-over screen is set up once: the moveSpeed != 0 check makes the next frame skip
        // it. DestroyerMovement stops until a revive starts it again.
        if (combo == 100)
        {
            if (moveSpeed != 0)
            {
                moveSpeed = 0f;
                textToDsiable.SetActive(false);
                imageToDsiable.SetActive(false);
                // Freezes the destroyer: the interval is saved and set to 100 s, and the pending
                // step is stopped.
                saveDestroyerSpeed = destroyerMoveInterval;
                destroyerMoveInterval = 100f;
                if (destroyerRoutine != null)
                {
                    StopCoroutine(destroyerRoutine);
                }
                texts.SetActive(true);
                if (revived)
                {
                    allowRevive = false;
                }

                // While the ad button is up, the Double button is hidden.
                if (adButton.activeSelf)
                {
                    doubleButton.SetActive(false);
                }

                // Without an ad button, the play button shows now. With a TriedRounds pref below
                // 1, a try button replaces Double on 1 in 16 game overs, guaranteed once NoLuck
                // passes 15 misses. Without that pref, non-tutorial runs get it on 1 in 10.
                if (!adButton.activeSelf)
                {
                    playButton.SetActive(true);
                    if (PlayerPrefs.HasKey("TriedRounds"))
                    {
                        if (PlayerPrefs.GetInt("TriedRounds") < 1)
                        {
                            int tryRandom = Random.Range(0, 16);
                            if(PlayerPrefs.GetInt("NoLuck") > 15)
                            {
                                tryRandom = 0;
                                PlayerPrefs.SetInt("NoLuck", 0);
                            }
                            if (tryRandom == 0)
                            {
                                tryButton.SetActive(true);
                                doubleButton.SetActive(false);
                            }
                            else
                            {
                                PlayerPrefs.SetInt("NoLuck", PlayerPrefs.GetInt("NoLuck") + 1);
                            }
                        }
                    }
                    else if (!tutorial)
                    {
                        int tryRandom = Random.Range(0, 10);
                        if (tryRandom == 0)
                        {
                            tryButton.SetActive(true);
                            doubleButton.SetActive(false);
                            PlayerPrefs.SetInt("NoLuck", 0);
                        }
                    }
                }
                else if(!allowRevive && !spotted && !caughtIt)
                {
                    StartCoroutine(DelayForAds());
                }

                if (caughtIt)
                {
                    StartCoroutine(DelayCaught());
                    allowRevive = false;
                }

                // A finished challenge (count reached, or score reached for type 7) shows the
                // prize, but only if it was accepted.
                if (achievementInt >= achievementTarget || (PlayerPrefs.GetInt("AchievementType") == 7 && score >= achievementTarget))
                {
                    if (rewardBool)
                    {
                        StartCoroutine(RewardDelay());
                        rewardScene = true;
                    }
                }

                if (rateUs && !rewardBool && !allowRevive && !spotted && !caughtIt)
                {
                    StartCoroutine(RateUs());
                }

                // A spotted run offers a revive showing the remaining distance.
                if(spotted && spriteHolder != null)
                {
                    StartCoroutine(ReviveDelay(storeSquidDistance - score));
                    revived = true;
                }

                // Near-miss revive offers: type 0 when 1 or 2 short, type 7 when up to 30 points
                // short, and the other types when exactly 1 short. Each offer sets revived, so
                // only one is made.
                if (rewardBool && !revived)
                {
                    if (rewardIndex == 0)
                    {
                        if (achievementTarget - achievementInt == 2 || achievementTarget - achievementInt == 1)
                        {
                            StartCoroutine(ReviveDelay(achievementTarget - achievementInt ));
                            revived = true;
                        }
                    }
                    else if (rewardIndex == 7)
                    {
                        if (achievementTarget - score <= 30 && achievementTarget - score > 0)
                        {
                            revived = true;
                            StartCoroutine(ReviveDelay(achievementTarget - score));
                        }
                    }
                    else if(achievementTarget - achievementInt == 1)
                    {
                        revived = true;
                        StartCoroutine(ReviveDelay(1));
                    }
                }


                if (allowRevive && !revived)
                {
                    // A bandage revive passes 101, which ReviveDelay reads as the coin-priced
                    // panel (100 or more).
                    StartCoroutine(ReviveDelay(101));
                    revived = true;
                }
            }
            // Dims the plane toward alpha 0.5 on every game-over frame.
            planeColor.color = Color.Lerp(planeColor.color, new Color(planeColor.color.r, planeColor.color.g, planeColor.color.b, 0.5f), Time.deltaTime * 5);  
        }


        // Game-over taps. Preloader.clicked keeps the scene load and some buttons from acting
        // twice.
        if (moveSpeed == 0)
        {
            if (Input.GetKeyDown(KeyCode.Escape) && Preloader.clicked == false)
            {
                SceneManager.LoadScene(1);
                Preloader.clicked = true;
            }

            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, Vector2.zero);
                if (hit)
                {
                    // Cancel: a normal run drops the revive prompts and shows the results. A
                    // spotted run asks for confirmation first.
                    if(hit.transform.tag == "Cancel")
                    {
                        if (!spotted)
                        {
                            Destroy(sureOrNot);
                            Destroy(reviveButton);

                            Destroy(sureOrNot2);
                            Destroy(reviveButton2);
                            texts.SetActive(true);
                            playButton.SetActive(true);
                        }
                        else
                        {
                            rUSure.SetActive(true);
                            sureOrNot2.SetActive(false);
                            if (reviveButton2 != null)
                            {
                                reviveButton2.SetActive(false);
                            }
                            Preloader.clicked = true;
                        }
                    }
                    if(hit.transform.tag == "Rate")
                    {
                        Application.OpenURL("https://developers.facebook.com/");
                    }
                    // No stores 60, which Start neither counts up nor prompts on. Remind stores 0,
                    // which means 25 more runs before the next prompt.
                    if (hit.transform.tag == "No")
                    {
                        PlayerPrefs.SetInt("RateUs", 60);
                        Destroy(rateButton);
                        texts.SetActive(true);
                        playButton.SetActive(true);
                    }
                    if (hit.transform.tag == "Remind")
                    {
                        PlayerPrefs.SetInt("RateUs", 0);
                        Destroy(rateButton);
                        texts.SetActive(true);
                        playButton.SetActive(true);
                    }
                    // Double works only after the run UI is hidden. The run's coins were already
                    // added to TotalCoins at death, so adding coinCount again doubles them. One
                    // Boosted charge is used, and at 0 Appeared is set to 2.
                    if(hit.transform.tag == "Double")
                    {
                        if (!textToDsiable.activeSelf)
                        {
                            doubleButton.GetComponent<ScaleDown>().enabled = true;
                            fireworkForD.SetActive(true);
                            int doubleNum = coinCount;
                            showCoins2.text = "硬币：" + coinCount * 2;
                            showCoins2.fontSize = 80;
                            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + doubleNum);
                            showTotalCoins.text = "" + PlayerPrefs.GetInt("TotalCoins");
                            PlayerPrefs.SetInt("Boosted", PlayerPrefs.GetInt("Boosted") - 1);
                            gameLeft.text = PlayerPrefs.GetInt("Boosted")+" left";
                            if (PlayerPrefs.GetInt("Boosted") <= 0)
                            {
                                PlayerPrefs.SetInt("Appeared", 2);
                            }
                        }
                    }
                    // Paid revive: TotalCoins must be strictly above the price. The price then
                    // rises by 20 per purchase while under 300; starting from 0, it reaches 300
                    // after 15 purchases.
                    if (hit.transform.tag == "BuyRevive")
                    {
                        if (Preloader.clicked == false && PlayerPrefs.GetInt("TotalCoins") > PlayerPrefs.GetInt("ReviveAmount"))
                        {
                            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("ReviveAmount"));
                            StartCoroutine(DelayRevive());
                            sureOrNot2.SetActive(false);
                            if (reviveButton2 != null)
                            {
                                reviveButton2.SetActive(false);
                            }
                            if (PlayerPrefs.GetInt("ReviveAmount") < 300)
                            {
                                PlayerPrefs.SetInt("ReviveAmount", PlayerPrefs.GetInt("ReviveAmount") + 20);
                            } 

                            buyReviveButton.SetActive(false);
                            middleAdsButton.SetActive(true);
                            Destroy(hit.transform.gameObject);
                        }
                    }
                    if (hit.transform.tag == "Respawn")
                    {
                        Revive();
                    }
                    // In the spotted confirm prompt, the MovingBlock tag gives up and shows the
                    // results, and RedBlock returns to the revive offer.
                    if(hit.transform.tag == "MovingBlock" && spotted && Preloader.clicked == false)
                    {
                        Destroy(sureOrNot);
                        Destroy(reviveButton);

                        Destroy(sureOrNot2);
                        if (reviveButton2 != null)
                        {
                            Destroy(reviveButton2);
                        }
                        texts.SetActive(true);
                        playButton.SetActive(true);
                        Destroy(rUSure);
                    }
                    if (hit.transform.tag == "RedBlock" && spotted && Preloader.clicked == false)
                    {
                        sureOrNot2.SetActive(true);
                        if (reviveButton2 != null)
                        {
                            reviveButton2.SetActive(true);
                        }
                        rUSure.SetActive(false);
                        Preloader.clicked = true;
                    }
                    // SquidUnlock opens freeSquidScene far off at (-50, -50) and turns off the
                    // main camera and its listener. SquidUnlockBack destroys that scene and turns
                    // them back on.
                    if(hit.transform.tag == "SquidUnlock")
                    {
                        if (caughtIt)
                        {
                            Destroy(hit.transform.gameObject);
                            Destroy(caught);
                            playButton.SetActive(true);
                            texts.SetActive(true);
                        }
                        if (cam != null)
                        {
                            cam.GetComponent<Camera>().enabled = false;
                            cam.GetComponent<AudioListener>().enabled = false;
                        }
                        storeScene = Instantiate(freeSquidScene, new Vector2(-50, -50), Quaternion.identity);
                    }
                    if (hit.transform.tag == "SquidUnlockBack")
                    {
                        Destroy(storeScene);
                        caughtIt = false;
                        if (cam != null)
                        {
                            cam.GetComponent<Camera>().enabled = true;
                            cam.GetComponent<AudioListener>().enabled = true;
                        }
                    }
                }
            }

        }

        // Lets another class request a revive by setting the static flag.
        if (adsForRevive)
        {
            adsForRevive = false;
            Revive();
        }
        // In the tutorial, Escape and the Exit button both leave to scene 1.
        if (tutorial)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SceneManager.LoadScene(1);
            }
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, Vector2.zero);
                if (hit)
                {
                    if (hit.transform.tag == "Exit")
                    {
                        if (Preloader.clicked == false)
                        {
                            Preloader.clicked = true;
                            SceneManager.LoadScene(1);
                        }
                    }
                   
                }
            }
        
        }
    }

    /// <summary>
    /// Handles each pickup and hazard by tag; nothing happens at moveSpeed 0. Many branches add to
    /// reward progress when the AchievementType pref matches, capped at the target.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (moveSpeed != 0)
        {
            if (col.transform.tag == "ToCollect")
            {
                // Hands the coin icon transform to the pickup's ToCollectMovements.
                col.GetComponent<ToCollectMovements>().coin = coinImage.transform;
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(hitSide);
                }
                
                if (rewardBool && PlayerPrefs.GetInt("AchievementType") == 0 && achievementInt < achievementTarget)
                {
                    achievementInt++;
                    achievementCount.text = achievementInt + "/" + achievementTarget;
                }

            }
            if (col.transform.tag == "Coins")
            {
                // The first idle effect in eightCoinEffects plays at the coin. The coin is
                // deactivated so the coin pools can reuse it.
                for (int x = 0; x < eightCoinEffects.Count; x++)
                {
                    if (eightCoinEffects[x] != null && !eightCoinEffects[x].activeSelf)
                    {
                        eightCoinEffects[x].transform.position = col.transform.position;
                        eightCoinEffects[x].SetActive(true);
                        break;
                    }
                }
                coinCount ++;
                showCoins.text = "" + coinCount;
                col.gameObject.SetActive(false);
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(ding);
                }
            }
            if (col.transform.tag == "ExtraHealth")
            {
                // Health squid: while alive, it restores the second heart, storing 2 in
                // hundredHealth instead while a shield holds health at 100. If the second heart is
                // already showing, it gives 50 coins.
                if(health > 0)
                {
                    if (!secHealth.activeSelf)
                    {
                        secHealth.SetActive(true);
                        if(hundredHealth == 0)
                        {
                            health = 2;
                        }
                        else
                        {
                            hundredHealth = 2;
                        }
                        col.GetComponent<ToCollectMovements>().secHealth = secHealth.transform;
                    }
                    else
                    {
                        coinCount += 50;
                        showCoins.text = "" + coinCount;
                        col.GetComponent<ToCollectMovements>().coin = coinImage.transform;
                    }
                }

                Instantiate(lifeEffect, transform.position, Quaternion.identity);
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(thirdDrop);
                }
                if (rewardBool && PlayerPrefs.GetInt("AchievementType") == 5 && achievementInt < achievementTarget)
                {
                    achievementInt++;
                    achievementCount.text = achievementInt + "/" + achievementTarget;
                }
                if (!Preloader.beginner5)
                {
                    PlayerPrefs.SetInt("Beginner", PlayerPrefs.GetInt("Beginner") + 10000);
                    Preloader.beginner5 = true;
                    achievementText.text = "第一次收集了生命鱿鱼";
                    notification.SetActive(true);
                    notification.GetComponent<Notification>().moveDown = true;
                    Preloader.canCollect = true;
                    if (Retry.soundEffects)
                    {
                        waterDrop.PlayOneShot(notiSound);
                    }
                }
            }
            if (col.transform.tag == "Dash")
            {
                col.gameObject.SetActive(false);

                if(col.gameObject.GetComponent<Lerping>() != null)
                {
                    Destroy(col.gameObject.GetComponent<Lerping>());
                }


                // Dash squid: starts a super dash unless the player is jerking back.
                if (!jerkBack)
                {
                    StartCoroutine(WaitDash());
                }
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(thirdDrop);
                }
                if (rewardBool && PlayerPrefs.GetInt("AchievementType") == 1 && achievementInt < achievementTarget)
                {
                    achievementInt++;
                    achievementCount.text = achievementInt + "/" + achievementTarget;
                }
                if (!Preloader.beginner2)
                {
                    PlayerPrefs.SetInt("Beginner", PlayerPrefs.GetInt("Beginner") + 10);
                    Preloader.beginner2 = true;
                    achievementText.text = "第一次收集了冲刺鱿鱼";
                    notification.SetActive(true);
                    notification.GetComponent<Notification>().moveDown = true;
                    Preloader.canCollect = true;
                    if (Retry.soundEffects)
                    {
                        waterDrop.PlayOneShot(notiSound);
                    }
                }
            }
            if(col.transform.tag == "BigGap")
            {
                col.gameObject.SetActive(false);
                if (col.gameObject.GetComponent<Lerping>() != null)
                {
                    Destroy(col.gameObject.GetComponent<Lerping>());
                }
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(thirdDrop);
                }
                // BigGap lasts 7 s; a second pickup during that time does not restart the timer.
                if (!gapBig)
                {
                    StartCoroutine(DisableBigGap());
                }
                if (!Preloader.beginner4)
                {
                    PlayerPrefs.SetInt("Beginner", PlayerPrefs.GetInt("Beginner") + 1000);
                    Preloader.beginner4 = true;
                    achievementText.text = "第一次收集了大空档鱿鱼";
                    notification.SetActive(true);
                    notification.GetComponent<Notification>().moveDown = true;
                    Preloader.canCollect = true;
                    if (Retry.soundEffects)
                    {
                        waterDrop.PlayOneShot(notiSound);
                    }
                }
            }
            if(col.transform.tag == "Magnet")
            {
                col.gameObject.SetActive(false);
                if (col.gameObject.GetComponent<Lerping>() != null)
                {
                    Destroy(col.gameObject.GetComponent<Lerping>());
                }
                magnetized = true;

                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(thirdDrop);
                }
                // Magnet: the visual lasts 17 s and magnetized lasts 20 s.
                magnet.SetActive(true);
                StartCoroutine(DisableMagnet());
                if (rewardBool && PlayerPrefs.GetInt("AchievementType") == 3 && achievementInt < achievementTarget)
                {
                    achievementInt++;
                    achievementCount.text = achievementInt + "/" + achievementTarget;
                }
                if (!Preloader.beginner3)
                {
                    PlayerPrefs.SetInt("Beginner", PlayerPrefs.GetInt("Beginner") + 100);
                    Preloader.beginner3 = true;
                    achievementText.text = "第一次收集了磁铁鱿鱼";
                    notification.SetActive(true);
                    notification.GetComponent<Notification>().moveDown = true;
                    Preloader.canCollect = true;
                    if (Retry.soundEffects)
                    {
                        waterDrop.PlayOneShot(notiSound);
                    }
                }
            }
            if(col.transform.tag == "DoubleBoost")
            {
                // DoubleBoost grants five Boosted rounds and sets GameCount back to 1. Unity's
                // Destroy takes effect at the end of the frame, so the children can still be
                // reached on the lines after it.
                PlayerPrefs.SetInt("GameCount", 1);
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(thirdDrop);
                }
                if (!tutorial)
                {
                    doubleButton.SetActive(true);
                }
                Destroy(col.gameObject);
                Instantiate(magnetEffect, col.transform.position, Quaternion.identity);
                col.transform.GetChild(2).gameObject.SetActive(true);
                Destroy(col.transform.GetChild(2).gameObject, 1f);
                col.transform.GetChild(2).parent = null;
                PlayerPrefs.SetInt("Appeared", 1);
                CoinBoost.collected = true;
                PlayerPrefs.SetInt("Boosted", 5);
                if (!Preloader.beginner1)
                {
                    PlayerPrefs.SetInt("Beginner", PlayerPrefs.GetInt("Beginner") + 1);
                    Preloader.beginner1 = true;
                    achievementText.text = "收集一只双倍硬币鱿鱼";
                    notification.SetActive(true);
                    notification.GetComponent<Notification>().moveDown = true;
                    Preloader.canCollect = true;
                    if (Retry.soundEffects)
                    {
                        waterDrop.PlayOneShot(notiSound);
                    }
                }
            }
            if(col.transform.tag == "Advertisement")
            {
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(thirdDrop);
                }
                // Ad squid: shows adButton. The nested animation object is detached and destroyed
                // after 1 s.
                if (adButton != null)
                {
                    adButton.SetActive(true);
                    adDescription.SetActive(true);
                }
                
                Transform me = col.transform.GetChild(0).GetChild(0).GetChild(0);
                me.GetComponent<Animator>().enabled = true;
                Destroy(me.gameObject, 1f);
                me.parent = null;
                col.gameObject.SetActive(false);
                if (rewardBool && PlayerPrefs.GetInt("AchievementType") == 4 && achievementInt < achievementTarget)
                {
                    achievementInt++;
                    achievementCount.text = achievementInt + "/" + achievementTarget;
                }
                if (!Preloader.beginner6)
                {
                    PlayerPrefs.SetInt("Beginner", PlayerPrefs.GetInt("Beginner") + 100000);
                    Preloader.beginner6 = true;
                    Preloader.canCollect = true;
                    achievementText.text = "第一次收集了广告鱿鱼";
                    notification.SetActive(true);
                    notification.GetComponent<Notification>().moveDown = true;
                    if (Retry.soundEffects)
                    {
                        waterDrop.PlayOneShot(notiSound);
                    }
                }
            }
            if (col.transform.tag == "Task")
            {
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(thirdDrop);
                }
                // receivedTask makes the next run's Start offer a reward challenge.
                receivedTask = true;
                StartCoroutine(CollectedTask(col.gameObject));
                col.GetComponent<BoxCollider2D>().enabled = false;
                col.GetComponent<Animator>().enabled = false;
                col.transform.parent.GetComponent<Animator>().enabled = true;
                if (!Preloader.beginner7)
                {
                    PlayerPrefs.SetInt("Beginner", PlayerPrefs.GetInt("Beginner") + 1000000);
                    Preloader.beginner7 = true;
                    achievementText.text = "第一次收到了挑战";
                    notification.SetActive(true);
                    notification.GetComponent<Notification>().moveDown = true;
                    Preloader.canCollect = true;
                    if (Retry.soundEffects)
                    {
                        waterDrop.PlayOneShot(notiSound);
                    }
                }
            }
            if(col.transform.tag == "Invincible")
            {
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(thirdDrop);
                }
                Destroy(col.transform.transform.gameObject);
                StopCoroutine(Shield());
                StartCoroutine(Shield());
            }
            if(col.transform.tag == "FreeSquid")
            {

                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(thirdDrop);
                }

                // Catching the free squid ends the spotted state. Unless Preloader already flags
                // its code, the code is added to FreeSquidCode (index below 19) or
                // FreeSquidCodeII. The codes are distinct powers of ten, up to 1000000000.
                col.GetComponent<ToCollectMovements>().secHealth = secHealth.transform;
                spotted = false;
                caughtIt = true;
                Destroy(col.transform.transform.GetComponent<BoxCollider2D>());
                smallFirework.transform.position = col.transform.position;
                smallFirework.SetActive(true);
                Destroy(smallFirework, 5f);
                IndexCode storeCode = col.transform.transform.GetComponent<IndexCode>();
                squidName.text = storeCode.squidName;
                squidImage.sprite = storeCode.squidImage;
                PlayerPrefs.SetInt("Index", storeCode.index);

                if(storeCode.index < 19)
                {
                    if(storeCode.code == 1 && !Preloader.freesquid1 ||
                            storeCode.code == 10 && !Preloader.freesquid2 ||
                            storeCode.code == 100 && !Preloader.freesquid3 ||
                            storeCode.code == 1000 && !Preloader.freesquid4 ||
                            storeCode.code == 10000 && !Preloader.freesquid5 ||
                            storeCode.code == 100000 && !Preloader.freesquid6 ||
                            storeCode.code == 1000000 && !Preloader.freesquid7 ||
                            storeCode.code == 10000000 && !Preloader.freesquid8 ||
                            storeCode.code == 100000000 && !Preloader.freesquid9 ||
                            storeCode.code == 1000000000 && !Preloader.freesquid10)
                    {
                        PlayerPrefs.SetInt("FreeSquidCode", PlayerPrefs.GetInt("FreeSquidCode") + storeCode.code);
                    }
                }
                else
                {
                    if (storeCode.code == 1 && !Preloader.freesquidII1 ||
                            storeCode.code == 10 && !Preloader.freesquidII2 ||
                            storeCode.code == 100 && !Preloader.freesquidII3 ||
                            storeCode.code == 1000 && !Preloader.freesquidII4 ||
                            storeCode.code == 10000 && !Preloader.freesquidII5 ||
                            storeCode.code == 100000 && !Preloader.freesquidII6 ||
                            storeCode.code == 1000000 && !Preloader.freesquidII7 ||
                            storeCode.code == 10000000 && !Preloader.freesquidII8 ||
                            storeCode.code == 100000000 && !Preloader.freesquidII9 ||
                            storeCode.code == 1000000000 && !Preloader.freesquidII10)
                    {
                        PlayerPrefs.SetInt("FreeSquidCodeII", PlayerPrefs.GetInt("FreeSquidCodeII") + storeCode.code);
                    }
                }

                // Runs until the next spotted run: distance ≤ 20 gives 10, ≤ 40 gives 13, ≤ 60
                // gives 17, and beyond that 10 to 22.
                if (PlayerPrefs.GetInt("FreeSquidDistant") <= 20)
                {
                    PlayerPrefs.SetInt("FreeSquid", 10);
                }
                else if (PlayerPrefs.GetInt("FreeSquidDistant") <= 40)
                {
                    PlayerPrefs.SetInt("FreeSquid", 13);
                }
                else if (PlayerPrefs.GetInt("FreeSquidDistant") <= 60)
                {
                    PlayerPrefs.SetInt("FreeSquid", 17);
                }
                else
                {
                    int number = Random.Range(10, 23);
                    PlayerPrefs.SetInt("FreeSquid", number);
                }

                // The next squid is 20 further away, up to 100. Past that it is a random multiple
                // of 10 from 70 to 120; for example, 90 would become 110, which is over 100, so a
                // random value is drawn.
                if(PlayerPrefs.GetInt("FreeSquidDistant") + 20 <= 100)
                {
                    PlayerPrefs.SetInt("FreeSquidDistant", PlayerPrefs.GetInt("FreeSquidDistant") + 20);
                }
                else
                {
                    int randomNum = Random.Range(7, 13);
                    PlayerPrefs.SetInt("FreeSquidDistant", randomNum*10);
                }

            }
            // Ice contact. With health 1 the run ends through the same steps as Die, except that
            // combo 100 is set later by MissingHealth after the flashing. With more health, one
            // point is lost and the player is pushed back.
            if (col.transform.tag == "IceBlock")
            {
                if (dash == 1)
                {
                    Instantiate(hitEffect,new Vector2(dashPos - 2.8f, transform.position.y), Quaternion.identity);
                }
                if(storeStar != null)
                {
                    storeStar.SetActive(false);
                }
                comboLength = 0f;
                comboSpeed = 1f;
                if (Retry.soundEffects)
                {
                    waterDrop.Play();
                }


                if (moveSpeed != 0 && health == 1)
                {
                    superDash.text = " ";
                    if(hundredHealth == 0)
                    {
                        health = 0;
                    }
                    referMoveSpeed = 0f;

                    firstHealth.SetActive(false);
                    if (dash == 1)
                    {
                        duration = transform.position.x - 1.5f;
                    }
                    else
                    {
                        duration = 0f;
                    }
                    saveMoveSpeed = moveSpeed;
                    moveSpeed = 0.1f;
                    // The high score is written only for a run without a revive; above 40,
                    // NativeShare.ss is set.
                    if (!revived && score > PlayerPrefs.GetInt("Highscore"))
                    {
                        PlayerPrefs.SetInt("Highscore", score);
                        if (score > 40)
                        {
                            NativeShare.ss = true;
                        }
                    }


                    showScore2.text = score.ToString();
                    showHighest2.text = "最佳：" + PlayerPrefs.GetInt("Highscore");
                    showCoins2.text = "硬币："+ coinCount;
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + coinCount);
                    showTotalCoins.text = "" + PlayerPrefs.GetInt("TotalCoins");

                    // Five or more super dashes award achievement2 the first time. After that, a
                    // notification appears when the stored SuperDashCount is beaten.
                    if(superDashCount >= 5)
                    {
                        endGameSkills++;
                        if (!Preloader.achievement2)
                        {
                            PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 10);
                            Preloader.achievement2 = true;
                            PlayerPrefs.SetInt("SuperDashCount", superDashCount);
                            achievementText.text = "超级冲刺x" + superDashCount;
                            notification.SetActive(true);
                            notification.GetComponent<Notification>().moveDown = true;
                            Preloader.canCollect = true;
                            if (Retry.soundEffects)
                            {
                                waterDrop.PlayOneShot(notiSound);
                            }
                        }
                        else
                        {
                            if(PlayerPrefs.GetInt("SuperDashCount") < superDashCount)
                            {
                                PlayerPrefs.SetInt("SuperDashCount", superDashCount);
                                achievementText.text = "超级冲刺x" + superDashCount;
                                notification.SetActive(true);
                                notification.GetComponent<Notification>().moveDown = true;
                            }
                        }
                    }
                    
                        if (superDashCount != 0)
                        {
                            gateCount = superDashCount;
                            superDash.text = "超级冲刺x" + gateCount;
                        }
                    StartCoroutine(MissingHealth());
                    destroyerMoveInterval = 100f;
                    ToCollectMovements.isMoving = false;

                    if(PlayerPrefs.GetInt("Boosted") > 0)
                    {
                        doubleButton.SetActive(true);
                    }

                    // A fatal hit during a dash jerks back to the segment start. Outside a dash
                    // the direction flips, and a spotted run with revive allowed also moves back
                    // 4.
                    if (dash == 1)
                    {
                        jerkBack = true;
                        Parallaxing.moveBack = true;
                    }
                    else
                    {
                        reached = !reached;
                        if(allowRevive && spotted)
                        {
                            transform.position = new Vector2(transform.position.x - 4f, transform.position.y);
                        }
                    }
                }
                // Non-fatal hit. While hundredHealth is non-zero (saved by Shield), health is not
                // reduced. In the tutorial, TutorialDelay moves the player back 4 after 0.1 s, and
                // every coroutine is stopped before the hold restarts.
                if (health > 1)
                {
                    combo = 0;
                    if(hundredHealth == 0)
                    {
                        health--;
                    }
                    
                    if (health == 1)
                    {
                        secHealth.SetActive(false);
                    }
                    if (dash == 1)
                    {
                        jerkBack = true;
                        Parallaxing.moveBack = true;
                    }
                    else
                    {
                        if (!tutorial)
                        {
                            // There is no stun when the collider is the destroyer's own.
                            if (col.transform != destroyer.transform)
                            {
                                StartCoroutine(BriefStun());
                            }
                        }
                        else
                        {
                            StopAllCoroutines();
                            StartCoroutine(TutorialDelay());
                            gateCount--;

                            StartCoroutine(DelayAtStart(0.5f));
                        }
                    }
                    StartCoroutine(MissingHealth());
                }



                if (barrierHitCount >= 1)
                {
                    barrierHitCount++;
                }
            }
            if (col.transform.tag == "Barrier")
            {
                // dashPos − 4.1 is exactly where the segment began, so the pushback returns there.
                // The barrier is raised 7 and the chain is broken.
                posForBarrier = dashPos - 0.1f - 4;
                barrierHitCount = 1;
                barrierPosToMove = new Vector2(col.transform.position.x, col.transform.position.y + 7f);
                barrierObj = col.transform;
                Destroy(storeStar);
                combo = 0;
                comboLength = 0f;
                comboSpeed = 1f;
            }
            // Waste slows the player by 1.2 until OnTriggerExit2D gives it back.
            if(col.transform.tag == "WasteProduct" && !slow)
            {
                slow = true;
                moveSpeed -= 1.2f;
            }

            if(col.transform.tag == "ReviveBand")
            {
                allowRevive = true;
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(thirdDrop);
                }
                Destroy(col.transform.transform.gameObject);
            }

            if(col.transform.tag == "Caged")
            {
                if(Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(notiSound);
                }

                if (rewardBool && PlayerPrefs.GetInt("AchievementType") == 2 && achievementInt < achievementTarget)
                {
                    achievementInt++;
                    achievementCount.text = achievementInt + "/" + achievementTarget;
                }
                Destroy(col.transform.parent.GetComponent<Animator>());
                col.GetComponent<ToCollectMovements>().coin = coinImage.transform;
                Destroy(col.transform.GetChild(0).gameObject, 5f);
                col.transform.GetChild(0).GetComponent<Animator>().enabled = true;
                col.transform.GetChild(0).parent = null;
            }
            if (col.transform.tag == "Teleport")
            {
                // Remembers the teleport so that jerk-back can switch its colliders back on.
                checkIceTeleport = col.transform.parent.gameObject;
            }
            if(col.transform.tag == "MovingBlock")
            {
                triggerCount = 4;
                trigger.SetActive(false);
            }
            if(col.transform.tag == "RedBlock")
            {
                triggerCount = 6;
                trigger.SetActive(false);
            }
            if(col.transform.tag == "FinishingLine")
            {
                col.GetComponent< SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.2f);
            }
            if (col.transform.tag == "SecIceBlock")
            {
                // Jerks back to the fixed x 84 rather than the segment start.
                jerkBack = true;
                perviousPos = 84f;
            }
        }
    }

    /// <summary>
    /// Gives back the 1.2 only while still slow; WaitDash may already have returned it.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.transform.tag == "WasteProduct" && slow)
        {
            slow = false;
            moveSpeed += 1.2f;
        }
    }

    /// <summary>
    /// Super dash: holds at 0.1 for 0.4 s, jumps through ComboExe, restores speed 0.2 s later, then
    /// shows the combo celebration for 1.5 s. Nothing happens at game over or during jerk-back.
    /// </summary>
    IEnumerator WaitDash()
    {
        if (moveSpeed != 0 && !jerkBack)
        {
            dash = 0;
            // Leaving slow mode here returns the 1.2 that entering it removed.
            if (slow)
            {
                moveSpeed += 1.2f;
                slow = false;
            }
            // The speed to restore is taken after the slow penalty has been returned.
            float setMoveSpeed = moveSpeed;
            moveSpeed = 0.1f;
            dashEffect.SetActive(false);
            dashEffect.transform.position = transform.position;
            dashEffect.SetActive(true);
            yield return new WaitForSeconds(0.4f);
            ComboExe();
           
            yield return new WaitForSeconds(0.2f);
            comboLength = 0f;
            starScale = new Vector2(0.8f, 0.8f);
            moveSpeed = setMoveSpeed;

            // Set by the previous super dash. Speed comes from score bands: above 80 gives 4.5,
            // above 60 gives 4.4, above 40 gives 4.2, above 20 gives 4.0, otherwise 3.8; hard mode
            // uses 4.2.
            if (bugFix)
            {
                if(score > 80)
                {
                    moveSpeed = 4.5f;
                }
                else if(score > 60)
                {
                    moveSpeed = 4.4f;
                }
                else if (score > 40)
                {
                    moveSpeed = 4.2f;
                }
                else if (score > 20)
                {
                    moveSpeed = 4f;
                }
                else
                {
                    moveSpeed = 3.8f;
                }
                if (hard)
                {
                    moveSpeed = 4.2f;
                }
                bugFix = false;
            }
            
            // combo is read 0.6 s after the super dash began. Bounces zero it in the meantime, so
            // this reflects the current chain, not the one that started the super dash.
            if(combo >= 3)
            {
                bugFix = true;
            }


            if (comments.activeSelf)
            {
                tripleDashText.SetActive(true);
                ScaleUp.theScale = 1.1f;
            }
            


            if (comments.activeSelf || fourComments.activeSelf)
            {
                firework.SetActive(true);
                yield return new WaitForSeconds(1.5f);
                firework.SetActive(false);
                if (comments.activeSelf)
                {
                    comments.SetActive(false);
                }
                else if (fourComments.activeSelf)
                {
                    fourComments.SetActive(false);
                }
            }
            // The tutorial's first super dash ends the tutorial.
            if (tutorial)
            {
                showHighest2.fontSize = 50;
                combo = 100;
                Destroy(exitText);
                Destroy(exitButton);
                firework.SetActive(true);
                tutorial = false;
                PlayerPrefs.SetInt("Tutorial", 1);
            }
        }
    }

    /// <summary>
    /// Super dash jump. The jump is 20, or 24 when the 5 added points land on 20, 40, 60 or 80; for
    /// example, score 15 jumps 24 to reach 20. A jump made mid-dash starts from the segment's
    /// landing point.
    /// </summary>
    void ComboExe()
    {
        if (moveSpeed != 0)
        {
            if (Retry.soundEffects)
            {
                waterDrop.PlayOneShot(zap);
            }
            if (score + 5 == 20 || score + 5 == 40 || score + 5 == 60 || score + 5 == 80)
            {
                if (dash == 0)
                {

                    transform.position = new Vector2(transform.position.x + 24, transform.position.y);
                }
                else
                {

                    transform.position = new Vector2(dashPos - 0.1f + 24, transform.position.y);
                }
            }
            else
            {
                if (dash == 0)
                {

                    transform.position = new Vector2(transform.position.x + 20, transform.position.y);
                }
                else
                {

                    transform.position = new Vector2(dashPos - 0.1f + 20, transform.position.y);
                }
            }
                // Adds 5 points and advances the background by 5.
                bgIntervals += 5;
                score += 5;
                showScore.text = score.ToString();

            if (squidMeter.activeSelf)
            {
                storeSquidDistance = PlayerPrefs.GetInt("FreeSquidDistant");
                squidDistance.text = "" + (storeSquidDistance - score);
            }

            superDashCount++;

            // specialDuration can go below 0 here; the next landing treats any value not above 0
            // as due.
            specialDuration -= 5;

            
            comboSpeed = 1f;
            dash = 0;
            clickCount = 0;
            gateCount += 5;
            oneTime = false;
            rotated = false;

            // dashStreak goes from 1 to 2; the next landing lowers it back to 1 for the streak
            // check.
            if(dashStreak == 1)
            {
                dashStreak = 2;
            }

            // A combo of 3 or more at the moment of the jump, which happens when a Dash squid is
            // collected mid-chain, shows the rare message.
            if (combo >= 3)
            {
                if (combo == 3)
                {
                    achievementText.text = "3连冲后的同时收集一只冲刺鱿鱼！（稀有）";
                }
                else
                {
                    achievementText.text = combo+ "连冲后的同时收集一只冲刺鱿鱼！（稀有）";
                }
                notification.SetActive(true);
                notification.GetComponent<Notification>().moveDown = true;
                Preloader.canCollect = true;
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(notiSound);
                }
                if (!Preloader.achievement7)
                {
                    PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 1000000);
                    Preloader.achievement7 = true;
                    
                }
                endGameSkills++;
            }
            if (!tutorial)
            {
                // Fills the stretch that was jumped over. Four blocks go at +2, +6, +10 and +14:
                // all plain below score 30, otherwise three prefab2 and then one prefab. Below
                // score 60, two coins go at +4 and +8 at y 0.
                if (score < 30)
                {
                    float randomHeight = Random.Range(-4.8f, 3.8f);
                    Instantiate(prefab, new Vector2(transform.position.x + 2, randomHeight), Quaternion.identity, blockParent);
                    randomHeight = Random.Range(-4.8f, 3.8f);

                    Instantiate(prefab, new Vector2(transform.position.x + 6, randomHeight), Quaternion.identity, blockParent);
                    randomHeight = Random.Range(-4.8f, 3.8f);

                    Instantiate(prefab, new Vector2(transform.position.x + 10, randomHeight), Quaternion.identity, blockParent);
                    randomHeight = Random.Range(-4.8f, 3.8f);

                    Instantiate(prefab, new Vector2(transform.position.x + 14, randomHeight), Quaternion.identity, blockParent);
                }
                else
                {
                    float randomHeight = Random.Range(-4.8f, 3.8f);
                    Instantiate(prefab2, new Vector2(transform.position.x + 2, randomHeight), Quaternion.identity, blockParent);
                    randomHeight = Random.Range(-4.8f, 3.8f);
                    Instantiate(prefab2, new Vector2(transform.position.x + 6, randomHeight), Quaternion.identity, blockParent);
                    randomHeight = Random.Range(-4.8f, 3.8f);
                    Instantiate(prefab2, new Vector2(transform.position.x + 10, randomHeight), Quaternion.identity, blockParent);
                    randomHeight = Random.Range(-4.8f, 3.8f);
                    Instantiate(prefab, new Vector2(transform.position.x + 14, randomHeight), Quaternion.identity, blockParent);
                }
                if (score < 20)
                {
                    Instantiate(coins, new Vector2(transform.position.x + 4, 0f), Quaternion.identity);
                    Instantiate(coins, new Vector2(transform.position.x + 8, 0f), Quaternion.identity);
                }
                else if (score < 40)
                {
                    Instantiate(coinsII, new Vector2(transform.position.x + 4, 0f), Quaternion.identity);
                    Instantiate(coinsII, new Vector2(transform.position.x + 8, 0f), Quaternion.identity);
                }
                else if (score < 60)
                {
                    Instantiate(coinsIII, new Vector2(transform.position.x + 4, 0f), Quaternion.identity);
                    Instantiate(coinsIII, new Vector2(transform.position.x + 8, 0f), Quaternion.identity);
                }
            }
            if (gapBig)
            {
                // During BigGap, every block under blockParent gets the same outward Lerping
                // targets.
                for (int a = 0; a < blockParent.transform.childCount; a++)
                {
                    GameObject gg = blockParent.transform.GetChild(a).gameObject;
                    GameObject childOne = gg.transform.GetChild(0).gameObject;
                    if (childOne.GetComponent<Lerping>() == null)
                    {
                        childOne.AddComponent<Lerping>();
                        if (childOne.transform.localPosition.y > 0)
                        {
                            childOne.GetComponent<Lerping>().yPos = childOne.transform.position.y + 1.5f;
                        }
                        else
                        {
                            childOne.GetComponent<Lerping>().yPos = childOne.transform.position.y - 1.5f;
                        }
                    }
                    if (gg.transform.childCount == 2)
                    {
                        GameObject childTwo = gg.transform.GetChild(1).gameObject;
                        if (childTwo.GetComponent<Lerping>() == null)
                        {
                            childTwo.AddComponent<Lerping>();
                            if (childTwo.transform.localPosition.y < 0)
                            {
                                childTwo.GetComponent<Lerping>().yPos = childTwo.transform.position.y - 1.5f;
                            }
                            else
                            {
                                childTwo.GetComponent<Lerping>().yPos = childTwo.transform.position.y + 1.5f;
                            }
                        }
                    }
                }
            }
            // The progress icon moves 0.95 for the five points.
            if (smallIcon.localPosition.y < 6.5)
            {
                smallIcon.position = new Vector2(smallIcon.position.x + 0.95f, smallIcon.position.y);
            }
            else
            {
                smallDestroyer.position = new Vector2(smallDestroyer.position.x - 0.95f, smallDestroyer.position.y);
            }
        }
    }

    /// <summary>
    /// Brings a dead run back. It restores speed, puts the destroyer 24 behind, gives one heart and
    /// a 20 s magnet, and starts Shield.
    /// </summary>
    void Revive()
    {
        combo = 0;
        moveSpeed = saveMoveSpeed;

        dontSpawnObs = true;
        // A saved speed below 1 means the player died during a hold. The score table then rebuilds
        // the speed: ≥ 80 gives 4.6, ≥ 60 gives 4.4, ≥ 40 gives 4.2, ≥ 20 gives 4.0, otherwise
        // 3.8.
        if (moveSpeed < 1)
        {
            if (score >= 80)
            {
                moveSpeed = 4.6f;
            }
            else if (score >= 60)
            {
                moveSpeed = 4.4f;
            }
            else if (score >= 40)
            {
                moveSpeed = 4.2f;
            }
            else if (score >= 20)
            {
                moveSpeed = 4f;
            }
            else
            {
                moveSpeed = 3.8f;
            }
        }

        // The slow penalty is reapplied, so that leaving the waste later returns it.
        if (slow)
        {
            moveSpeed -= 1.2f;
        }
        if (!hard)
        {
            StopCoroutine(destroyerRoutine);
        }
        // The destroyer and its target both go 24 behind, the interval is set to 0.9, and the step
        // routine restarts outside hard mode.
        destroyer.position = new Vector2(transform.position.x - 24, destroyer.position.y);
        destroyerPos = transform.position.x - 24;
        destroyerMoveInterval = 0.9f;
        if (!hard)
        {
            destroyerRoutine = StartCoroutine(DestroyerMovement());
        }
        
        StopCoroutine(DelayForAds());
        playButton.SetActive(false);
        // One heart.
        health = 1;
        firstHealth.SetActive(true);
        textToDsiable.SetActive(true);
        imageToDsiable.SetActive(true);
        sureOrNot.SetActive(false);
        reviveButton.SetActive(false);

        sureOrNot2.SetActive(false);
        if (reviveButton2 != null)
        {
            reviveButton2.SetActive(false);
        }
        if(rUSure != null)
        {
            rUSure.SetActive(false);
        }

        planeColor.color = new Color(planeColor.color.r, planeColor.color.g, planeColor.color.b, 0f);
        dash = 0;
        clickCount = 0;
        referMoveSpeed = 3.8f;
        revived = true;
        bgMusic.volume = 0.2f;

        finishingLine.gameObject.SetActive(false);
        ToCollectMovements.isMoving = true;
        // A wait of 2 means the next challenge is drawn after three landings.
        duration = 2f;

        // Holds for 1 s before play resumes.
        StartCoroutine(DelayAtStart(1f));


        magnetized = true;
        magnet.SetActive(true);
        StartCoroutine(DisableMagnet());

        StopCoroutine(Shield());
        StartCoroutine(Shield());
    }

    /// <summary>
    /// Flashes toCollect[0]'s colour three times over 0.5 s. If health is 0 by then, it sets the
    /// game-over value and fades the music.
    /// </summary>
    IEnumerator MissingHealth()
    {
        WaitForSeconds delay = new WaitForSeconds(0.1f);
        Color toColor = toCollect[0].GetComponentInChildren<SpriteRenderer>().color;
        SpriteRenderer myColor = transform.GetComponent<SpriteRenderer>();
        myColor.color = toColor;
        yield return delay;
        myColor.color = Color.white;
        yield return delay;
        myColor.color = toColor;
        yield return delay;
        myColor.color = Color.white;
        yield return delay;
        myColor.color = toColor;
        yield return delay;
        myColor.color = Color.white;
        if (health == 0)
        {
            combo = 100;
            StartCoroutine(FadeOutAudio());
        }
    }

    /// <summary>
    /// Each start queues at most one pickup into preToCollect; the routine does not restart itself.
    /// </summary>
    IEnumerator SpawnSpecialSquid()
    {

        // Random.Range with int arguments gives a whole number of seconds from 10 to 19.
        float intervals = Random.Range(10, 20);

        

        yield return new WaitForSeconds(intervals);
        specialDuration = 0;
        spawn = true;
        // A 0 is redrawn once, so with four entries index 0 comes up 1 in 16.
        int randomIndex = Random.Range(0, toCollect.Count);
        
        if (randomIndex == 0)
        {
            randomIndex = Random.Range(0, toCollect.Count);
        }
        // Index 2 queues a BigGap on half of the draws and nothing on the other half.
        if (randomIndex == 2)
        {
            randomIndex = Random.Range(0, 2);
            if(randomIndex == 1)
            {
                if (!preBigGap.activeSelf)
                {
                    preToCollect = preBigGap;
                }
                else
                {
                    preToCollect = Instantiate(toCollect[2], new Vector2(0, 0), Quaternion.identity);
                    preToCollect.SetActive(false);
                }
            }
            
            

        }
        else if(randomIndex == 0)
        {
            if(preHealth != null)
            {
                preToCollect = preHealth;
            }

        }
        else if(randomIndex == 1)
        {
            if (!preDash.activeSelf)
            {
                preToCollect = preDash;
            }
            else
            {
                preToCollect = Instantiate(toCollect[1], new Vector2(0, 0), Quaternion.identity);
                preToCollect.SetActive(false);
            }
            

        }
        else if(randomIndex == 3)
        {
            if (!preMagnet.activeSelf)
            {
                preToCollect = preMagnet;
            }
            else
            {
                preToCollect = Instantiate(toCollect[3], new Vector2(0, 0), Quaternion.identity);
                preToCollect.SetActive(false);
            }
            

        }
        // lucky overrides the draw with a new copy of the challenge's pickup.
        if(lucky != -1)
        {
            preToCollect = Instantiate(toCollect[lucky], new Vector2(0, 0), Quaternion.identity);
            Debug.Log("Lucky");
        }

        // 1 in 20 draws queue the double boost, and 2 in 20 queue invincibility, in place of
        // anything chosen above.
        randomIndex = Random.Range(0, 20);
        if (randomIndex == 0)
        {
            preToCollect = doubleBoost;
        }
        if (randomIndex == 1 || randomIndex == 2)
        {
            preToCollect = invincible;
        }
        
    }

    /// <summary>
    /// Widens every block already under blockParent and sets gapBig for 7 s, so new blocks are
    /// widened too.
    /// </summary>
    IEnumerator DisableBigGap()
    {
        Instantiate(starEffect, transform.position, Quaternion.identity);
        gapBig = true;
        for (int a = 0; a < blockParent.transform.childCount; a++)
        {
            GameObject dddd = blockParent.transform.GetChild(a).gameObject;
            GameObject childOne = dddd.transform.GetChild(0).gameObject;
            if (childOne.GetComponent<Lerping>() == null)
            {
                childOne.AddComponent<Lerping>();
                if(childOne.transform.localPosition.y > 0)
                {
                    childOne.GetComponent<Lerping>().yPos = childOne.transform.position.y + 1.5f;
                }
                else
                {
                    childOne.GetComponent<Lerping>().yPos = childOne.transform.position.y - 1.5f;
                }
            }
            if (dddd.transform.childCount == 2)
            {
                GameObject childTwo = dddd.transform.GetChild(1).gameObject;
                if (childTwo.GetComponent<Lerping>() == null)
                {
                    childTwo.AddComponent<Lerping>();
                    if (childTwo.transform.localPosition.y < 0)
                    {
                        childTwo.GetComponent<Lerping>().yPos = childTwo.transform.position.y - 1.5f;
                    }
                    else
                    {
                        childTwo.GetComponent<Lerping>().yPos = childTwo.transform.position.y + 1.5f;
                    }
                }
            }
        }

        yield return new WaitForSeconds(7f);
        
        gapBig = false;

    }

    /// <summary>
    /// Waits 0.5 s only while outOfControl is set and the player is moving; it changes nothing
    /// else.
    /// </summary>
    IEnumerator OutOfControl()
    {
        if (outOfControl && moveSpeed != 0)
        {
            yield return new WaitForSeconds(0.5f);

        }

    }

    /// <summary>
    /// Blinks the warning three times, 0.1 s apart, and leaves it shown.
    /// </summary>
    IEnumerator BackToControl()
    {

        warning.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        warning.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        warning.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        warning.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        warning.SetActive(true);


    }

    /// <summary>
    /// Holds at 0.1 for the given time, then restores the prior speed. It does nothing if the speed
    /// is already 0.1.
    /// </summary>
    IEnumerator DelayAtStart(float wait)
    {
        if (moveSpeed != 0.1f)
        {
            float setMoveSpeed = moveSpeed;
            moveSpeed = 0.1f;

            yield return new WaitForSeconds(wait);

            moveSpeed = setMoveSpeed;
        }
    }

    /// <summary>
    /// This reschedules itself every interval until the run ends (destroyerRoutine holds the next
    /// one); a revive starts it again.
    /// </summary>
    IEnumerator DestroyerMovement()
    {
        // The player has dropped back within 22.6, so the saved interval and step come back and
        // the easing speed is set by score.
        if ((transform.position.x - destroyer.position.x < 22.6f) && inScreen)
        {
            destroyerMoveInterval = storeDestroyerMoveInterval;
            inScreen = false;
            destroyerIncrease = destroyerIncrease / 1.5f;
            if (score < 20)
            {
                destroyerSpeed = 2f;
            }
            else if (score < 50)
            {
                destroyerSpeed = 2.5f;
            }
            else
            {
                destroyerSpeed = 3f;
            }
        }

        if (inScreen)
        {
            smallDestroyer.position = new Vector2(smallDestroyer.position.x + 0.04f, smallDestroyer.position.y);

        }

        yield return new WaitForSeconds(destroyerMoveInterval);
        // Outside hard mode, the run ends if the destroyer is within 1.5 behind the player or
        // anywhere ahead.
        if (!hard)
        {
            if (destroyer.position.x - transform.position.x > -1.5f)
            {
                Die();
            }
        }
        
        // The target moves on from the destroyer's current x. A step of 1.6 every 0.9 s gives
        // about 1.8 units per second.
        destroyerPos = destroyer.position.x + destroyerIncrease;
        smallDestroyer.position = new Vector2(smallDestroyer.position.x + 0.1f, smallDestroyer.position.y);
        destroyerRoutine = StartCoroutine(DestroyerMovement());
    }

    /// <summary>
    /// After 0.7 s, adds one coin per super dash every 0.05 s to the end-of-run text.
    /// </summary>
    IEnumerator CoinIncrease()
    {
        yield return new WaitForSeconds(0.7f);
        for (int i = 0; i < superDashCount; i++)
        {
            yield return new WaitForSeconds(0.05f);
            coinCount++;
            showCoins2.text = "硬币：" + coinCount;
        }
    }

    /// <summary>
    /// Moves the player back 4 after 0.1 s and counts the hit.
    /// </summary>
    IEnumerator TutorialDelay()
    {
        yield return new WaitForSeconds(0.1f);
        transform.position = new Vector2(transform.position.x - 4, transform.position.y);
        dieCount++;
    }

    /// <summary>
    /// Hides the results, then shows the gift animation at the camera with the prize text.
    /// </summary>
    IEnumerator RewardDelay()
    {
        texts.SetActive(false);
        playButton.SetActive(false);

        yield return new WaitForSeconds(0.2f);
        giftAnim.transform.position = new Vector2(cam.transform.position.x, cam.transform.position.y);
        giftAnim.SetActive(true);

        rewardSceneText.text ="简直难以置信！\n你获得了"+rewardAmount+" 枚硬币！！";

        yield return new WaitForSeconds(0.2f);
        texts.SetActive(false);
        playButton.SetActive(false);
        rewardScene = true;
    }

    /// <summary>
    /// After 1 s, unless the prize is showing, builds the revive prompt. remaining below 100 gives
    /// the reward near-miss text. 100 or more gives the coin-priced revive, with the price pref
    /// created at 0 if missing. A spotted run shows the distance when more than 2 remain.
    /// </summary>
    IEnumerator ReviveDelay(int remaining)
    {
        texts.SetActive(false);
        playButton.SetActive(false);
        yield return new WaitForSeconds(1f);
        if (!rewardScene)
        {
            texts.SetActive(false);
            playButton.SetActive(false);
            if (!spotted)
            {
                if (remaining < 100)
                {
                    reviveButton.SetActive(true);
                    sureOrNot.SetActive(true);
                    if (rewardIndex == 6)
                    {
                        sureOrNot.GetComponent<Text>().text = "1次3连冲后" + rewardAmount + " coins.";
                    }
                    else if (rewardIndex == 7)
                    {
                        sureOrNot.GetComponent<Text>().text = remaining + " 分后" + rewardAmount + " coins.";
                    }
                    else
                    {
                        sureOrNot.GetComponent<Text>().text = remaining + " " + squidDescribe[rewardIndex] + " 还有" + rewardAmount + " coins.";
                    }
                }
                else
                {
                    if (reviveButton2 != null)
                    {
                        reviveButton2.SetActive(true);
                    }
                    sureOrNot2.SetActive(true);
                    totalCoinsForRevive.text ="硬币总数：" + PlayerPrefs.GetInt("TotalCoins");
                    if (!PlayerPrefs.HasKey("ReviveAmount"))
                    {
                        PlayerPrefs.SetInt("ReviveAmount", 0);
                    }
                    reviveAmountText.text = PlayerPrefs.GetInt("ReviveAmount") + " coins";
                }
            }
            else
            {
                
                if (reviveButton2 != null)
                {
                    reviveButton2.SetActive(true);
                }
                sureOrNot2.SetActive(true);
                if (storeSquidDistance - score > 2)
                {
                    sureOrNot2.GetComponent<Text>().text = storeSquidDistance - score + "米后解锁新鱿鱼！";
                }
                else
                {
                    sureOrNot2.GetComponent<Text>().text = "别放弃，你能做到的！";
                }
                totalCoinsForRevive.text = "硬币总数：" + PlayerPrefs.GetInt("TotalCoins");
                if (!PlayerPrefs.HasKey("ReviveAmount"))
                {
                    PlayerPrefs.SetInt("ReviveAmount", 0);
                }
                reviveAmountText.text = PlayerPrefs.GetInt("ReviveAmount") + " coins";
                           
            }
        }
        

        

    }

    /// <summary>
    /// Hides the results and shows the rate button 0.6 s later.
    /// </summary>
    IEnumerator RateUs()
    {
        texts.SetActive(false);
        playButton.SetActive(false);
        yield return new WaitForSeconds(0.6f);
        rateButton.SetActive(true);
       
    }

    /// <summary>
    /// Shows the play button after 0.3 s, unless a rate prompt is due on a run without a revive.
    /// </summary>
    IEnumerator DelayForAds()
    {
        yield return new WaitForSeconds(0.3f);
        if (!rateUs && !revived)
        {
            playButton.SetActive(true);
        }
        if (revived)
        {
            playButton.SetActive(true);
        }
    }

    IEnumerator CommentDisable()
    {
        yield return new WaitForSeconds(2f);
        fourComments.SetActive(false);
        firework.SetActive(false);
    }

    IEnumerator CollectedTask(GameObject g)
    {
        yield return new WaitForSeconds(0.8f);
        g.SetActive(false);
    }

    /// <summary>
    /// The magnet visual lasts 17 s; magnetized clears 3 s after that.
    /// </summary>
    IEnumerator DisableMagnet()
    {
        yield return new WaitForSeconds(17f);
        magnet.SetActive(false);
        yield return new WaitForSeconds(3f);
        magnetized =false;
    }

    /// <summary>
    /// Raises the music pitch by 0.003 every 3 s, six times: +0.018 over 18 s.
    /// </summary>
    IEnumerator BgMusicIncrease()
    {
        WaitForSeconds nummm = new WaitForSeconds(3f);
        for (int i = 0; i < 6; i++)
        {
            yield return nummm;
            bgMusic.pitch = bgMusic.pitch + 0.003f;
        }

        



    }

    /// <summary>
    /// Lowers the volume by 0.01 every 0.1 s, fifteen times: −0.15 over 1.5 s.
    /// </summary>
    IEnumerator FadeOutAudio()
    {
        WaitForSeconds nummm = new WaitForSeconds(0.1f);
        for (int i = 0; i < 15; i++)
        {
            yield return nummm;
            bgMusic.volume = bgMusic.volume - 0.01f;
        }
    }

    /// <summary>
    /// Pitch rises only if the timer bar is hidden, so a shield started during another does not add
    /// it twice. Health is saved only while 2 or less, so a second shield does not overwrite the
    /// saved value with 100.
    /// </summary>
    IEnumerator Shield()
    {
        if(!timerBar.transform.parent.gameObject.activeSelf)
        {
            bgMusic.pitch = bgMusic.pitch + 0.5f;
        }
        timerBar.GetComponent<TimerBar>().start = true;
        timerBar.transform.parent.gameObject.SetActive(true);
        if(health <= 2)
        {
            hundredHealth = health;
        }
        health = 100;
        transform.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Revives 0.4 s after a paid revive.
    /// </summary>
    IEnumerator DelayRevive()
    {
        yield return new WaitForSeconds(0.4f);
        Revive();
    }

    /// <summary>
    /// Every 15 to 39 s marks a cage as due, then starts itself again.
    /// </summary>
    IEnumerator CageIntervals()
    {
        int randomDuration = Random.Range(15, 40);
        yield return new WaitForSeconds(randomDuration);
        spawnCage = true;
        StartCoroutine(CageIntervals());
    }

    IEnumerator DelayMeterText()
    {
        yield return new WaitForSeconds(0.1f);
        squidDistance.text = "" + (storeSquidDistance - score);
    }

    /// <summary>
    /// Shows the caught panel 0.2 s after game over.
    /// </summary>
    IEnumerator DelayCaught()
    {
        yield return new WaitForSeconds(0.2f);
        caught.SetActive(true);
        caughtButton.SetActive(true);
        texts.SetActive(false);
        playButton.SetActive(false);
    }

    /// <summary>
    /// Holds at 0.1 for 0.2 s, then reverses the vertical direction and restores the saved speed.
    /// </summary>
    IEnumerator BriefStun()
    {
        // A stun during another keeps the speed the first one saved.
        if (moveSpeed != 0.1f)
        {
            saveMoveSpeed = moveSpeed;
        }
        moveSpeed = 0.1f;
        yield return new WaitForSeconds(0.2f);
        reached = !reached;
        moveSpeed = saveMoveSpeed;
        
    }

    /// <summary>
    /// Clears magnetized 3 s after a shield ends.
    /// </summary>
    IEnumerator DelayDemagnet()
    {
        yield return new WaitForSeconds(3f);
        magnetized = false;
    }
    IEnumerator TutorialDelayEnd()
    {
        yield return new WaitForSeconds(0.5f);
        showHighest2.fontSize = 50;
        combo = 100;
        Destroy(exitText);
        Destroy(exitButton);
        firework.SetActive(true);
        tutorial = false;
        PlayerPrefs.SetInt("Tutorial", 1);
    }

    /// <summary>
    /// Waits 1 s and the end of a frame, then saves a screenshot at twice the screen size.
    /// </summary>
    IEnumerator Screenshot()
    {
        yield return new WaitForSeconds(1f);
        yield return new WaitForEndOfFrame();

        ScreenCapture.CaptureScreenshot("screenshot.png", 2);
    }

    /// <summary>
    /// Ends the run at once, with the same steps as a fatal ice contact. Unlike that path, it sets
    /// combo 100 and starts the music fade immediately instead of waiting for MissingHealth.
    /// </summary>
    void Die()
    {
        combo = 100;
        StartCoroutine(FadeOutAudio());
        if (dash == 1)
        {
            Instantiate(hitEffect, new Vector2(dashPos - 2.8f, transform.position.y), Quaternion.identity);
        }
        if (storeStar != null)
        {
            storeStar.SetActive(false);
        }
        comboLength = 0f;
        comboSpeed = 1f;
        if (Retry.soundEffects)
        {
            waterDrop.Play();
        }


        superDash.text = " ";
        if (hundredHealth == 0)
        {
            health = 0;
        }
        referMoveSpeed = 0f;

        firstHealth.SetActive(false);
        if (dash == 1)
        {
            duration = transform.position.x - 1.5f;
        }
        else
        {
            duration = 0f;
        }
        saveMoveSpeed = moveSpeed;
        moveSpeed = 0.1f;
        if (!revived && score > PlayerPrefs.GetInt("Highscore"))
        {
            PlayerPrefs.SetInt("Highscore", score);
            if (PlayerPrefs.GetInt("Highscore") > 40)
            {
                NativeShare.ss = true;
            }
        }

        


        showScore2.text = score.ToString();
        showHighest2.text = "最佳：" + PlayerPrefs.GetInt("Highscore");
        Debug.Log("Yes");
        showCoins2.text = "硬币："+ coinCount;
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + coinCount);
        showTotalCoins.text = "" + PlayerPrefs.GetInt("TotalCoins");

        if (superDashCount >= 5)
        {
            endGameSkills++;
            if (!Preloader.achievement2)
            {
                PlayerPrefs.SetInt("Skilled", PlayerPrefs.GetInt("Skilled") + 10);
                Preloader.achievement2 = true;
                PlayerPrefs.SetInt("SuperDashCount", superDashCount);
                achievementText.text = "超级冲刺x" + superDashCount;
                notification.SetActive(true);
                notification.GetComponent<Notification>().moveDown = true;
                Preloader.canCollect = true;
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(notiSound);
                }
            }
            else
            {
                if (PlayerPrefs.GetInt("SuperDashCount") < superDashCount)
                {
                    PlayerPrefs.SetInt("SuperDashCount", superDashCount);
                    achievementText.text = "超级冲刺x" + superDashCount;
                    notification.SetActive(true);
                    notification.GetComponent<Notification>().moveDown = true;
                }
            }
        }

        if (superDashCount != 0)
        {
            gateCount = superDashCount;
            superDash.text = "超级冲刺x" + gateCount;
        }
        
        destroyerMoveInterval = 100f;
        ToCollectMovements.isMoving = false;
        if (PlayerPrefs.GetInt("Boosted") > 0)
        {
            doubleButton.SetActive(true);
        }
    }

}
