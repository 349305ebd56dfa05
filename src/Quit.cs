/*
 * Runs the menu screen: a splash fade on first entry, tagged buttons that open and close panels, a
 * side bar that slides in and out, and Escape handling that opens an exit prompt and fades the
 * window's plane in. Preloader.splashed is static, so the splash plays once per run; on later
 * entries the splash sprites are destroyed and this object is moved to (0, 0, -10).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Quit : MonoBehaviour
{
	/// <summary>
	/// Splash stage: 1 fades black out, 2 fades the logo out, 3 fades white out, 0 idle;
	/// SplashScreen sets 1 and 2, and the logo fade moves on to 3 itself.
	/// </summary>
	public int num;
	public SpriteRenderer black;
	public SpriteRenderer white;
	public SpriteRenderer logo;
	public GameObject window;
	public SpriteRenderer planeColor;
	public bool exit;
	
	public GameObject textt;
	public GameObject confirmation;
	public GameObject supportUs;
	public GameObject supportText;
	public GameObject creditsText;
	
	
	/// <summary>
	/// Side bar state: 1 slides it in to x -2.2, 2 slides it out to x -8.6, 0 leaves it where it
	/// is.
	/// </summary>
	public int moveIn;
	public GameObject trigger;
	public Retry retry;
	
	public GameObject tutorialText;	
	public Transform sideBar;
	float cacheY;
	
	public GameObject icons;
	public RareSquidScene checkRareSquidScene;


    void Start() 
    {
		// The side bar keeps this y while sliding, so it is read once before any movement.
		cacheY = sideBar.position.y;
		planeColor = window.GetComponent<SpriteRenderer>();
		if (Preloader.splashed == false)
		{
        	StartCoroutine(SplashScreen());
			Preloader.splashed = true;
		}
		
		else
		{
			Destroy(black.gameObject);
			Destroy(white.gameObject);
			Destroy(logo.gameObject);
			trigger.SetActive(true);
			transform.position = new Vector3(0f, 0f , -10f);
		}
    }

    // Update is called once per frame
    void Update()
    {
		if (Input.GetMouseButtonDown(0)) 
        {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast(ray.origin,(Vector2.zero));
			if (hit)
			{
				if (hit.transform.tag == "ExtraHealth")
				{
					// The object tagged "ExtraHealth" closes the application.
					Application.Quit();
				}
				
				// Dismisses the exit prompt: window and text hidden, trigger and tutorial text
				// back on, plane made transparent.
				if (hit.transform.tag == "Magnet")
				{
					window.SetActive(false);
					textt.SetActive(false);
					trigger.SetActive(true);
					tutorialText.SetActive(true);
					planeColor.color = new Color(planeColor.color.r, planeColor.color.g, planeColor.color.b, 0f);
				}
				
				if (hit.transform.tag == "Rate")
				{
					confirmation.SetActive(true);
					trigger.SetActive(false);
					StartCoroutine(Delay(0));
				}
				
				if (hit.transform.tag == "About")
				{
					moveIn = 1;
					trigger.SetActive(false);
				}
				
				if (hit.transform.tag == "BigGap")
				{
					confirmation.SetActive(false);
					supportUs.SetActive(false);
					supportText.SetActive(false);
					creditsText.SetActive(false);
					icons.SetActive(false);
					moveIn = 2;
					trigger.SetActive(true);
					planeColor.color = new Color(planeColor.color.r, planeColor.color.g, planeColor.color.b, 0f);
				}
			}
		}
		
		if (moveIn == 1)
		{
			// The snap check comes before the Lerp; once snapped, the Lerp toward the same target
			// keeps the bar in place, and credits and icons show only after it arrives.
			if (Mathf.Abs(sideBar.position.x + 2.2f) < 0.05f)
			{
				sideBar.position = new Vector2(-2.2f, cacheY);
				moveIn = 0;
				creditsText.SetActive(true);
				icons.SetActive(true);
			}
			sideBar.position = Vector2.Lerp(sideBar.position, new Vector2(-2.2f, cacheY), Time.deltaTime * 7f);
		}
		
		else if (moveIn == 2)
		{
			if (Mathf.Abs(sideBar.position.x + 8.6f) < 0.05f)
			{
				sideBar.position = new Vector2(-8.6f, cacheY);
				moveIn = 0;
			}
			sideBar.position = Vector2.Lerp(sideBar.position, new Vector2(-8.6f, cacheY), Time.deltaTime * 3f);
		}
		
		
		// Escape opens the exit prompt only once the splash logo is gone and neither the store
		// scene nor the squid scene is open.
		if (logo == null && retry.storeChaScene == null && Input.GetKeyDown(KeyCode.Escape) && checkRareSquidScene.storing == false && retry.storeChaScene == null)
		{
			if (confirmation.activeSelf == true)
			{
				confirmation.SetActive(false);
				supportUs.SetActive(false);
				supportText.SetActive(false);
			}
			trigger.SetActive(false);
			tutorialText.SetActive(false);
			exit = true;
			moveIn = 2;
			creditsText.SetActive(true);
			icons.SetActive(true);
			// Window and text appear 0.4 s later, while exit fades the plane toward alpha 0.75.
			StartCoroutine(DelayText());
		}
		
		if (exit == true)
		{
			planeColor.color = Color.Lerp(planeColor.color, new Color(planeColor.color.r, planeColor.color.g, planeColor.color.b, 0.75f), Time.deltaTime * 3f);
			
			// Lerp only nears 0.75, so the alpha is set to it once above 0.7.
			if (planeColor.color.a > 0.7f)
			{
				exit = false;
				planeColor.color = new Color(planeColor.color.r, planeColor.color.g, planeColor.color.b, 0.75f);
			}
		}



        if (num == 1)
        {
            black.color = Color.Lerp(black.color, new Color(black.color.r, black.color.g, black.color.b, 0f), Time.deltaTime * 3f);

            // Each splash fade sets alpha to exactly 0 once below 0.05, since Lerp only approaches
            // it.
            if (black.color.a < 0.05f)
            {
                black.color = new Color(black.color.r, black.color.g, black.color.b, 0f);
                num = 0;
            }
        }
        if (num == 2)
        {
            logo.color = Color.Lerp(logo.color, new Color(logo.color.r, logo.color.g, logo.color.b, 0f), Time.deltaTime * 2f);

            if (logo.color.a < 0.05f)
            {
                logo.color = new Color(logo.color.r, logo.color.g, logo.color.b, 0f);
                // SplashScreen sets num to 0 and destroys the sprites 1.8 s after stage 2 began,
                // whichever fade is then running.
                num = 3;
            }
        }
        if (num == 3)
        {
            white.color = Color.Lerp(white.color, new Color(white.color.r, white.color.g, white.color.b, 0f), Time.deltaTime * 3f);

            if (white.color.a < 0.05f)
            {
                white.color = new Color(white.color.r, white.color.g, white.color.b, 0f);
                num = 0;
            }
        }
		
		// Runs after the prompt block on the same press, so the credits and icons it just showed
		// are hidden again; when the squid scene is open, storing is cleared and the trigger
		// turned back on instead.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			confirmation.SetActive(false);
			supportUs.SetActive(false);
			supportText.SetActive(false);
			creditsText.SetActive(false);
			icons.SetActive(false);
			moveIn = 2;
			if (retry.storeChaScene == null && checkRareSquidScene.storing == false)
			{
			trigger.SetActive(false);
			}
			
			if (checkRareSquidScene.storing == true)
			{
				checkRareSquidScene.storing = false;
				trigger.SetActive(true);
			}
		}
    }

    IEnumerator DelayText()
    {
        yield return new WaitForSeconds(0.4f);
        textt.SetActive(true);
        window.SetActive(true);
    }
	
	/// <summary>
	/// This num is the parameter, not the splash field; 0 shows the support panels 0.2 s after the
	/// Rate confirmation opens.
	/// </summary>
	IEnumerator Delay(int num)
	{
		yield return new WaitForSeconds(0.2f);
		if (num == 0)
		{
			supportUs.SetActive(true);
			supportText.SetActive(true);
		}
		
		
		
	}

    /// <summary>
    /// Timing: 2.5 s of black fade, then 1.8 s of logo and white fade before the splash sprites are
    /// destroyed and the trigger is enabled.
    /// </summary>
    IEnumerator SplashScreen()
    {
        num = 1;
        yield return new WaitForSeconds(2.5f);
        num = 2;
        yield return new WaitForSeconds(1.8f);
		Destroy(logo.gameObject);
        Destroy(black.gameObject);
        Destroy(white.gameObject);
        num = 0;
		trigger.SetActive(true);
    }
}
