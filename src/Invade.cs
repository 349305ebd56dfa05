/*
 * Sets LimitedEdition to 1 and Index to 21 in PlayerPrefs on start. Clicking stops the animator
 * and shrinks the parent until its x scale falls below 0.05, then destroys it.
 */
using UnityEngine;

public class Invade : MonoBehaviour
{
    public ScaleDown sd;
    public bool scaleDown;
    public Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("LimitedEdition", 1);
        PlayerPrefs.SetInt("Index", 21);
    }

    // Update is called once per frame
    void Update()
    {
        if (scaleDown)
        {
            transform.parent.localScale = Vector2.Lerp(transform.parent.localScale, new Vector2(0.04f, 0.04f), Time.deltaTime * 10f);
            if (transform.parent.localScale.x < 0.05f)
            {
                Destroy(transform.parent.gameObject);
            }
        }
    }

    void OnMouseDown()
    {
        scaleDown = true;
        anim.enabled = false;
    }
}
