/*
 * Runs a ten-minute boost countdown that lasts across scene reloads. Collecting the boost saves
 * the current time under LastAppear, Start reads it back while boosted, and Update shows the time
 * left until it runs out.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
public class CoinBoost : MonoBehaviour
{
    public static bool boosted;
    public static bool collected;
    ulong storeTime = new ulong();
    public Text timerText;
    float totalSec;
    float boostEnds = 10 * 60;
    float secLeft;
    // Start is called before the first frame update
    void Start()
    {
        if(collected)
        {
            PlayerPrefs.SetString("LastAppear", DateTime.Now.Ticks.ToString());
            collected = false;
            boosted = true;
        }
        if(boosted)
        {
            storeTime = ulong.Parse(PlayerPrefs.GetString("LastAppear"));          
        }
        else
        {         
            Destroy(this);
        }
    }

    // Update is called once per frame
    void Update()
    {    
        if(boosted)
        {
            DateTime beginTime = DateTime.Now;
            // Elapsed ticks are divided by ticks per second. For example, 125 seconds gone leaves
            // 475, which is shown as 0h 07m 55s.
            ulong diff = (ulong)beginTime.Ticks - storeTime;
            ulong sec = diff / TimeSpan.TicksPerSecond;
            totalSec = sec;
            secLeft = boostEnds - totalSec;
            string removeNumber = "";
            removeNumber += ((int)secLeft / 3600).ToString() + "h ";
            secLeft -= (int)secLeft / 3600 * 3600;
            removeNumber += ((int)secLeft / 60).ToString("00") + "m ";
            removeNumber += ((int)secLeft % 60).ToString("00") + "s ";
            timerText.text = removeNumber;
            // When the time is up, the static flag clears, the first child is hidden and Appeared
            // is set to 2.
            if (totalSec >= boostEnds)
            {
                boosted = false;
                transform.GetChild(0).gameObject.SetActive(false);
                PlayerPrefs.SetInt("Appeared", 2);
            }
        }    
    }
}
