// Stand-in for the ad network (interstitials and rewarded videos): not an ad SDK, nothing is shown.
// A rewarded video unlocks an item, so by default there is none; only a test's own call to
// MakeVideoAvailableForTest makes one available.
using UnityEngine;

public class AdManager : Singleton<AdManager>
{
    bool videoAvailable;

    public static void MakeVideoAvailableForTest()
    {
        Instance.videoAvailable = true;
    }

    public void ShowInterstitiol()
    {
        Debug.Log("AdManager: interstitial asked for, none shown");
    }

    public void ShowRewardedVedio()
    {
        if (!videoAvailable)
        {
            Debug.Log("AdManager: no rewarded video available");
            return;
        }
        videoAvailable = false;
        Invoke("VideoWatched", 3f);
    }

    void VideoWatched()
    {
        GameManager.Instance.WatchVedioSuccessfully();
    }
}
