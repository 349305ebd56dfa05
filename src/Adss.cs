/*
 * Keeps itself alive across scene loads and turns taps on tagged 2D colliders into rewarded video
 * requests. Update casts a ray at the tap point, and the tag of the hit object sets the revive and
 * tryWithAds flags (plus, for TryWithAds, the parent transform and index) before ShowAd runs.
 * ShowAd shows the rewardedVideo placement with AdCallbackhandler attached, or activates noAd when
 * no ad is ready. Only a Finished result changes game state, choosing coins, revive or a trial
 * from the flags stored at tap time.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Adss : MonoBehaviour
{
    public Movement player;
    public GameObject AdButton;
    public int perviousCoins;
    public GameObject noVidText;
    public bool adShown;
    public bool revive, tryWithAds;
    int index;
    Transform button;
    public GameObject noAd;
    // Start is called before the first frame update
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        Advertisement.Initialize("YOUR_GAME_ID");
    }

    // Update is called once per frame
    void Update()
    {
        
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // A zero direction makes this a point test: it returns the 2D collider under the tap,
            // if any.
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, Vector2.zero);
            
            if (hit)
            {
                if (hit.transform.tag =="Ads")
                {
                    revive = false;
                    tryWithAds = false;
                    ShowAd();
                }
                if ( hit.transform.tag == "Revive")
                {
                    revive = true;
                    tryWithAds = false;
                    ShowAd();
                }
                if (hit.transform.tag == "TryWithAds")
                {
                    // Stored now because the callback runs after the video has played, and its
                    // ScaleDown is enabled on Finished.
                    button = hit.transform.parent;
                    revive = false;
                    tryWithAds = true;
                    index = hit.transform.GetComponent<TryWithAds>().index;
                    ShowAd();
                }
            }
        }
    }
    void ShowAd()
    {
        ShowOptions option = new ShowOptions();
        option.resultCallback = AdCallbackhandler;

        if(Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo",option);
        }
        else
        {
            // When no ad is ready the callback never runs, so this tap gives no reward.
            noAd.SetActive(true);
        }

    }
    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                Debug.Log("我发誓以前从来没发生过这种事");
                break;
            case ShowResult.Skipped:
                Debug.Log("居然跳过了广告。崽啊，我对你很失望");
                break;
            case ShowResult.Finished:
                if (!tryWithAds)
                {
                    if (!revive)
                    {

                        //if there's player in this stage
                        if (player != null)
                        {
                            // TotalCoins grows by the count once, while the label shows double:
                            // with 15 coins the label reads 30.
                            perviousCoins = Movement.coinCount;
                            player.showCoins2.text = "硬币：" + perviousCoins * 2;
                            player.showCoins2.fontSize = 80;
                            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + perviousCoins);

                            if (AdButton != null)
                            {
                                AdButton.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        // Revive is signalled through static flags on Movement and
                        // ToCollectMovements rather than through player.
                        Movement.adsForRevive = true;
                        ToCollectMovements.isMoving = true;
                        revive = false;
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("TryTenRound", index);
                    PlayerPrefs.SetInt("TriedRounds", 10);
                    tryWithAds = true;
                    button.GetComponent<ScaleDown>().enabled = true;               
                }
                
                break;
        }
    }
}
