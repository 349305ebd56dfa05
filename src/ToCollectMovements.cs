/*
 * Moves a collectible or squid to the right in dashes of 4 units, separated by random pauses. Once
 * secHealth or coin is set, it is pulled toward that target instead and pays coins into
 * Movement.coinCount on arrival. The static isMoving flag is shared by every instance: each Start
 * sets it true, and while it is false Update stops all motion and coroutines. Die is started in
 * Start and is cut short by StopAllCoroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ToCollectMovements : MonoBehaviour
{
    /// <summary>
    /// Countdown to the next dash. Starting at 3, the first dash comes 3 seconds after spawn.
    /// </summary>
    public float duration = 3f;
    public float dashPos;
    public Transform secHealth;
    public Transform coin;
    public float min;
    public float max;
    public static bool isMoving;
    public bool isLerping;
    /// <summary>
    /// When set, Die is never started, and this component removes itself once local x passes 48.
    /// </summary>
    public bool disableDie;
    public Text coinText;
    /// <summary>
    /// 0 marks an ordinary object with a timed Die. 1 sets pauses of 1.3 to 2.5 seconds. Any
    /// non-zero value counts a dash into Movement.storeSquidDistance.
    /// </summary>
    public int freeSquid;
    // Start is called before the first frame update
    void Start()
    {
        dashPos = transform.position.x;
        if (disableDie == false)
        {
            if (freeSquid == 0)
            {
              StartCoroutine(Die());
            }
        }
        isMoving = true;
        if (freeSquid == 1)
        {
            max = 2.5f;
            min = 1.3f;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if (isMoving)
        {
          if (duration < 0)
          {
            // The dash target is fixed at the moment of the dash, 4 units right of the current x.
            // The Lerp below eases toward it.
            dashPos = transform.position.x + 4;
            duration = Random.Range(min, max);
            if (transform.GetComponent<Lerping>() != null)
            {
                // An object carrying a Lerping component waits 100 seconds between dashes, so
                // dashes are effectively off while it is attached.
                duration = 100;
            }
            if (freeSquid != 0)
            {
                Movement.storeSquidDistance += 1;
            }
          }
          else
          {
            duration -= Time.deltaTime;
          }
          if (secHealth == null && coin == null && isLerping == false)
          {
            transform.position = Vector2.Lerp(transform.position, new Vector2(dashPos, transform.position.y), Time.deltaTime * 3f);
          }
          else if (secHealth != null && Movement.health >= 1)
          {
              if (isLerping)
              {
                // The Lerping component is removed first, so the homing here is the only motion.
                Destroy(transform.GetComponent<Lerping>());
                isLerping = false;
              }
              Vector2 pos = secHealth.position;
              transform.position = Vector2.Lerp(transform.position, pos, Time.deltaTime * 5f);
              if (Mathf.Abs(transform.position.x - pos.x) < 0.3f)
              {
                  // Arrival is within 0.3 on x. The object is destroyed and worth 100 coins, while
                  // the coin path pays 5 and only deactivates.
                  Destroy(gameObject);
                  Movement.coinCount += 100;
                  if (coinText != null)
                  {
                    coinText.text = Movement.coinCount.ToString();
                  }
              }
          }
          else if (coin != null)
          {
              if (isLerping)
              {
                Destroy(transform.GetComponent<Lerping>());
                isLerping = false;
              }
              transform.position = Vector2.Lerp(transform.position, coin.position, Time.deltaTime * 5f);
              if (Mathf.Abs(transform.position.x - coin.position.x) < 0.2f)
              {
                  Movement.coinCount += 5;
                  if (coinText != null)
                  {
                      coinText.text = Movement.coinCount.ToString();
                  }
                  gameObject.SetActive(false);
              }
          }
        }
        else
        {
            // Stopping all coroutines also cancels a pending Die, so paused objects never blink
            // out.
            StopAllCoroutines();
        }
        if (disableDie)
        {
            if (transform.localPosition.x > 48)
            {
                // Destroys this component only, and the game object stays.
                Destroy(this);
            }
        }
    }
    /// <summary>
    /// After 14 seconds the child animator stops. The sprite blinks off and on three times at 0.1
    /// second intervals, then the object is deactivated, 14.6 seconds after Die starts.
    /// </summary>
    IEnumerator Die()
    {   
        WaitForSeconds delay = new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(14);
        transform.GetComponentInChildren<Animator>().enabled = false;
        SpriteRenderer color = transform.GetComponentInChildren<SpriteRenderer>();
        color.enabled = false;
        yield return delay;
        color.enabled = true;
        yield return delay;
        color.enabled = false;
        yield return delay;
        color.enabled = true;
        yield return delay;
        color.enabled = false;
        yield return delay;
        color.enabled = true;
        yield return delay;
        gameObject.SetActive(false);
    }
}
