/*
 * Fades its sprite under control of the public start field: 1 clears alpha to 0 and moves to 2, 2
 * fades in toward 0.15, 4 fades out to 0. Both fades end by setting the final alpha and start to
 * 0; other values do nothing.
 */
using UnityEngine;

public class WhitePiece : MonoBehaviour
{
	public int start;
	SpriteRenderer spriteR;
	
	// Use this for initialization
	void Start ()
	{
		spriteR = transform.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (start == 1)
		{
			spriteR.color = new Color(255f, 255f, 255f, 0f);
			start = 2;
		}
		if (start == 2)
		{
			if (spriteR.color.a < 0.14f)
			{
				spriteR.color = Color.Lerp(spriteR.color, new Color(255f, 255f, 255f, 0.15f), Time.deltaTime * 0.5f);
			}
			else 
			{
				spriteR.color = new Color(255f, 255f, 255f, 0.15f);
				start = 0;
			}
		}
		
		if (start == 4)
		{
			if (spriteR.color.a > 0.05f)
			{
				spriteR.color = Color.Lerp(spriteR.color, new Color(255f, 255f, 255f, 0f), Time.deltaTime * 0.5f);
			}
			else 
			{
				spriteR.color = new Color(255f, 255f, 255f, 0f);
				start = 0;
			}
		}
	}
}
