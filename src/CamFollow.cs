/*
 * Sets up the player's look and the free-squid offer when the scene starts, then keeps the camera
 * trailing the player. Start reads PlayerPrefs and Preloader flags. It chooses the player sprite
 * and its single active trail from the same index in sprites and trails, so those lists must line
 * up. It then fills an IndexCode on the free-squid holder's parent with a random squid. Update
 * eases the camera's x toward a point ahead of the player.
 */
using System.Collections.Generic;
using UnityEngine;


public class CamFollow : MonoBehaviour
{
    public Transform player;
    public GameObject line;
    public bool zoomOut;
    public Camera cam;
    public Transform freeSquidHolder;
    public List<Sprite> sprites = new List<Sprite>();
    public List<Sprite> freeSprites = new List<Sprite>();
    public List<string> names = new List<string>();
    public List<GameObject> trails = new List<GameObject>();


    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 for a missing key, so this branch and the TriedRounds >= 1 branch below
        // never both run.
        if (PlayerPrefs.HasKey("TriedRounds") == false || PlayerPrefs.GetInt("TriedRounds") < 1)
        {
            int skin = PlayerPrefs.GetInt("Index");
            player.transform.GetComponent<SpriteRenderer>().sprite = sprites[PlayerPrefs.GetInt("Index")];
            // Only skins 1 to 8 with their Preloader.bought flag set switch trails. Skin 0 and
            // unbought skins keep whatever trails the scene already has active.
            if (((skin == 1 && Preloader.bought1 == true) || 
            (skin == 2 && Preloader.bought2 == true)) ||
            (skin == 3 && Preloader.bought3 == true) ||
            (skin == 4 && Preloader.bought4 == true) ||
            (skin == 5 && Preloader.bought5 == true) ||
            (skin == 6 && Preloader.bought6 == true) ||
            (skin == 7 && Preloader.bought7 == true) ||
            (skin == 8 && Preloader.bought8 == true))
            {
              for (int i = 0; i < trails.Count; i++)
              {
                  trails[i].SetActive(false);
              }
              trails[skin].SetActive(true);
            }
            // A one-off trial skin from Preloader.tryIndex overrides the saved skin. The flag is
            // cleared at once, so it applies to this round only, and it also allows a revive on
            // the player's Movement.
            if (Preloader.tryTrail)
            {
                Preloader.tryTrail = false;
                player.transform.GetComponent<SpriteRenderer>().sprite = sprites[Preloader.tryIndex];
                for (int i = 0; i < trails.Count; i++)
                {
                    trails[i].SetActive(false);
                }
                trails[Preloader.tryIndex].SetActive(true);
                player.GetComponent<Movement>().allowRevive = true;
            }
            if (Retry.sideBar)
            {
                line.SetActive(true);
            }
        }
        // Paid trial rounds: while TriedRounds is positive, the TryTenRound skin and trail are
        // used and one round is used up per scene start. For example, 3 lasts for three more
        // starts.
        if (PlayerPrefs.GetInt("TriedRounds") >= 1)
        {
            player.transform.GetComponent<SpriteRenderer>().sprite = sprites[PlayerPrefs.GetInt("TryTenRound")];
            PlayerPrefs.SetInt("TriedRounds", PlayerPrefs.GetInt("TriedRounds") - 1);
            for (int i = 0; i < trails.Count; i++)
            {
                trails[i].SetActive(false);
            }
            trails[PlayerPrefs.GetInt("TryTenRound")].SetActive(true);
        }
        cam = transform.GetComponent<Camera>();
        // A missing FreeSquid key reads as 0, so the offer is also made when the key was never
        // saved.
        if (PlayerPrefs.GetInt("FreeSquid") <= 0)
        {
            // When the pick lands on a squid whose Preloader.freesquid flag is true, it is rolled
            // again, at most twice. The third roll is kept whatever its flag says.
            int pick = Random.Range(0, freeSprites.Count);
            if ((pick == 0 && Preloader.freesquid1 == true) ||
            (pick == 1 && Preloader.freesquid2 == true) ||
            (pick == 2 && Preloader.freesquid3 == true) ||
            (pick == 3 && Preloader.freesquid4 == true) ||
            (pick == 4 && Preloader.freesquid5 == true) ||
            (pick == 5 && Preloader.freesquid6 == true) ||
            (pick == 6 && Preloader.freesquid7 == true) ||
            (pick == 7 && Preloader.freesquid8 == true) ||
            (pick == 8 && Preloader.freesquid9 == true))
            {
                pick = Random.Range(0, freeSprites.Count);
                if ((pick == 0 && Preloader.freesquid1 == true) ||
                (pick == 1 && Preloader.freesquid2 == true) ||
                (pick == 2 && Preloader.freesquid3 == true) ||
                (pick == 3 && Preloader.freesquid4 == true) ||
                (pick == 4 && Preloader.freesquid5 == true) ||
                (pick == 5 && Preloader.freesquid6 == true) ||
                (pick == 6 && Preloader.freesquid7 == true) ||
                (pick == 7 && Preloader.freesquid8 == true) ||
                (pick == 8 && Preloader.freesquid9 == true))
                {
                    pick = Random.Range(0, freeSprites.Count);
                }
            }
            freeSquidHolder.GetComponent<SpriteRenderer>().sprite = freeSprites[pick];
            // The IndexCode sits on the holder's parent, not on the holder itself.
            IndexCode index = freeSquidHolder.transform.parent.GetComponent<IndexCode>();
            // Index is offset by 9 and is stored from the unreduced pick. For example, pick 2
            // stores index 11 together with names[2] and freeSprites[2].
            index.index = pick + 9;
            index.squidName = names[pick];
            index.squidImage = freeSprites[pick];
            // Code is 10 raised to the position within its group of ten. For example, pick 3 gives
            // 1000 and pick 12 gives 100. pick 19 gives 10^9, so positions of 20 or more would
            // overflow int.
            if (pick > 9)
            {
                // Only the local pick is reduced here, after index, name and image have already
                // been written.
                pick -= 10;
            }
            int code = 1;
            for (int i = 0; i < pick; i++)
            {
               code *= 10;
            }
            index.code = code;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            // Only x follows, toward 3.5 units ahead of the player, closing about 5 times
            // deltaTime of the gap each frame. Once the player is destroyed the null check stops
            // the camera.
            transform.position = Vector3.Lerp(transform.position, new Vector3(player.position.x + 3.5f, transform.position.y, transform.position.z), Time.deltaTime * 5f);
        }
    }
}
