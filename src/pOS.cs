using UnityEngine;

/// <summary>
/// Logs the object's position, converted as a screen point, on every frame.
/// </summary>
public class pOS : MonoBehaviour 
{
	void Start () 
	{
		transform.TransformPoint(Vector2.zero);
	}
	
	void Update () 
	{
		Debug.Log(Camera.main.ScreenToWorldPoint(gameObject.transform.position));
	}
}
