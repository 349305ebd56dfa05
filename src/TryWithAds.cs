using System.Collections.Generic;
using UnityEngine;

public class TryWithAds : MonoBehaviour
{
    public SpriteRenderer spriteHolder;
    public int index;
    public List<Sprite> sprites = new List<Sprite>();
    public List<GameObject> trails = new List<GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        // Sprites and trails share one random index, so both lists need the same length and order.
        int pick = Random.Range(0, sprites.Count);
        spriteHolder.sprite = sprites[pick];
        trails[pick].SetActive(true);
        // Stored one above the list position, so a stored value of 1 means the first sprite and
        // trail.
        index = pick + 1;
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
