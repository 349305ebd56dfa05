using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Clicked : MonoBehaviour
{
    public Color lightGrey;
    public Color backToGrey;
    // Start is called before the first frame update
    void Start()
    {
        // The starting colour is stored so each click flashes lightGrey for 0.1 s and then
        // restores it.
        backToGrey = transform.GetComponent<SpriteRenderer>().color;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnMouseDown()
    {
        StartCoroutine(Click());
    }
    IEnumerator Click()
    {
        GetComponent<SpriteRenderer>().color = lightGrey;
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().color = backToGrey;
    }
}
