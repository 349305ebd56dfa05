using UnityEngine;

/// <summary>
/// Store data on a character lock or trail button, read by LockManager when it is tapped.
/// </summary>
public class Lock : MonoBehaviour
{
    public int price;
    public string squidName;
    public Sprite squidSprite;
    public int index;
    public int code;
    public GameObject owner;
    public GameObject priceTag;
}
