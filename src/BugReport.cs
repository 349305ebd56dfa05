/*
 * Clicking this object opens one copy of a prefab under its first child. Any later left click
 * whose 2D ray lands on a "Death"-tagged collider destroys that copy.
 */
using UnityEngine;

public class BugReport : MonoBehaviour
{
    public GameObject toInstantiate;
    public GameObject instan;
    void Update()
    {
      if (Input.GetMouseButtonDown(0))
      {
          // A zero-length 2D raycast from the touch point returns the collider under the cursor.
          Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); RaycastHit2D hit = Physics2D.Raycast(ray.origin, Vector2.zero); 
          if (hit) 
          {
              if (hit.transform.tag == "Death")
              { 
                  Destroy(instan);
              }
          }
      }
    }
    private void OnMouseDown()
    {
        // The null check keeps repeat clicks from stacking copies while one is open.
        if (instan == null)
        {
            instan = Instantiate(toInstantiate, transform.position, Quaternion.identity);
            instan.transform.parent = transform.GetChild(0);
            // Resetting the local position centres the copy on the child after it has been
            // reparented.
            instan.transform.localPosition = new Vector2(0, 0);
        }
    }
}
