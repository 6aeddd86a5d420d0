/*
 * Counts scene starts in the PlayerPrefs key ShowAd. On every eighth start it resets the count
 * and, if online, waits for the "video" placement and shows it. Example: a stored 7 becomes 8,
 * triggers the ad and is set to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
 
public class UnityAdsExample : MonoBehaviour
{
    public int i;
    public string gameID;

    void Start ()
    {
        // The ad service is initialized on every start, before the counter is checked.
        Advertisement.Initialize (gameID);
        if (!PlayerPrefs.HasKey("ShowAd"))
        {
            PlayerPrefs.SetInt("ShowAd", 0);
        i = PlayerPrefs.GetInt("ShowAd");
        }
        i = PlayerPrefs.GetInt("ShowAd");
        i++;
        PlayerPrefs.SetInt("ShowAd", i);
        if (PlayerPrefs.GetInt("ShowAd") == 8)
        {
            PlayerPrefs.SetInt("ShowAd", 0);
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                StartCoroutine(ShowAd());
            }
        }
    }

    IEnumerator ShowAd ()
    {
        while (!Advertisement.IsReady ("video")) {
            yield return null;
        }
        if (Advertisement.IsReady("video"))
        {
            PlayerPrefs.SetInt("AdShowed", 0);
            i=0;
        }
        Advertisement.Show ("video");
    }
}
