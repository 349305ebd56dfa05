using UnityEngine;

/// <summary>
/// Logs the object's position on the screen on every frame.
/// </summary>
public class pOS : MonoBehaviour 
{
	void Start () 
	{
		transform.TransformPoint(Vector2.zero);
	}
	
	void Update () 
	{
		Debug.Log(Camera.main.WorldToScreenPoint(gameObject.transform.position));
	}
}
