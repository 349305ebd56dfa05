/*
 * Opens a reward present and counts coins into the total. The first click starts the present
 * animation and the Delay coroutine. Delay pays Movement.rewardAmount into the "TotalCoins"
 * preference at once, then counts the on-screen label up. A click after the 0.5 second unlock
 * closes the reward, provided a camera is assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClickForReward : MonoBehaviour
{
    public GameObject particles;
    public Transform present;
    public GameObject text;
    public int clickCount;
    /// <summary>
    /// Holds the camera's size from before the reward, so that it can be restored on close.
    /// </summary>
    public float camSize;
    public GameObject textToEnable;
    public GameObject playButton;
    public Movement movement;
    public GameObject bg;
    public int reward;
    public bool enableClick;
    public Text totalCoins;
    public GameObject cam;
    public GameObject firework;
    public AudioClip clipp;
    public AudioSource au;
    public bool oneSound;
    // Start is called before the first frame update
    void Start()
    {
        if (cam != null)
        {
            camSize = cam.GetComponent<Camera>().orthographicSize;
            // The reward is shown at orthographic size 5 whatever the scene's zoom was.
            cam.GetComponent<Camera>().orthographicSize = 5;
        } 
        totalCoins.text = "硬币总数：" + PlayerPrefs.GetInt("TotalCoins");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Both conditions must hold: Delay sets enableClick 0.5 seconds after the first click.
            if (clickCount == 1 && enableClick == true)
            {
                if (cam != null)
                {
                    cam.GetComponent<Camera>().orthographicSize = camSize;
                    movement.texts.SetActive(true);
                    movement.playButton.SetActive(true);
                    bg.transform.parent = null;
                    // The background is detached before fading, so destroying this reward's parent
                    // does not take it along. It is then destroyed one second later.
                    bg.GetComponent<FadeIn>().fadeOut = true;
                    Destroy(bg, 1f);
                    // Clearing this flag lets Retry's Escape handler act again.
                    Preloader.receivingReward = false;
                    Destroy(transform.parent.gameObject);
                    oneSound = false;
                }
            }
            else
            {
                // oneSound makes the opening run once, so clicks during the first 0.5 seconds do
                // not restart Delay.
                if (oneSound == false)
                {
                  oneSound = true;
                  present.GetComponent<Animator>().enabled = true;
                  particles.SetActive(true);
                  StartCoroutine(Delay());
                  clickCount = 1;
                  enableClick = false;
                }
            }
        }
        
    }
    IEnumerator Delay()
    {
       transform.GetComponent<AudioSource>().PlayOneShot(clipp);
       yield return new WaitForSeconds(0.5f);
       enableClick = true;
       yield return new WaitForSeconds(0.9f);
       if (cam != null)
       {
           text.SetActive(true);
       }
       transform.GetComponent<AudioSource>().Play();
        transform.GetComponent<AudioSource>().volume = 0.4f;
        au.Play();
        firework.SetActive(true);
       float duration = 0.1f;
       // The label rises 10 coins every 0.1 seconds. For example, a rewardAmount of 100 gives 10
       // steps over 1 second. The saved total already includes the full amount before the first
       // step.
       int amount = Movement.rewardAmount / 10;
       // The starting value is read before the save, so the label counts up from the old total.
       int coinCount = PlayerPrefs.GetInt("TotalCoins");
       PlayerPrefs.SetInt("TotalCoins", (PlayerPrefs.GetInt("TotalCoins") + Movement.rewardAmount));
       for (int i = 0; i < amount; i++)
       {
           yield return new WaitForSeconds(duration);
           coinCount += 10;
           totalCoins.text = "硬币总数：" + coinCount;
           // Mutes the looping count sound one step before the last. If there are fewer than 2
           // steps this never fires, and the mute after the loop covers it.
           if (i == amount-2)
           {
               transform.GetComponent<AudioSource>().mute = true;
           }
       }
        // The fireworks stay on 1.6 seconds after counting ends.
        yield return new WaitForSeconds(1.6f);
        firework.SetActive(false);
        transform.GetComponent<AudioSource>().mute = true;
       
    }
}
