/*
 * Shows the free gift scene once, recording it in the "Appeared" PlayerPrefs key; later runs find
 * 1 and destroy this object. When shown, the scene spawns 7 left and 0.5 below the camera and
 * CoinBoost.collected is set.
 */
using UnityEngine;

public class OnlyOne : MonoBehaviour
{
	public GameObject freeGiftScene;
	Transform cam;
	// Use this for initialization
	void Start ()
	{
		cam = Camera.main.transform;
		if (PlayerPrefs.HasKey("Appeared"))
		{
			if (PlayerPrefs.GetInt("Appeared") == 0)
			{
				Instantiate(freeGiftScene, new Vector2(cam.transform.position.x - 7f, cam.transform.position.y - 0.5f), Quaternion.identity);
				PlayerPrefs.SetInt("Appeared", 1);	
				CoinBoost.collected = true;
			}
			else
			{
				Destroy(gameObject);
			}
		}
		else
		{
			PlayerPrefs.SetInt("Appeared", 0);
			Instantiate(freeGiftScene, new Vector2(cam.transform.position.x - 7f, cam.transform.position.y - 0.5f), Quaternion.identity);
			PlayerPrefs.SetInt("Appeared", 1);
			CoinBoost.collected = true;
		}
	}
}
