/*
 * Picks one of ten free squids at random, stores its index and code in PlayerPrefs, and shows its
 * sprite and name. A click shrinks the parent and then destroys it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreeGift : MonoBehaviour
{
    public List<Sprite> squidImages = new List<Sprite>();
    public SpriteRenderer imageHolder;
    public List<string> squidNames = new List<string>();
    public Text textHolder;

    public bool scaleDown;
    // Start is called before the first frame update
    void Start()
    {
        // The pick is 0 to 9, so both lists need ten entries. Index is offset by 9 and the code is
        // 10 to the power of the pick; for 3 that gives Index 12 and code 1000.
        int anyNum = Random.Range(0, 10);
        PlayerPrefs.SetInt("Index", anyNum + 9);
        
        int sNum = 1;
        for (int i = 0; i < anyNum; i++)
        {
            sNum *= 10;
        }
        PlayerPrefs.SetInt("FreeSquidCode", sNum);

        imageHolder.sprite = squidImages[anyNum];
        textHolder.text = squidNames[anyNum];
    }

    void OnMouseDown()
    {
        transform.parent.GetComponent<Animator>().enabled = false;
        scaleDown = true;
    }

    void Update()
    {
        if(scaleDown)
        {
            transform.parent.localScale = Vector2.Lerp(transform.parent.localScale, new Vector2(0.04f, 0.04f), Time.deltaTime * 10f);
            if(transform.parent.localScale.x < 0.05f)
            {
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
