using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows how many boosted games remain, only when the "Boosted" count is above zero.
/// </summary>
public class DoubleBoost : MonoBehaviour
{
    public Text gameLeft;
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("Boosted") && PlayerPrefs.GetInt("Boosted") > 0)
        {
            gameLeft.text = PlayerPrefs.GetInt("Boosted") + " left";
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
