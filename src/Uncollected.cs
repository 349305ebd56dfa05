/*
 * Tints the sprite yellow and turns on its animator if Preloader.canCollect is true at start, and
 * otherwise removes the animator. Once the flag goes false, one frame resets position and colour.
 */
using UnityEngine;

public class Uncollected : MonoBehaviour
{
    public void Start(){
        if(Preloader.canCollect == true){
            GetComponent<SpriteRenderer>().color = Color.yellow;
            GetComponent<Animator>().enabled = true;
        }else{
            Destroy(GetComponent<Animator>());
        }
    }
    public void Update(){
        if(Preloader.canCollect == false){
            Destroy(GetComponent<Animator>());
            transform.localPosition = new Vector2(0, 0);
            GetComponent<SpriteRenderer>().color = Color.white;
            // Removing only this component stops the per-frame check after one reset, and the game
            // object stays.
            Destroy(this);
        }
    }
}
