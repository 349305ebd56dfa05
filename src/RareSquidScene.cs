/*
 * Opens the free squid scene at (-50, -50) on a "SquidUnlock" tap and closes it on a
 * "SquidUnlockBack" tap or Escape. While it is open, the Camera and AudioListener on cam are
 * disabled, then enabled again on close; storing lets Quit see that the scene is open.
 */
using UnityEngine;

public class RareSquidScene : MonoBehaviour
{
	public GameObject cam;
	public GameObject freeSquidScene;
	public GameObject storeScene;
	
	public bool storing;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
		if(Input.GetMouseButtonDown(0)) 
    	{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        	RaycastHit2D hit = Physics2D.Raycast(ray.origin,(Vector2.zero));
			
			if (hit)
			{
				// The storeScene null check keeps a second tap from stacking another scene.
				if (hit.transform.tag == "SquidUnlock" && storeScene == null)
				{
					if (cam != null)
					{
						cam.GetComponent<Camera>().enabled = false;
						cam.GetComponent<AudioListener>().enabled = false;
					}
					storing = true;
					storeScene = Instantiate(freeSquidScene, new Vector2(-50f, -50f), Quaternion.identity);
				}
				
				if (hit.transform.tag == "SquidUnlockBack")
				{
					Destroy(storeScene);
					storeScene = null;
					storing = false;
					if (cam != null)
					{
						cam.GetComponent<Camera>().enabled = true;
						cam.GetComponent<AudioListener>().enabled = true;
					}
				}
			}
		}
		// Escape leaves storing set; Quit's Escape handling clears it and re-enables its trigger.
		if (Input.GetKeyDown(KeyCode.Escape) && storeScene != null)
		{
			Destroy(storeScene);
			storeScene = null;
					if (cam != null)
					{
						cam.GetComponent<Camera>().enabled = true;
						cam.GetComponent<AudioListener>().enabled = true;
					}
		}
	}
}
