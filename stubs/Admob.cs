// Stand-in for the ad plug-in (namespace admob): an ad service that shows nothing. It keeps which
// banners are up and how many video ads were asked for, and prints a line when that changes.
using System;
using System.Collections.Generic;

namespace admob
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public static class AdPosition
    {
        public const int BOTTOM_CENTER = 0;
    }

    public class Admob
    {
        static readonly Admob instance = new Admob();
        public readonly HashSet<string> banners = new HashSet<string>();
        public int videoRequests;

        public static Admob Instance() => instance;

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            if (banners.Add(instanceName))
                Console.WriteLine("ad: banner " + instanceName + " up");
        }

        public void removeBanner(string instanceName)
        {
            if (banners.Remove(instanceName))
                Console.WriteLine("ad: banner " + instanceName + " down");
        }

        public void showVideo()
        {
            videoRequests++;
            Console.WriteLine("ad: video ad asked for (" + videoRequests + " so far)");
        }
    }
}
