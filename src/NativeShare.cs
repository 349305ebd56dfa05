/*
 * Captures a screenshot and, outside the editor, passes it to an Android send chooser. Screenshot
 * starts the chain only while isProcessing is clear. ShareScreenshot captures the image at the end
 * of the frame, pauses, then starts Share, which builds the intent and clears isProcessing once
 * the app has focus again. Taps on "Screenshot" or "ScreenshotShare" objects start it, and the
 * static ss flag makes the next Start take a shot after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class NativeShare : MonoBehaviour
{
    bool isProcessing;
    bool isFocus;
    /// <summary>
    /// Static, so a request set before a scene loads is still there for the next instance's Start,
    /// which consumes it and resets it so one request gives one delayed shot.
    /// </summary>
    public static bool ss;

    public void Start()
	{
		if (ss==true)
		{
			StartCoroutine(DelaySs());
			ss = false;
		}
	}

    public void Update() 
    {
        if (Input.GetMouseButtonDown(0)) 
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(ray.origin,(Vector2.zero));
            if (hit)
            {
                if (hit.transform.tag == "Screenshot")
                {
                    Screenshot();
                }
                if (hit.transform.tag == "ScreenshotShare")
        		{
                    Screenshot();
        		}        
            }   
            

        }
    }
    public void Screenshot() 
    {
        if (!isProcessing)
            StartCoroutine(ShareScreenshot());
    }

    private IEnumerator ShareScreenshot() 
    {
        isProcessing = true;

        // Waiting for the end of the frame lets the capture include the fully rendered frame.
        yield return new WaitForEndOfFrame();

        // Supersize 2 doubles the resolution; the relative name is the same file that Share looks
        // for under persistentDataPath.
        ScreenCapture.CaptureScreenshot("screenshot.png", 2);

        // The pause uses unscaled time, so it still ends when timeScale is 0, and gives the file
        // time to be written before Share reads it.
        yield return new WaitForSecondsRealtime(0.3f);

        StartCoroutine(Share());
    }
    
    private IEnumerator Share() 
    {
        // Share
        if (!Application.isEditor) {
            string destination = Path.Combine(Application.persistentDataPath, "screenshot.png");

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "你能到多高？");
            intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "分享你的得分");
            currentActivity.Call("startActivity", chooser);

            yield return new WaitForSecondsRealtime(1f);
        }

        // In the editor the intent is skipped, and this wait alone decides when isProcessing
        // clears and another shot may start.
        yield return new WaitUntil(() => isFocus);

        isProcessing = false;
    }

    private IEnumerator DelaySs() 
    {
        yield return new WaitForSeconds(2f);

        Screenshot();
    }

    private void OnApplicationFocus(bool focus) 
    {
        isFocus = focus;
    }
}
