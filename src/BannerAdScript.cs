using UnityEngine;
using UnityEngine.UI;
using admob;

public class BannerAdScript : MonoBehaviour
{
    public string bannerId;
    /// <summary>
    /// Shows the bottom-centre banner once, when this object starts; nothing in this script hides
    /// it again.
    /// </summary>
    void Start()
    {
        showBannerAd();
    }

    private void showBannerAd()
    {
        // Create the banner ad.
        Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.BOTTOM_CENTER, 5, "defaultBanner");

    }
    // Update is called once per frame
    void Update()
    {

    }
}
