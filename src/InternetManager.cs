/*
 * Checks internet access once at start. Without a local network it fails at once, since carrier
 * data is not accepted; otherwise it sends a ping and polls it each frame. A finished ping counts
 * as online and no reply within five seconds as offline; either outcome shows or hides warning and
 * sets internetConnectBool.
 */
using UnityEngine;

public class InternetManager : MonoBehaviour
{
    public GameObject warning;

    /// <summary>
    /// Whether carrier data counts as a possible connection.
    /// </summary>
    private const bool allowCarrierDataNetwork = false;
    /// <summary>
    /// The ping target can be set through the PING_ADDRESS environment variable; the literal is
    /// used when it is not set.
    /// </summary>
    private static readonly string pingAddress = System.Environment.GetEnvironmentVariable("PING_ADDRESS") ?? "8.8.8.8"; // Google Public DNS server
    private const float waitingTime = 5.0f;

    public bool internetConnectBool;
    private Ping ping;
    private float pingStartTime;

    public void Start()
    {
        bool internetPossiblyAvailable;
        switch (Application.internetReachability)
        {
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                internetPossiblyAvailable = true;
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                internetPossiblyAvailable = allowCarrierDataNetwork;
                break;
            default:
                internetPossiblyAvailable = false;
                break;
        }
        if (!internetPossiblyAvailable)
        {
            InternetIsNotAvailable();
            return;
        }
        ping = new Ping(pingAddress);
        pingStartTime = Time.time;
    }

    public void Update()
    {
        if (ping != null)
        {
            // Unless the check is still waiting, the ping is cleared so the result is reported
            // only once.
            bool stopCheck = true;

            if (ping.isDone)
            {
                InternetAvailable();
            }
            else if (Time.time - pingStartTime < waitingTime)
            {
                stopCheck = false;
            }
            else
            {
                InternetIsNotAvailable();
            }

            if (stopCheck)
            {
                ping = null;
            }
        }
    }

    public void InternetIsNotAvailable()
    {
        warning.SetActive(true);
        // Going offline also stops this object's animator, if it has one.
        if(transform.GetComponent<Animator>() != null)
        {
            transform.GetComponent<Animator>().enabled = false;
        }
        internetConnectBool = false;
    }

    public void InternetAvailable()
    {
        warning.SetActive(false);
        internetConnectBool = true;
    }
}
