/*
 * Runs one endless side-scrolling run from the player's point of view. Each frame the player
 * slides between lowerLimit and upperLimit, and a click or Space starts a 4.1-unit forward dash.
 * Finishing a dash counts as passing a gate: the score rises and the next obstacle is spawned 14
 * units ahead in the shape of the current challenge, which Update re-rolls from the score once the
 * gate countdown in duration drops below zero. OnTriggerEnter2D handles pickups, damage and
 * barriers. Coroutines time the super dash (WaitDash, then ComboExe), the hit flash, the big-gap
 * power-up and the chasing destroyer. Game over runs from health reaching 0, to MissingHealth
 * setting combo to 100, to Update showing the end screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Lives on the player object and spawns every gate at an offset from its own x, so gate spacing
/// follows the player's position rather than a fixed track.
/// </summary>
public class TutorialMode : MonoBehaviour
{
    /// <summary>
    /// Vertical bounds of travel while not dashing; a bounce registers once the player comes within
    /// 0.8 of the limit it is heading to.
    /// </summary>
    public float lowerLimit;
    public float upperLimit;
    public float moveSpeed;
    /// <summary>
    /// Static copy of the starting moveSpeed, set in Start and zeroed on death, so other classes
    /// can read the pace without a reference to this object.
    /// </summary>
    public static float referMoveSpeed;
    public float dashOffset;
    /// <summary>
    /// Direction of vertical travel: false heads toward lowerLimit, true toward upperLimit. Each
    /// bounce flips it, and so does a non-fatal hit taken while not dashing.
    /// </summary>
    public bool reached;
    /// <summary>
    /// 1 while a dash is under way, 0 otherwise; vertical travel and bounces are processed only at
    /// 0.
    /// </summary>
    public int dash = 0;
    /// <summary>
    /// Target x of the current dash, always the player's x plus 4.1 at the moment that dash starts.
    /// </summary>
    public float dashPos;
    public Text showScore;
    public Text showScore2;
    public Text showHighest2;
    public Text showCoins;
    public Text showCoins2;
    /// <summary>
    /// Coins gathered this run; on death it is added to the TotalCoins pref.
    /// </summary>
    private int coinCount;
    public int score;
    public GameObject coinImage;
    /// <summary>
    /// Recomputed on every dashing frame from moveSpeed, slow and clickCount, so the value set in
    /// the Inspector is overwritten.
    /// </summary>
    public int dashSpeed = 17;
    public GameObject prefab;
    public GameObject prefab2;
    public GameObject prefab3;
    public GameObject barrier;
    public Transform destroyer;

    /// <summary>
    /// Target x that Update eases the destroyer toward; DestroyerMovement moves it forward one step
    /// at a time.
    /// </summary>
    public float destroyerPos = -18;
    /// <summary>
    /// Bounces since the last gate; it is cleared on each gate, on the end of a jerk back, and
    /// starts at -4.
    /// </summary>
    private int bounceCount = -4;
    /// <summary>
    /// Buffered dash presses: each press adds one and each finished dash removes one. While the
    /// count stays above zero, the next dash starts as soon as the previous one ends.
    /// </summary>
    private int clickCount = 0;
    private AudioSource waterDrop;
    public AudioClip firstDrop;
    public AudioClip secDrop;
    public AudioClip thirdDrop;
    public AudioClip hitSide;
    public AudioClip zap;
    public AudioClip ding;
    /// <summary>
    /// Dashes chained without touching a limit. At a bounce, 3 or more triggers a super dash. The
    /// value 100 is set by MissingHealth as the game-over signal.
    /// </summary>
    public int combo = 0;
    /// <summary>
    /// Gates left before Update rolls a new challenge, lowered by 1 per gate. A value of 0
    /// therefore allows exactly one more gate. After death it is reused as the x the player slides
    /// back to.
    /// </summary>
    private float duration;
    /// <summary>
    /// Obstacle pattern for the next gate. 0 gives a plain pooled gate. Some values hand over to
    /// another on the following gate: 7 becomes 1, 12 becomes 2, and 20 and 3 stay set for one
    /// extra gate.
    /// </summary>
    public int challenge;
    /// <summary>
    /// Extra block that some challenges place 16 units ahead. The next gate reads it to line up
    /// heights, then clears it.
    /// </summary>
    private GameObject ice;
    public List<GameObject> toCollect = new List<GameObject>();
    public GameObject texts;
    public GameObject textToDsiable;
    public GameObject playButton;
    public GameObject toCollectPrefab;
    /// <summary>
    /// X the player is pulled back to after hitting a barrier; 0 means no pull-back is pending.
    /// </summary>
    public float posForBarrier;
    /// <summary>
    /// Set to 1 by a barrier hit, which blocks input and dashing during the pull-back. Later
    /// bounces and block hits raise it; reaching 3 sends the barrier back down and clears it.
    /// </summary>
    public int barrierHitCount;
    /// <summary>
    /// Where barrierObj is eased to: 7 above the barrier on impact, lowered by 7 again after two
    /// more bounces.
    /// </summary>
    private Vector3 barrierPosToMove;
    private Transform barrierObj;

    /// <summary>
    /// Most recent gate spawned. The next gate reads its height for coin placement, and some
    /// challenges clone, move or destroy it.
    /// </summary>
    GameObject obstacles;
    /// <summary>
    /// Static hit points: 2 at start, restored to 2 by an ExtraHealth pickup, and 0 means dead.
    /// </summary>
    public static int health;
    public GameObject firstHealth;
    public GameObject secHealth;
    public GameObject coins;
    /// <summary>
    /// X where the current dash began; a jerk back returns the player here.
    /// </summary>
    float perviousPos;
    /// <summary>
    /// True while the player is eased back to perviousPos after a non-fatal hit during a dash;
    /// normal dashing is suspended until it ends.
    /// </summary>
    bool jerkBack;
    public GameObject gamePlane;
    public Sprite dead;
    /// <summary>
    /// True for the 7 seconds after a BigGap pickup. Gates spawned during that time get Lerping
    /// components on their blocks.
    /// </summary>
    public bool gapBig;
    public Transform blockParent;
    /// <summary>
    /// Distance the destroyer target advances per DestroyerMovement step. It is multiplied by 1.3
    /// when the player gets more than 22.6 units ahead and divided back when the gap closes, so 1.6
    /// becomes 2.08 and then 1.6 again.
    /// </summary>
    private float destroyerIncrease = 1.6f;
    /// <summary>
    /// Raised every 10 to 19 seconds by SpawnSpecialSquid; the next gate spawns one random
    /// toCollect item and lowers it again.
    /// </summary>
    public bool spawn;
    /// <summary>
    /// Pools of gate objects reused by plain gates: the first list while the score is 25 or below,
    /// the second above. A null slot is refilled by instantiating prefab or prefab2 into it.
    /// </summary>
    public List<GameObject> sixIceBlocks = new List<GameObject>();
    public List<GameObject> sixIceBlocksII = new List<GameObject>();
    public bool outOfControl;
    public GameObject warning;
    public GameObject dashEffect;
    public GameObject comboEffect;
    public GameObject lifeEffect;
    public GameObject starEffect;
    public GameObject magnetEffect;
    public GameObject smallStarEffect;
    public GameObject verySmallStarEffect;
    public GameObject anotherVerySmall;
    public GameObject anotherSmall;
    public GameObject anotherBig;
    public GameObject coinEffect;
    public GameObject hitEffect;
    public GameObject comments;
    public GameObject fourComments;
    public Text fourCommentsText;
    public GameObject firework;
    /// <summary>
    /// Seconds DestroyerMovement waits between steps. It is forced to 0.3 while inScreen, shrinks
    /// by 0.07 every 10 gates, and is set to 100 on death.
    /// </summary>
    public float destroyerMoveInterval;
    /// <summary>
    /// Holds the normal step interval while inScreen replaces it with 0.3; the every-10-gates
    /// reduction applies to this saved value during that time.
    /// </summary>
    private float storeDestroyerMoveInterval;
    /// <summary>
    /// True while the player leads the destroyer by more than 22.6 units; during that time the
    /// destroyer steps faster and further.
    /// </summary>
    public bool inScreen = false;
    public Transform smallDestroyer;
    public Transform smallIcon;
    /// <summary>
    /// Gates since the last speed-up; every 10 speeds up both the player and the destroyer. At
    /// death it is reused to hold the super dash count for display.
    /// </summary>
    public int gateCount;
    public GameObject challengeNine;
    public GameObject extra;
    public GameObject magnet;
    public Transform comboBar;
    public Transform star;
    public Vector2 starScale;
    /// <summary>
    /// Target x-scale of comboBar: 0.5, 1 or 1.6 for combo tiers 1, 2 and 3 or more, and 0 after a
    /// bounce, hit or super dash.
    /// </summary>
    public float comboLength;
    /// <summary>
    /// Shrink rate for comboBar. It grows by 1 per second while the bar shrinks, so drains start
    /// slowly and speed up. Hits preset it to 1 so the drain starts faster.
    /// </summary>
    public float comboSpeed;
    /// <summary>
    /// Star effect currently shown for the combo tier; it is hidden on a block hit and destroyed on
    /// a barrier hit.
    /// </summary>
    public GameObject storeStar;
    public Text superDash;
    public Text bonusText;
    /// <summary>
    /// Super dashes done this run. At death it becomes the coin bonus and sets how many steps
    /// CoinIncrease counts up.
    /// </summary>
    public int superDashCount;
    public GameObject fish;
    public GameObject bgOne;
    private SpriteRenderer b;
    public GameObject bgTwo;
    private SpriteRenderer bb;
    public GameObject bgThree;
    private SpriteRenderer bbb;
    /// <summary>
    /// Gate-based counter for the background fades: +1 per gate and +5 per super dash, wrapping
    /// from above 100 back to 10.
    /// </summary>
    public int bgIntervals;
    private SpriteRenderer planeColor;
    public GameObject iceTeleport;
    /// <summary>
    /// Teleport spawned by challenge 13. On the next gate, the pending ice block is raised to at
    /// least its teleportPos, and then the reference is cleared.
    /// </summary>
    public GameObject storeIceTeleport;
    /// <summary>
    /// True while inside a WasteProduct trigger. It cuts moveSpeed by 0.5, lowers dash speed by 3,
    /// and limits the click buffer to one press.
    /// </summary>
    public bool slow;
    public GameObject waste;
    public GameObject shinyStar;
    /// <summary>
    /// Pool of coin pickup effects. A coin takes the first inactive, non-null entry, so with all of
    /// them busy no effect plays.
    /// </summary>
    public List<GameObject> eightCoinEffects = new List<GameObject>();
    public GameObject fireworkII;

    // Start is called before the first frame update
    void Start()
    {
        // Captured before DelayAtStart temporarily drops moveSpeed to 0.1, so the static keeps the
        // real starting pace.
        referMoveSpeed = moveSpeed;
        score = 0;
        perviousPos = transform.position.x;
        // With duration lowered by 1 per gate, a start value between 3 and 6 drops below zero
        // after four to seven gates; for example 3.5 gives -0.5 after four.
        duration = Random.Range(3f, 6f);
        showCoins.text = "" + coinCount;
        waterDrop = GetComponent<AudioSource>();
        // Both health icons start visible, matching this value.
        health = 2;
        // Starting the target at the destroyer's own x keeps Update from easing it anywhere before
        // the first DestroyerMovement step.
        destroyerPos = destroyer.position.x;
        // Each of these coroutines restarts itself or runs once; SpawnSpecialSquid and
        // DestroyerMovement keep going for the lifetime of this object.
        StartCoroutine(SpawnSpecialSquid());
        StartCoroutine(DelayAtStart(0.3f));
        StartCoroutine(DestroyerMovement());
        // Seeds the first three pooled gates at +6, +10 and +14 with heights between -4.8 and 3.8.
        // That matches the 4-unit spacing later gates keep, since each dash moves the player 4
        // units and spawns a new gate 14 ahead.
        float an = Random.Range(-4.8f, 3.8f);
        sixIceBlocks[0].transform.position = new Vector2(transform.position.x + 6f, an);
        sixIceBlocks[0].SetActive(true);
        an = Random.Range(-4.8f, 3.8f);
        sixIceBlocks[1].transform.position = new Vector2(transform.position.x + 10f, an);
        sixIceBlocks[1].SetActive(true);
        an = Random.Range(-4.8f, 3.8f);
        sixIceBlocks[2].transform.position = new Vector2(transform.position.x + 14f, an);
        sixIceBlocks[2].SetActive(true);
        // With a non-zero Index pref, the Animator is removed and dead is cleared, so
        // MissingHealth skips the death-sprite swap.
        if (PlayerPrefs.GetInt("Index") != 0)
        {
            Destroy(transform.GetComponent<Animator>());
            dead = null;
        }
        // Shows the small progress bar whose icon and destroyer markers are nudged on each gate
        // and destroyer step.
        if (Retry.sideBar)
        {
            smallDestroyer.gameObject.SetActive(true);
            smallIcon.gameObject.SetActive(true);
        }
        // Caches the renderers faded by the bgIntervals cycle and the game-over dimming in Update.
        planeColor = gamePlane.GetComponent<SpriteRenderer>();
        b = bgOne.GetComponent<SpriteRenderer>();
        bb = bgTwo.GetComponent<SpriteRenderer>();
        bbb = bgThree.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // All input, vertical travel and dashing sit inside this block, so they stop completely
        // once moveSpeed is 0. The pull-back, jerk back, destroyer and combo bar below still run.
        if (moveSpeed != 0)
        {
            // Rolls the next challenge by score band. For example, at score 22 a roll of 3 stays
            // 3, while at score 15 it becomes 1. Every branch sets duration to 0 or more, so the
            // roll happens once per countdown.
            if (duration < 0f)
            {
                if (score < 10)
                {
                    // Below score 10, challenge 20 is always chosen; it gives a gate followed by a
                    // single-block copy.
                    challenge = 20;
                    duration = Random.Range(4f, 7f);
                }
                else if (score >= 10 && score < 30)
                {
                    // The integer overload of Random.Range excludes its maximum, so this yields 1
                    // to 6; below score 20, challenge 3 is replaced by 1.
                    challenge = Random.Range(1, 7);
                    if (score < 20 && challenge == 3)
                    {
                        challenge = 1;
                    }
                    duration = Random.Range(2f, 6f);
                }
                else if (score >= 30 && score < 50)
                {
                    // Players whose best score is under 50 get challenges 2 to 9; the others also
                    // get 10, which replaces the gate with a teleport.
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
                    // Challenge 5 sets duration to 0, so it lasts one gate: duration then reaches
                    // -1 and the next frame rolls again.
                    if (challenge == 5)
                    {
                        duration = 0;
                    }
                }
                else
                {
                    // Challenges 3 to 13 from score 50 on, with 5 turned into 1; challenges 10 and
                    // 11 last one gate, just as 5 does above.
                    challenge = Random.Range(3, 14);
                    duration = Random.Range(3f, 5f);
                    if (challenge == 5)
                    {
                        challenge = 1;
                    }
                    if (challenge == 10 || challenge == 11)
                    {
                        duration = 0;
                    }
                }
            }

            // Because && binds tighter than ||, either the mouse or Space works, each with the
            // same guards. A speed of 0.1 marks the pauses in DelayAtStart and WaitDash, and
            // barrierHitCount 1 marks a barrier pull-back; presses during either are ignored
            // entirely.
            if (Input.GetMouseButtonDown(0) && moveSpeed != 0 && moveSpeed != 0.1f && barrierHitCount != 1 || Input.GetKeyDown(KeyCode.Space) && moveSpeed != 0 && moveSpeed != 0.1f && barrierHitCount != 1)
            {
                // Presses during a dash only add to the buffer; while slowed the buffer is pinned
                // at 1, so no extra dashes chain.
                clickCount += 1;
                if (slow)
                {
                    clickCount = 1;
                }
                // A new dash starts here only from idle; otherwise the press waits in clickCount
                // until the gate code below starts it.
                if (dash == 0)
                {
                    dash = 1;
                    combo += 1;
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
                    // Example: at x 20 the dash targets 24.1, and perviousPos 20 is where a jerk
                    // back returns.
                    perviousPos = transform.position.x;
                    dashPos = transform.position.x + 4.1f;

                    // A count of 4 or more, reached by block hits after a barrier, is cleared at
                    // the next dash start, and the barrier stops being eased.
                    if (barrierHitCount >= 4)
                    {
                        barrierHitCount = 0;
                        barrierObj = null;
                    }

                    // Each combo tier sets the bar length and star size and reuses its effect
                    // object. A new one is instantiated only when the reference is null, for
                    // example after the Barrier handler destroys storeStar. Toggling SetActive off
                    // and on restarts the effect 2 units ahead of the player.
                    if (combo == 1)
                    {
                        comboLength = 0.5f;
                        starScale = new Vector2(0.9f, 0.9f);
                        if (verySmallStarEffect == null)
                        {
                            verySmallStarEffect = Instantiate(anotherVerySmall, transform.position, Quaternion.identity);
                        }
                        verySmallStarEffect.SetActive(false);
                        verySmallStarEffect.transform.position = new Vector2(transform.position.x + 2f, transform.position.y);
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
                        smallStarEffect.transform.position = new Vector2(transform.position.x + 2f, transform.position.y);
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
                        magnetEffect.transform.position = new Vector2(transform.position.x + 2f, transform.position.y);
                        magnetEffect.SetActive(true);
                        storeStar = magnetEffect;
                        comboSpeed = 0f;
                    }
                }
            }

            // Idle travel: the player rotates toward 0 or 180 degrees and moves toward the limit
            // at moveSpeed times 4 units per second, for example 14 units per second at speed 3.5.
            if (dash == 0)
            {
                if (!reached)
                {
                    transform.eulerAngles = new Vector3(0, 0, Mathf.LerpAngle(transform.eulerAngles.z, 0, Time.deltaTime * 10));
                    transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x, lowerLimit), moveSpeed * 4 * Time.deltaTime);
                }
                else
                {
                    transform.eulerAngles = new Vector3(0, 0, Mathf.LerpAngle(transform.eulerAngles.z, 180, Time.deltaTime * 10));
                    transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x, upperLimit), moveSpeed * 4 * Time.deltaTime);
                }

                // Reaching the top ends any chain: combo is read for a super dash before it is
                // zeroed, so the order of these steps matters.
                if (transform.position.y > upperLimit - 0.8f && reached)
                {
                    bounceCount += 1;
                    // A barrier pull-back in progress blocks the super dash even when the chain is
                    // long enough.
                    if (combo == 3 && barrierHitCount != 1)
                    {
                        StartCoroutine(WaitDash());
                        comments.SetActive(true);
                    }
                    else if (combo >= 4 && barrierHitCount != 1)
                    {
                        StartCoroutine(WaitDash());
                        fourComments.SetActive(true);
                        fourCommentsText.text = "冲刺x" + combo;
                    }
                    // Combo was just zeroed, so the bar target is reset to empty on every bounce.
                    combo = 0;
                    if (combo < 3)
                    {
                        comboLength = 0f;
                        starScale = new Vector2(0.8f, 0.8f);
                    }
                    reached = false;
                    if (Retry.soundEffects)
                    {
                        waterDrop.PlayOneShot(hitSide);
                    }
                    // Barrier trace: a hit sets the count to 1 and raises the barrier target by 7.
                    // The next two bounces take it to 2 and then 3, at which point the target
                    // drops by 7 to the original height and the count returns to 0.
                    if (barrierHitCount >= 1)
                    {
                        barrierHitCount += 1;
                    }
                    if (barrierHitCount >= 3)
                    {
                        barrierPosToMove = new Vector2(barrierPosToMove.x, barrierPosToMove.y - 7f);
                        barrierHitCount = 0;
                    }
                }
                // Mirror of the top bounce for the bottom limit; it flips reached to true so the
                // player heads up next.
                if (transform.position.y < lowerLimit + 0.8f && !reached)
                {
                    bounceCount += 1;
                    if (combo == 3 && barrierHitCount != 1)
                    {
                        StartCoroutine(WaitDash());
                        comments.SetActive(true);
                    }
                    else if (combo >= 4 && barrierHitCount != 1)
                    {
                        StartCoroutine(WaitDash());
                        fourComments.SetActive(true);
                        fourCommentsText.text = "冲刺x" + combo;
                    }
                    combo = 0;
                    if (combo < 3)
                    {
                        comboLength = 0f;
                        starScale = new Vector2(0.8f, 0.8f);
                    }
                    reached = true;
                    if (Retry.soundEffects)
                    {
                        waterDrop.PlayOneShot(hitSide);
                    }
                    if (barrierHitCount >= 1)
                    {
                        barrierHitCount += 1;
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
                // Dashing pauses entirely during a barrier pull-back or a jerk back; both of those
                // move the player in the section after this block.
                if (barrierHitCount != 1)
                {
                    if (!jerkBack)
                    {
                        if (dash == 1)
                        {
                            // Example: moveSpeed 4.2 gives 17. Being slowed takes 3 off and two or
                            // more buffered presses take 2 off, leaving 12.
                            if (moveSpeed < 3.9f)
                            {
                                dashSpeed = 15;
                            }
                            else if (moveSpeed < 4f)
                            {
                                dashSpeed = 16;
                            }
                            else
                            {
                                dashSpeed = 17;
                            }
                            if (slow)
                            {
                                dashSpeed -= 3;
                            }
                            if (clickCount == 2)
                            {
                                dashSpeed -= 2;
                            }
                            if (clickCount >= 3)
                            {
                                dashSpeed -= 2;
                            }
                            // Lerp with dashSpeed times deltaTime covers a fixed share of the
                            // remaining distance each frame, about 28 percent at dashSpeed 17 and
                            // 60 frames per second, so the dash decelerates into dashPos.
                            transform.position = Vector2.Lerp(transform.position, new Vector2(dashPos, transform.position.y), dashSpeed * Time.deltaTime);
                            if (!reached)
                            {
                                transform.eulerAngles = new Vector3(0, 0, Mathf.LerpAngle(transform.eulerAngles.z, 90, Time.deltaTime * 40));
                            }
                            else
                            {
                                transform.eulerAngles = new Vector3(0, 0, Mathf.LerpAngle(transform.eulerAngles.z, 90, Time.deltaTime * 40));
                            }
                            // Arrival is accepted within 0.3 of the target. The snap to dashPos
                            // minus 0.1 puts the player exactly 4 units past the start, which
                            // keeps gates spaced 4 apart.
                            if (transform.position.x > dashPos - 0.3f)
                            {
                                transform.position = new Vector2(dashPos - 0.1f, transform.position.y);

                                // Base height for the new gate; later challenge code may clamp or
                                // re-roll it.
                                float randomHeight = Random.Range(-4.8f, 3.8f);

                                // Second gate of challenge 3 sits 2 above the ice block spawned on
                                // the previous gate, then the challenge ends.
                                if (challenge == 3 && ice != null)
                                {
                                    randomHeight = ice.transform.position.y + 2f;
                                    ice = null;
                                    challenge = 0;
                                }

                                // The previous gate now sits 10 ahead and the new one 14 ahead.
                                // Half the time, and only if their heights differ by more than
                                // 0.6, coins go midway between them. Example: heights 2 and -1 put
                                // coins at x+12 and height 0.5.
                                if (obstacles != null)
                                {
                                    int randomToSpawn = Random.Range(0, 2);

                                    if (randomToSpawn == 0)
                                    {
                                        if (Mathf.Abs(obstacles.transform.position.y - randomHeight) > 0.6f)
                                        {
                                            float x = transform.position.x + 12f;
                                            float y = obstacles.transform.position.y + randomHeight;
                                            y /= 2;
                                            Instantiate(coins, new Vector2(x, y), Quaternion.identity);
                                        }
                                    }
                                }
                                // With an ice block pending, the new gate is cloned from that
                                // block under challenge 20, ending the challenge; otherwise it is
                                // cloned from the previous gate, or from prefab if there is none.
                                if (ice != null)
                                {
                                    if (challenge == 20)
                                    {
                                        obstacles = Instantiate(ice, new Vector2(transform.position.x + 14f, randomHeight), Quaternion.identity);
                                        challenge = 0;
                                    }
                                    else if (obstacles != null)
                                    {
                                        obstacles = Instantiate(obstacles, new Vector2(transform.position.x + 14f, randomHeight), Quaternion.identity);
                                    }
                                    else
                                    {
                                        obstacles = Instantiate(prefab, new Vector2(transform.position.x + 14f, randomHeight), Quaternion.identity);
                                    }
                                }

                                // Plain gates reuse pooled objects, while any other challenge gets
                                // a fresh instance, so components added by the challenge branches
                                // below go onto that new object.
                                if (ice == null)
                                {
                                    if (challenge == 0)
                                    {
                                        if (score <= 25)
                                        {
                                            // Takes the first inactive pooled gate. A slot left
                                            // null, for example because a challenge destroyed its
                                            // pooled object, is refilled with a new instance. If
                                            // every slot is active and non-null, no gate is placed
                                            // and obstacles keeps its previous value.
                                            for (int i = 0; i < sixIceBlocks.Count; i++)
                                            {
                                                if (sixIceBlocks[i] != null)
                                                {
                                                    if (!sixIceBlocks[i].activeSelf)
                                                    {
                                                        sixIceBlocks[i].transform.position = new Vector2(transform.position.x + 14f, randomHeight);
                                                        sixIceBlocks[i].SetActive(true);
                                                        obstacles = sixIceBlocks[i];
                                                        obstacles.transform.parent = blockParent;
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    obstacles = Instantiate(prefab, new Vector2(transform.position.x + 14f, randomHeight), Quaternion.identity, blockParent);
                                                    sixIceBlocks[i] = obstacles;
                                                    obstacles.transform.parent = blockParent;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            for (int i = 0; i < sixIceBlocksII.Count; i++)
                                            {
                                                if (sixIceBlocksII[i] != null)
                                                {
                                                    if (!sixIceBlocksII[i].activeSelf)
                                                    {
                                                        sixIceBlocksII[i].transform.position = new Vector2(transform.position.x + 14f, randomHeight);
                                                        sixIceBlocksII[i].SetActive(true);
                                                        obstacles = sixIceBlocksII[i];
                                                        obstacles.transform.parent = blockParent;
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    obstacles = Instantiate(prefab2, new Vector2(transform.position.x + 14f, randomHeight), Quaternion.identity, blockParent);
                                                    sixIceBlocksII[i] = obstacles;
                                                    obstacles.transform.parent = blockParent;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (score <= 25)
                                        {
                                            obstacles = Instantiate(prefab, new Vector2(transform.position.x + 14f, randomHeight), Quaternion.identity, blockParent);
                                        }
                                        else
                                        {
                                            obstacles = Instantiate(prefab2, new Vector2(transform.position.x + 14f, randomHeight), Quaternion.identity, blockParent);
                                        }
                                    }
                                    // During the big-gap power-up, the upper block gets a Lerping
                                    // target 1.5 higher and the lower block one 1.5 lower. The
                                    // Lerping check stops a gate already widened from being pushed
                                    // further.
                                    if (gapBig)
                                    {
                                        GameObject firstBlock = obstacles.transform.GetChild(0).gameObject;
                                        if (firstBlock.GetComponent<Lerping>() == null)
                                        {
                                            firstBlock.AddComponent<Lerping>();
                                            if (firstBlock.transform.localPosition.y > 0)
                                            {
                                                firstBlock.GetComponent<Lerping>().yPos = firstBlock.transform.position.y + 1.5f;
                                            }
                                            else
                                            {
                                                firstBlock.GetComponent<Lerping>().yPos = firstBlock.transform.position.y - 1.5f;
                                            }
                                        }
                                        if (obstacles.transform.childCount == 2)
                                        {
                                            GameObject secBlock = obstacles.transform.GetChild(1).gameObject;
                                            if (secBlock.GetComponent<Lerping>() == null)
                                            {
                                                secBlock.AddComponent<Lerping>();
                                                if (secBlock.transform.localPosition.y < 0)
                                                {
                                                    secBlock.GetComponent<Lerping>().yPos = secBlock.transform.position.y - 1.5f;
                                                }
                                                else
                                                {
                                                    secBlock.GetComponent<Lerping>().yPos = secBlock.transform.position.y + 1.5f;
                                                }
                                            }
                                        }
                                    }
                                }
                                
                                // The collectible left by challenge 1 lifts the new gate to its
                                // own height when it sits higher than the rolled height. It is
                                // destroyed either way.
                                if (extra != null)
                                {
                                    if (extra.transform.position.y > randomHeight)
                                    {
                                        obstacles.transform.position = new Vector2(obstacles.transform.position.x, extra.transform.position.y);
                                        Destroy(extra);
                                    }
                                    else
                                    {
                                        Destroy(extra);
                                    }  
                                }

                                // Before any challenge runs, the pending ice block is raised to at
                                // least the teleport height from challenge 13, then to at least
                                // this gate's height.
                                if (ice != null)
                                {
                                    if (storeIceTeleport != null)
                                    {
                                        float iceTeleportPos = storeIceTeleport.GetComponentInChildren<Teleport>().teleportPos;
                                        if (ice.transform.position.y < iceTeleportPos)
                                        {
                                            ice.transform.position = new Vector2(ice.transform.position.x, iceTeleportPos);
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
                                            // For challenge 2 chained from 12, the height is
                                            // re-rolled between -4.8 and the ice height instead,
                                            // so the barrier spawned below sits at or under the
                                            // block.
                                            randomHeight = Random.Range(-4.8f, ice.transform.position.y);
                                        }
                                        // Challenge 1 chained from 7 leaves a collectible at the
                                        // ice height; the next gate reads it through extra.
                                        if (challenge == 1)
                                        {
                                            extra = Instantiate(toCollect[0], new Vector2(transform.position.x + 14f, ice.transform.position.y), Quaternion.identity);
                                            extra.GetComponent<ToCollectMovements>().duration = 40f;
                                        }
                                        ice = null;
                                    }
                                    else
                                    {
                                        ice = null;
                                    }
                                }

                                //MESSING WITH THE BLOCKS CODE
                                if (challenge == 20)
                                {
                                    if (randomHeight > 1f)
                                    {
                                        randomHeight = 1f;
                                        obstacles.transform.position = new Vector2(obstacles.transform.position.x, randomHeight);
                                    }
                                    ice = Instantiate(obstacles, new Vector2(transform.position.x + 16f, randomHeight), Quaternion.identity);
                                    Destroy(ice.transform.GetChild(1).gameObject);
                                }
                                else if (challenge == 1 || challenge == 7 || challenge == 12)
                                {
                                    if (challenge == 1 && randomHeight > 3f)
                                    {
                                        randomHeight = 3f;
                                        obstacles.transform.position = new Vector2(obstacles.transform.position.x, randomHeight);
                                    }
                                    ice = Instantiate(obstacles, new Vector2(transform.position.x + 16f, randomHeight), Quaternion.identity);
                                    Destroy(ice.transform.GetChild(1).gameObject);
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

                                    // If the destroyed gate came from a pool, its slot becomes
                                    // null and is refilled by the pool search on a later plain
                                    // gate.
                                    Destroy(obstacles.gameObject);
                                    Instantiate(barrier, new Vector2(transform.position.x + 14f, randomHeight), Quaternion.identity);
                                    if (challenge == 8)
                                    {
                                        ice = Instantiate(prefab, new Vector2(transform.position.x + 16f, randomHeight), Quaternion.identity);
                                        Destroy(ice.transform.GetChild(1).gameObject);
                                    }
                                    challenge = 0;
                                }
                                else if (challenge == 3)
                                {
                                    if (randomHeight > 2f && challenge == 3)
                                    {
                                        randomHeight = 2f;
                                        obstacles.transform.position = new Vector2(transform.position.x + 14f, randomHeight);
                                    }
                                    ice = Instantiate(prefab, new Vector2(transform.position.x + 16f, randomHeight), Quaternion.identity);
                                    ice.transform.GetChild(0).position = new Vector2(ice.transform.GetChild(0).position.x, ice.transform.GetChild(0).position.y + 2f);
                                    ice.transform.GetChild(1).position = new Vector2(ice.transform.GetChild(1).position.x, ice.transform.GetChild(1).position.y);
                                }
                                else if (challenge == 4 || challenge == 5)
                                {
                                    obstacles.AddComponent<MovvingIce>();
                                    challenge = 0;
                                }
                                else if (challenge == 6)
                                {
                                    obstacles.AddComponent<SwitchPos>();
                                    obstacles.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.red;
                                    obstacles.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.red;
                                    challenge = 0;
                                }
                                else if (challenge == 9)
                                {
                                    challenge = 0;
                                    Destroy(obstacles.gameObject);
                                    Instantiate(challengeNine, new Vector2(transform.position.x + 14f, -3f), Quaternion.identity);
                                }
                                else if (challenge == 10)
                                {
                                    Destroy(obstacles.gameObject);
                                    Instantiate(iceTeleport, new Vector2(transform.position.x + 14f, randomHeight), Quaternion.identity);
                                    challenge = 0;
                                }
                                else if (challenge == 13)
                                {
                                    ice = Instantiate(prefab, new Vector2(transform.position.x + 16f, randomHeight), Quaternion.identity);
                                    Destroy(ice.transform.GetChild(1).gameObject);
                                    storeIceTeleport = Instantiate(iceTeleport, new Vector2(transform.position.x + 14f, randomHeight), Quaternion.identity);
                                    Destroy(obstacles.gameObject);
                                    challenge = 0;
                                }
                                else if (challenge == 11)
                                {
                                    Instantiate(waste, new Vector2(transform.position.x + 14f, randomHeight), Quaternion.identity);
                                    challenge = 0;
                                }

                                // Values 12 to 14 out of 0 to 14 give a 3 in 15 chance per gate of
                                // a bonus pickup 8 ahead.
                                int randomSpawning = Random.Range(0, 15);
                                if (randomSpawning > 11)
                                {
                                    randomHeight = Random.Range(-4.3f, 4.1f);
                                    Instantiate(toCollectPrefab, new Vector2(transform.position.x + 8f, randomHeight), Quaternion.identity);
                                }

                                // A roll of index 0 is re-rolled once, so with n items index 0
                                // comes up with probability 1 in n squared. For four items that is
                                // 1/16 for index 0 and 5/16 for each of the others.
                                if (spawn)
                                {
                                    randomHeight = Random.Range(-4.3f, 4.1f);
                                    int randomToSpawn = Random.Range(0, toCollect.Count);
                                    if (randomToSpawn == 0)
                                    {
                                        randomToSpawn = Random.Range(0, toCollect.Count);
                                    }
                                    Instantiate(toCollect[randomToSpawn], new Vector2(transform.position.x + 8f, randomHeight), Quaternion.identity);
                                    spawn = false;
                                }

                                // Gate bookkeeping: the challenge countdown, score and score label
                                // advance once per finished dash.
                                bounceCount = 0;
                                duration -= 1f;
                                score += 1;
                                showScore.text = " " + score;

                                // The progress icon moves right by 0.28 per gate while its local y
                                // stays under 6.5; after that the small destroyer marker moves
                                // left by 0.25 instead.
                                if (smallIcon.localPosition.y < 6.5f)
                                {
                                    smallIcon.position = new Vector2(smallIcon.position.x + 0.28f, smallIcon.position.y);
                                }
                                else
                                {
                                    smallDestroyer.position = new Vector2(smallDestroyer.position.x - 0.25f, smallDestroyer.position.y);
                                }

                                // Pulling more than 22.6 ahead of the destroyer switches it to
                                // 0.3-second steps 1.3 times longer; DestroyerMovement undoes this
                                // when the gap closes.
                                if (transform.position.x - destroyer.position.x > 22.6f && !inScreen)
                                {
                                    inScreen = true;
                                    storeDestroyerMoveInterval = destroyerMoveInterval;
                                    destroyerMoveInterval = 0.3f;
                                    destroyerIncrease = destroyerIncrease * 1.3f;
                                }

                                bgIntervals += 1;
                                gateCount += 1;
                                // An interval equal to 0.3 means inScreen is active, so the saved
                                // interval is shortened instead. Each step takes 0.07 off while
                                // above 0.55; from 1.0 that ends at about 0.51.
                                if (gateCount >= 10)
                                {
                                    if (destroyerMoveInterval == 0.3f)
                                    {
                                        if (storeDestroyerMoveInterval > 0.55f)
                                        {
                                            storeDestroyerMoveInterval -= 0.07f;
                                        }
                                    }
                                    else
                                    {
                                        if (destroyerMoveInterval > 0.55f)
                                        {
                                            destroyerMoveInterval -= 0.07f;
                                        }
                                    }
                                    gateCount = 0;
                                    // Speed rises by 0.1 per 10 gates up to 4.1, then by 0.05 up
                                    // to 4.6. For example, 3.5 reaches about 4.1 after 60 gates.
                                    if (moveSpeed < 4.1f)
                                    {
                                        moveSpeed += 0.1f;
                                    }
                                    else if (moveSpeed < 4.6f)
                                    {
                                        moveSpeed += 0.05f;
                                    }
                                }
                                // Consumes one buffered press. If more remain, the next dash
                                // starts here straight from the snapped position, with the same
                                // combo tiers as a fresh press.
                                clickCount -= 1;
                                if (clickCount == 0)
                                {
                                    dash = 0;
                                }
                                else
                                {
                                    combo += 1;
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
                                        if (verySmallStarEffect == null)
                                        {
                                            verySmallStarEffect = Instantiate(anotherVerySmall, transform.position, Quaternion.identity);
                                        }
                                        verySmallStarEffect.SetActive(false);
                                        verySmallStarEffect.transform.position = new Vector2(transform.position.x + 2f, transform.position.y);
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
                                        smallStarEffect.transform.position = new Vector2(transform.position.x + 2f, transform.position.y);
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
                                        magnetEffect.transform.position = new Vector2(transform.position.x + 2f, transform.position.y);
                                        magnetEffect.SetActive(true);
                                        storeStar = magnetEffect;
                                        comboSpeed = 0f;
                                    }
                                }
                            }
                            
                        }
                    }
                }
            }
        }
        // Barrier pull-back eases the player to the dash's start x, since dashPos minus 4.1 equals
        // it. On arrival within 0.5 the chain, buffer and dash are cleared.
        if (posForBarrier != 0 && barrierHitCount == 1)
        {
            transform.position = Vector2.Lerp(transform.position, new Vector2(posForBarrier, transform.position.y), Time.deltaTime * 10f);
            if (transform.position.x < posForBarrier + 0.5f)
            {
                dash = 0;
                transform.position = new Vector2(posForBarrier, transform.position.y);
                combo = 0;
                posForBarrier = 0;
                clickCount = 0;
            }
        }
        // The barrier keeps being eased toward its target after barrierHitCount resets, and stops
        // only once the next dash start clears barrierObj.
        if (barrierObj != null)
        {
            barrierObj.position = Vector2.Lerp(barrierObj.position, barrierPosToMove, 5f * 2 * Time.deltaTime);
        }
        // Jerk back eases the player to perviousPos at rate 4, then snaps within 0.1 and clears
        // all dash and combo state.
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
                combo = 0;
            }
        }
        // Snaps the destroyer within 0.05 of its target, so the Lerp does not creep forever.
        if (destroyer != null)
        {
            if (Mathf.Abs(destroyerPos - destroyer.position.x) > 0.05f)
            {
                destroyer.position = Vector2.Lerp(destroyer.position, new Vector2(destroyerPos, destroyer.position.y), 10 * Time.deltaTime);
            }
            else
            {
                destroyer.position = new Vector2(destroyerPos, destroyer.position.y);
            }
        }

        // A growing bar eases in at rate 15 with the drain speed held at 0. A shrinking bar moves
        // at the accelerating comboSpeed. The star scale follows starScale either way.
        if (comboBar != null)
        {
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
                    comboSpeed += Time.deltaTime * 1f;
                    star.localScale = Vector2.Lerp(star.localScale, starScale, 10 * Time.deltaTime);
                    comboBar.localScale = Vector2.MoveTowards(comboBar.localScale, new Vector2(comboLength, comboBar.localScale.y), comboSpeed * Time.deltaTime);
                }
            }
            else
            {
                comboBar.localScale = new Vector2(comboLength, comboBar.localScale.y);
            }
        }


        // Background cycle by bgIntervals: from 31 to 59 the first layer fades out, from 61 the
        // second follows, above 90 the first fades back in, and above 100 the counter wraps to 10.
        if (bgIntervals > 30 && bgIntervals < 60)
        {
            if (b.color.a != 0)
            {
                b.color = Color.Lerp(b.color, new Color(255f, 255f, 255f, 0f), Time.deltaTime);
            }
        }
        if (bgIntervals > 60)
        {
            if (bb.color.a != 0)
            {
                bb.color = Color.Lerp(bb.color, new Color(255f, 255f, 255f, 0f), Time.deltaTime);
            }
        }
        if (bgIntervals > 90)
        {
            if (b.color.a != 1f)
            {
                b.color = Color.Lerp(b.color, new Color(255f, 255f, 255f, 1f), Time.deltaTime);
            }
        }
        if (bgIntervals > 100)
        {
            bgIntervals = 10;
        }
        // Early in the cycle, once the first layer is fully opaque again, the other two layers are
        // reset to opaque at once.
        if (bgIntervals <= 30)
        {
            if (b.color.a == 1f)
            {
                if (bb.color.a != 1f)
                {
                    bb.color = new Color(255f, 255f, 255f, 1f);
                }
                if (bbb.color.a != 1f)
                {
                    bbb.color = new Color(255f, 255f, 255f, 1f);
                }
            }
        }

        // MissingHealth sets combo to 100 after a fatal hit. From then on, every frame shows the
        // end texts and play button and dims the play plane's alpha toward 0.5.
        if (combo == 100)
        {
            moveSpeed = 0;
            texts.SetActive(true);
            playButton.SetActive(true);
            textToDsiable.SetActive(false);
            planeColor.color = Color.Lerp(planeColor.color, new Color(planeColor.color.r, planeColor.color.g, planeColor.color.b, 0.5f), Time.deltaTime * 5f);
        }

        // A death mid-dash stored x minus 1.5 in duration, so the player slides back 1.5 units at
        // 7 units per second.
        if (moveSpeed == 0)
        {
            if (dash == 1)
            {
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(duration, transform.position.y), Time.deltaTime * 7f);
            }
        }
    }

    /// <summary>
    /// Handles pickups and collisions by tag. Nothing here runs once moveSpeed is 0, though the 0.1
    /// pause speed still counts as moving.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (moveSpeed != 0)
        {
            // Pickup worth 5 coins; handing it the coin icon transform lets ToCollectMovements act
            // on it rather than destroying it here.
            if (col.transform.tag == "ToCollect")
            {
                coinCount += 5;
                showCoins.text = "" + coinCount;
                col.GetComponent<ToCollectMovements>().coin = coinImage.transform;
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(hitSide);
                }
            }
            if (col.transform.tag == "Coins")
            {
                // Plays the first free pooled coin effect at the coin's position; when all are
                // busy the coin is still counted.
                for (int i = 0; i < eightCoinEffects.Count; i++)
                {
                    if (eightCoinEffects[i] != null)
                    {
                        if (!eightCoinEffects[i].activeSelf)
                        {
                            eightCoinEffects[i].transform.position = col.transform.position;
                            eightCoinEffects[i].SetActive(true);
                            break;
                        }
                    }
                }
                coinCount += 1;
                showCoins.text = "" + coinCount;
                Destroy(col.gameObject);
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(ding);
                }
            }
            // Restores the second health icon and full health if it is missing; at full health the
            // pickup pays 10 coins instead.
            if (col.transform.tag == "ExtraHealth")
            {
                if (!secHealth.activeSelf)
                {
                    secHealth.SetActive(true);
                    health = 2;
                    col.GetComponent<ToCollectMovements>().secHealth = secHealth.transform;
                }
                else
                {
                    coinCount += 10;
                    showCoins.text = "" + coinCount;
                    col.GetComponent<ToCollectMovements>().coin = coinImage.transform;
                }
                Instantiate(lifeEffect, transform.position, Quaternion.identity);
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(thirdDrop);
                }
            }
            // A Dash pickup starts the same super dash as a three-dash chain, without needing a
            // combo.
            if (col.transform.tag == "Dash")
            {
                Destroy(col.gameObject);
                StartCoroutine(WaitDash());
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(thirdDrop);
                }
            }
            if (col.transform.tag == "BigGap")
            {
                Destroy(col.gameObject);
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(thirdDrop);
                }
                // A second BigGap during the 7 seconds is consumed but does not restart or extend
                // the timer.
                if (gapBig == false)
                {
                    StartCoroutine(DisableBigGap());
                }
            }
            if (col.transform.tag == "Magnet")
            {
                Destroy(col.gameObject);
                if (Retry.soundEffects)
                {
                    waterDrop.PlayOneShot(thirdDrop);
                }
                // The magnet is parented to the player, so it follows the player's movement.
                GameObject a = Instantiate(magnet, transform.position, Quaternion.identity);
                a.transform.parent = transform;
            }
            // Any block hit drops the combo bar toward empty with its drain speed preset to 1, and
            // hides the current star.
            if (col.transform.tag == "IceBlock")
            {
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
                // Checked before the two-health case, so a hit at health 2 only drops to 1; in the
                // other order a single hit would kill.
                if (moveSpeed != 0 && health == 1)
                {
                    health = 0;
                    referMoveSpeed = 0;
                    firstHealth.SetActive(false);
                    if (dash == 1)
                    {
                        // Duration is no longer needed for challenges after death, so it is reused
                        // as the slide-back target x read at the end of Update.
                        duration = transform.position.x - 1.5f;
                    }
                    else
                    {
                        duration = 0f;
                    }
                    moveSpeed = 0f;
                    // Saves the best score and adds this run's coins to the TotalCoins pref before
                    // the end screen shows.
                    if (score > PlayerPrefs.GetInt("Highscore"))
                    {
                        PlayerPrefs.SetInt("Highscore", score);
                    }
                    showScore2.text = " " + score;
                    showHighest2.text = "最佳：" + PlayerPrefs.GetInt("Highscore");
                    showCoins2.text = "硬币：" + coinCount;
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + coinCount);

                    // The bonus is the super dash count times 10 when above 2, otherwise times 5:
                    // 3 gives 30 coins and 2 gives 10. It is added to TotalCoins here, and
                    // CoinIncrease only animates the on-screen count.
                    if (superDashCount != 0)
                    {
                        gateCount = superDashCount;
                        if (superDashCount > 2)
                        {
                            superDashCount = superDashCount * 10;
                        }
                        else
                        {
                            superDashCount = superDashCount * 5;
                        }
                        superDash.text = "超级冲刺x" + gateCount;
                        bonusText.text = " (Bonus " + superDashCount + " coins)";
                        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + superDashCount);
                        StartCoroutine(CoinIncrease());
                    }

                    StartCoroutine(MissingHealth());
                    // The destroyer's current wait is unaffected, but its next step waits 100
                    // seconds.
                    destroyerMoveInterval = 100f;
                }
                // At health 2 the hit costs one life. Mid-dash the player is pushed back to the
                // dash start; otherwise travel reverses direction.
                if (health > 1)
                {
                    combo = 0;
                    health -= 1;
                    secHealth.SetActive(false);
                    if (dash == 1)
                    {
                        jerkBack = true;
                    }
                    else
                    {
                        reached = !reached;
                    }
                    StartCoroutine(MissingHealth());
                }
                // During a barrier sequence, block hits also advance the count toward the 3 that
                // lowers the barrier or the 4 that clears it.
                if (barrierHitCount >= 1)
                {
                    barrierHitCount += 1;
                }
            }
            if (col.transform.tag == "Barrier")
            {
                // Equals the dash's start x, because dashPos is start plus 4.1; for example, a
                // start at 20 gives 24.1 minus 4.1.
                posForBarrier = dashPos - 0.1f - 4;
                barrierHitCount = 1;
                barrierPosToMove = new Vector2(col.transform.position.x, col.transform.position.y + 7f);
                barrierObj = col.transform;
                // Destroying the star nulls the reference held in the matching effect field, so
                // that tier instantiates a new one on its next use.
                Destroy(storeStar);
                combo = 0;

                comboLength = 0f;
                comboSpeed = 1f;
            }
            // The matching OnTriggerExit2D and WaitDash each add the 0.5 back, and clear slow so
            // it is not restored twice.
            if (col.transform.tag == "WasteProduct")
            {
                slow = true;
                moveSpeed -= 0.5f;
            }
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.transform.tag == "WasteProduct" && slow)
        {
            slow = false;
            moveSpeed += 0.5f;
        }
    }

    /// <summary>
    /// Super dash: the player is held at 0.1 speed, which also blocks input, for 0.4 seconds before
    /// ComboExe jumps ahead, then for 0.2 more before the saved speed returns. If a combo comment
    /// is showing, a firework plays for 1 second and the comment is hidden.
    /// </summary>
    IEnumerator WaitDash()
    {
        if (moveSpeed != 0)
        {
            dash = 0;
            // Undoes the waste slow-down before saving the speed, so the jump does not keep the
            // reduced speed.
            if (slow)
            {
                moveSpeed += 0.5f;
                slow = false;
            }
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

            if (comments.activeSelf || fourComments.activeSelf)
            {
                firework.SetActive(true);
                yield return new WaitForSeconds(1f);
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
        }
    }

    /// <summary>
    /// Moves the player 20 units forward, counting from the dash's snapped end point if a dash is
    /// running. It then awards 5 points and fills the gap with four new gates at +2, +6, +10 and
    /// +14 under blockParent.
    /// </summary>
    void ComboExe()
    {
        if (moveSpeed != 0)
        {
            if (Retry.soundEffects)
            {
                waterDrop.PlayOneShot(zap);
            }
            if (dash == 0)
            {
                transform.position = new Vector2(transform.position.x + 20f, transform.position.y);
            }
            else
            {
                transform.position = new Vector2(dashPos - 0.1f + 20f, transform.position.y);
            }


            bgIntervals += 5;
            score += 5;
            showScore.text = " " + score;
            superDashCount += 1;
            comboSpeed = 1f;
            dash = 0;
            clickCount = 0;
            // Below score 30 the four gates use prefab. From 30 the first three use prefab2 and
            // the last uses prefab.
            if (score < 30)
            {
                float randomHeight = Random.Range(-4.8f, 3.8f);
                Instantiate(prefab, new Vector2(transform.position.x + 2f, randomHeight), Quaternion.identity, blockParent);
                randomHeight = Random.Range(-4.8f, 3.8f);
                Instantiate(prefab, new Vector2(transform.position.x + 6f, randomHeight), Quaternion.identity, blockParent);
                randomHeight = Random.Range(-4.8f, 3.8f);
                Instantiate(prefab, new Vector2(transform.position.x + 10f, randomHeight), Quaternion.identity, blockParent);
                randomHeight = Random.Range(-4.8f, 3.8f);
                Instantiate(prefab, new Vector2(transform.position.x + 14f, randomHeight), Quaternion.identity, blockParent);
            }
            else
            {
                float randomHeight = Random.Range(-4.8f, 3.8f);
                Instantiate(prefab2, new Vector2(transform.position.x + 2f, randomHeight), Quaternion.identity, blockParent);
                randomHeight = Random.Range(-4.8f, 3.8f);
                Instantiate(prefab2, new Vector2(transform.position.x + 6f, randomHeight), Quaternion.identity, blockParent);
                randomHeight = Random.Range(-4.8f, 3.8f);
                Instantiate(prefab2, new Vector2(transform.position.x + 10f, randomHeight), Quaternion.identity, blockParent);
                randomHeight = Random.Range(-4.8f, 3.8f);
                Instantiate(prefab, new Vector2(transform.position.x + 14f, randomHeight), Quaternion.identity, blockParent);
            }
            // While the big-gap power-up is active, every gate under blockParent is widened,
            // including the four just spawned, skipping blocks that already have Lerping.
            if (gapBig)
            {
                for (int i = 0; i < blockParent.transform.childCount; i++)
                {
                    GameObject currentBlock = blockParent.transform.GetChild(i).gameObject;
                    GameObject firstBlock = currentBlock.transform.GetChild(0).gameObject;
                    if (firstBlock.GetComponent<Lerping>() == null)
                    {
                        firstBlock.AddComponent<Lerping>();
                        if (firstBlock.transform.localPosition.y > 0)
                        {
                            firstBlock.GetComponent<Lerping>().yPos = firstBlock.transform.position.y + 1.5f;
                        }
                        else
                        {
                            firstBlock.GetComponent<Lerping>().yPos = firstBlock.transform.position.y - 1.5f;
                        }
                    }
                    if (currentBlock.transform.childCount == 2)
                    {
                        GameObject secBlock = currentBlock.transform.GetChild(1).gameObject;
                        if (secBlock.GetComponent<Lerping>() == null)
                        {
                            secBlock.AddComponent<Lerping>();
                            if (secBlock.transform.localPosition.y < 0)
                            {
                                secBlock.GetComponent<Lerping>().yPos = secBlock.transform.position.y - 1.5f;
                            }
                            else
                            {
                                secBlock.GetComponent<Lerping>().yPos = secBlock.transform.position.y + 1.5f;
                            }
                        }
                    }
                }
            }
            // The super dash moves the progress markers by 0.95 instead of the 0.28 or 0.25 used
            // per gate.
            if (smallIcon.localPosition.y < 6.5f)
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
    /// Flashes the player between the first collectible's color and white three times over 0.5
    /// seconds. If health is 0 by then, it swaps in the dead sprite, removes the Animator and sets
    /// combo to 100 for Update's end screen.
    /// </summary>
    IEnumerator MissingHealth()
    {
        Color toColor = toCollect[0].GetComponentInChildren<SpriteRenderer>().color;
        SpriteRenderer myColor = transform.GetComponent<SpriteRenderer>();
        myColor.color = toColor;
        yield return new WaitForSeconds(0.1f);
        myColor.color = Color.white;
        yield return new WaitForSeconds(0.1f);
        myColor.color = toColor;
        yield return new WaitForSeconds(0.1f);
        myColor.color = Color.white;
        yield return new WaitForSeconds(0.1f);
        myColor.color = toColor;
        yield return new WaitForSeconds(0.1f);
        myColor.color = Color.white;
        if (health == 0)
        {
            if (dead != null)
            {
                transform.GetComponent<SpriteRenderer>().sprite = dead;
                Destroy(gameObject.GetComponent<Animator>());
            }
            combo = 100;
        }
    }

    /// <summary>
    /// Re-arms itself forever, waiting 10 to 19 whole seconds each time, because the integer
    /// overload excludes 20.
    /// </summary>
    IEnumerator SpawnSpecialSquid()
    {
        float intervals = Random.Range(10, 20);
        yield return new WaitForSeconds(intervals);
        spawn = true;
        StartCoroutine(SpawnSpecialSquid());
    }

    /// <summary>
    /// Widens every gate already under blockParent and keeps gapBig set for 7 seconds so new gates
    /// are widened too. Blocks keep their Lerping after the timer ends.
    /// </summary>
    IEnumerator DisableBigGap()
    {
        Instantiate(starEffect, transform.position, Quaternion.identity);
        gapBig = true;
        for (int i = 0; i < blockParent.transform.childCount; i++)
        {
            GameObject currentBlock = blockParent.transform.GetChild(i).gameObject;
            GameObject firstBlock = currentBlock.transform.GetChild(0).gameObject;
            if (firstBlock.GetComponent<Lerping>() == null)
            {
                firstBlock.AddComponent<Lerping>();
                if (firstBlock.transform.localPosition.y > 0)
                {
                    firstBlock.GetComponent<Lerping>().yPos = firstBlock.transform.position.y + 1.5f;
                }
                else
                {
                    firstBlock.GetComponent<Lerping>().yPos = firstBlock.transform.position.y - 1.5f;
                }
            }
            if (currentBlock.transform.childCount == 2)
            {
                GameObject secBlock = currentBlock.transform.GetChild(1).gameObject;
                if (secBlock.GetComponent<Lerping>() == null)
                {
                    secBlock.AddComponent<Lerping>();
                    if (secBlock.transform.localPosition.y < 0)
                    {
                        secBlock.GetComponent<Lerping>().yPos = secBlock.transform.position.y - 1.5f;
                    } else
                    {
                        secBlock.GetComponent<Lerping>().yPos = secBlock.transform.position.y + 1.5f;
                    }
                }
            }
        }
        yield return new WaitForSeconds(7f);
        gapBig = false;
    }

    /// <summary>
    /// Waits half a second only when outOfControl is set and the player is moving, and changes no
    /// state.
    /// </summary>
    IEnumerator OutOfControl()
    {
        if (outOfControl)
        {
            if (moveSpeed != 0)
            {
                yield return new WaitForSeconds(0.5f);
            }
        }
    }

    /// <summary>
    /// Blinks the warning object three times at 0.1-second steps and leaves it visible.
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
    /// Holds the player at the 0.1 pause speed for the given seconds, which also blocks dash input,
    /// then restores the speed saved at entry.
    /// </summary>
    IEnumerator DelayAtStart(float wait)
    {
        float setMoveSpeed = moveSpeed;
        moveSpeed = 0.1f;
        yield return new WaitForSeconds(wait);
        moveSpeed = setMoveSpeed;
    }

    /// <summary>
    /// One destroyer step per call. It first leaves the faster mode if the lead has fallen below
    /// 22.6, then waits the current interval and sets the target to the destroyer's actual x plus
    /// destroyerIncrease. Because the target is measured from the actual position, a step can fall
    /// short if the eased movement has not caught up.
    /// </summary>
    IEnumerator DestroyerMovement()
    {
        if (transform.position.x - destroyer.position.x < 22.6f && inScreen)
        {
            destroyerMoveInterval = storeDestroyerMoveInterval;
            inScreen = false;
            destroyerIncrease = destroyerIncrease / 1.3f;
        }
        if (inScreen)
        {
            smallDestroyer.position = new Vector2(smallDestroyer.position.x + 0.04f, smallDestroyer.position.y);
        }
        yield return new WaitForSeconds(destroyerMoveInterval);
        destroyerPos = destroyer.position.x + destroyerIncrease;
        smallDestroyer.position = new Vector2(smallDestroyer.position.x + 0.1f, smallDestroyer.position.y);
        StartCoroutine(DestroyerMovement());
    }

    /// <summary>
    /// After 0.7 seconds, counts the coin label up by one every 0.05 seconds for the bonus amount;
    /// a 30-coin bonus takes 1.5 seconds.
    /// </summary>
    IEnumerator CoinIncrease()
    {
        yield return new WaitForSeconds(0.7f);
        for (int i = 0; i < superDashCount; i++)
        {
            yield return new WaitForSeconds(0.05f);
            coinCount += 1;
            showCoins2.text = "硬币：" + coinCount;
        }
    }
}
