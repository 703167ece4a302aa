/*
 * Demonstrates BecomeVideoAds with three IMGUI buttons, and logs the finished-video event while
 * the component is enabled.
 */
using UnityEngine;

public class VideoAdsSample : MonoBehaviour
{
    void OnEnable()
    {
        Debug.Log("OnEnable");
        BecomeVideoAds.BecomeVideoAdsFinished += new System.Action(BecomeVideoAdsFinished);
    }

    void OnDisable()
    {
        Debug.Log("OnDisable");
        BecomeVideoAds.BecomeVideoAdsFinished -= new System.Action(BecomeVideoAdsFinished);
    }

    void BecomeVideoAdsFinished()
    {
        Debug.Log("BecomeVideoAdsFinished");
    }

    void OnGUI()
    {
        float w = Screen.width / 2;
        float h = Screen.height / 10;

        // Buttons span half the screen width, centered, and are stacked in tenths of the height;
        // on a 1080 by 1920 screen, w is 540, h is 192 and each button starts at x 270.
        if (GUI.Button(new Rect(w/2, 0, w, h), "Show VideoAds"))
        {
            BecomeVideoAds.Instance.ShowVideo();
        }

        if (GUI.Button(new Rect(w/2, h, w, h), "Show UnityAds"))
        {
            BecomeVideoAds.Instance.ShowUnityAd();
        }

        if(GUI.Button(new Rect(w/2, h * 2, w, h), "Show Vungle"))
        {
            BecomeVideoAds.Instance.ShowVungle();
        }
    }
}
