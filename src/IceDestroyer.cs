/*
 * Lives for duration seconds, then destroys its object. Until then, any ice block touching its
 * trigger has its parent destroyed.
 */
using UnityEngine;

public class IceDestroyer : MonoBehaviour
{
    public float duration = 0.3f;

    void Start()
    {

    }

    void Update()
    {
        if (duration < 0f)
        {
            Destroy(this.gameObject);
        }
        else
        {
            duration -= Time.deltaTime;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.transform.tag == "IceBlock")
        {
            Destroy(col.transform.parent.gameObject);
        }
    }
}
