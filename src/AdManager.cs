using UnityEngine;
using admob;

public class AdManager : MonoBehaviour
{
    public static AdManager Instance;

    void Awake()
    {
        // One manager carries over between scenes; a copy arriving with the next menu removes itself.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    // The same bottom-centre banner that BannerAdScript shows.
    public void ShowBanner()
    {
        Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.BOTTOM_CENTER, 5, "defaultBanner");
    }

    public void RemoveBanner()
    {
        Admob.Instance().removeBanner("defaultBanner");
    }

    public void ShowVideo()
    {
        Admob.Instance().showVideo();
    }
}
