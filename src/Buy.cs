/*
 * Every frame, reads the Level1 and Level2 flags from PlayerPrefs and hides each lock overlay only
 * while its flag equals 1. Any other value, including the default 0 for a missing key, shows the
 * lock again.
 */
using UnityEngine;

public class Buy : MonoBehaviour
{
    public GameObject snowlockedLevel;
    public GameObject citylockedLevel;
    private int snowlevel;
    private int citylevel;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        snowlevel = PlayerPrefs.GetInt("Level1", 0);
        citylevel = PlayerPrefs.GetInt("Level2", 0);
        if (snowlevel == 1)
        {
            snowlockedLevel.SetActive(false);
        }
        else
        {
            snowlockedLevel.SetActive(true);
        }
        if (citylevel == 1)
        {
            citylockedLevel.SetActive(false);
        }
        else
        {
            citylockedLevel.SetActive(true);
        }
    }
}
