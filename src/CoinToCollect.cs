/*
 * Attaches a single public integer, code, to a game object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinToCollect : MonoBehaviour
{
    public int code;

}
