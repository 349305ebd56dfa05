/*
 * Handles taps and Escape in menu scenes. Tags on the tapped 2D collider choose an action: reload
 * a scene, toggle the sidebar, set the tutorial level, or open and close overlay scenes. Overlays
 * are instantiated far from the origin while this scene's camera and audio listener are turned
 * off. enableClick records that an overlay is open, and the static Preloader.clicked flag lets
 * only one tutorial, main-menu or Escape action through until it is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Retry : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives scene loads. CamFollow shows its line object when this is true.
    /// </summary>
    public static bool sideBar = false;
    public GameObject cancel;
    /// <summary>
    /// Static. Start shows cancel only while this is true.
    /// </summary>
    public static bool soundEffects = true;
    public bool checkSound;
    public bool enableClick;
    public GameObject characterScene;
    public GameObject achievementScene;
    public GameObject cam;
    public GameObject trigger;
    /// <summary>
    /// The one open overlay instance. A second one cannot open while enableClick is true.
    /// </summary>
    public GameObject storeChaScene;
    WordColor colorr;
    public AudioSource bgMusic;
    void Start()
    {
        colorr = FindObjectOfType<WordColor>();
        if (cancel != null)
        {
            if (soundEffects)
            {
                cancel.SetActive(true);
            }
            else
            {
                cancel.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); RaycastHit2D hit = Physics2D.Raycast(ray.origin, Vector2.zero); 
            if (hit) 
            {
                // The scene index is passed straight to LoadScene, so the build order decides
                // which scene reloads.
                if (hit.transform.tag == "Retry")
                {
                    SceneManager.LoadScene(2);
                }
                if (hit.transform.tag == "Character" && enableClick == false)
                {
                    if (cam != null)
                    {
                      cam.GetComponent<Camera>().enabled = false;
                      cam.GetComponent<AudioListener>().enabled = false;
                    }
                    // Placed at (-50, -50), and achievements at (-50, 50), so each stays clear of
                    // the main view and of the other.
                    storeChaScene = Instantiate(characterScene, new Vector2(-50 , -50), Quaternion.identity);
                    enableClick = true;
                }
                if (hit.transform.tag == "SideBar")
                {
                    sideBar = !sideBar;
                }
                // "Tutorial" values: a tap on TutorialDone moves 1 to 2, Easy moves 2 or 3 to 1,
                // and Hard moves any non-zero value to 3. A value of 0 blocks all three. Each
                // change also tells WordColor which option to recolour.
                if (hit.transform.tag == "TutorialDone" && Preloader.clicked == false && PlayerPrefs.GetInt("Tutorial") == 1)
                {
                    PlayerPrefs.SetInt("Tutorial", 2);
                    colorr.change = true;
                    colorr.changeTo = 2;
                    Preloader.clicked = true;
                }
                if (hit.transform.tag == "Easy" && Preloader.clicked == false)
                {
                    if (PlayerPrefs.GetInt("Tutorial") == 2 || PlayerPrefs.GetInt("Tutorial") == 3)
                    {
                        PlayerPrefs.SetInt("Tutorial", 1);
                        colorr.change = true;
                        colorr.changeTo = 1;
                        Preloader.clicked = true;
                    }
                }
                if (hit.transform.tag == "Hard" && Preloader.clicked == false && PlayerPrefs.GetInt("Tutorial") != 0)
                {
                    PlayerPrefs.SetInt("Tutorial", 3);
                    colorr.change = true;
                    colorr.changeTo = 3;
                    Preloader.clicked = true;
                }
                if (hit.transform.tag == "MainMenu" && Preloader.clicked == false)
                {
                    SceneManager.LoadScene(1);
                    Preloader.clicked = true;
                }
                // Previous undoes the overlay step: it destroys the overlay, brings the camera and
                // listener back and frees enableClick.
                if (hit.transform.tag == "Previous" && enableClick == true)
                {
                    Destroy(storeChaScene);
                    if (cam != null)
                    {
                      cam.GetComponent<Camera>().enabled = true;
                      cam.GetComponent<AudioListener>().enabled = true;
                    }
                    enableClick = false;
                }
                if (hit.transform.tag == "Achievements" && enableClick == false)
                {
                    if (cam != null)
                    {
                      cam.GetComponent<Camera>().enabled = false;
                      cam.GetComponent<AudioListener>().enabled = false;
                    }
                    storeChaScene = Instantiate(achievementScene, new Vector2(-50 , 50), Quaternion.identity);
                    enableClick = true;
                }
            }
        }
        // Escape closes an open overlay only when no click action is pending and no reward is
        // being shown. It also re-enables trigger and sets Preloader.clicked, which blocks further
        // guarded actions.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Preloader.clicked == false)
            {
                if (Preloader.receivingReward == false)
                {
                    if (storeChaScene != null)
                    {
                        Destroy(storeChaScene);
                        if (cam != null)
                        {
                            cam.GetComponent<Camera>().enabled = true;
                            cam.GetComponent<AudioListener>().enabled = true;
                        }
                        enableClick = false;
                        if (trigger != null)
                        {
                            trigger.SetActive(true);
                        }
                        Preloader.clicked = true;
                    }
                }
            }
        }
    }

    IEnumerator FadeOutAudio()
    {
        WaitForSeconds nummm = new WaitForSeconds(0.1f);
        for (int i = 0; i < 5; i++)
        {
            yield return nummm;
            bgMusic.volume -= 0.01f;
        }
    }
}
