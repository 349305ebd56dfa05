/*
 * Plain data record that CamFollow fills for the free squid offer.
 */
using UnityEngine;

public class IndexCode : MonoBehaviour
{
    public int index;
    /// <summary>
    /// Set by CamFollow to a power of ten taken from the squid's position.
    /// </summary>
    public int code;
    public Sprite squidImage;
    public string squidName;
}
