using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class SimpleRewardedAd : MonoBehaviour
{
    public string gameID; 

    /// <summary>
    /// Polls every frame until the rewardedVideo placement is ready, then shows it. The result is
    /// logged by HandleShowResult.
    /// </summary>
    public void ShowAd() //start coroutine
    {
        StartCoroutine(ShowRewardedAd());
    }

    private IEnumerator ShowRewardedAd() //coroutine
    {
        while(!Advertisement.IsReady("rewardedVideo")) //wait while ad is ready
        {
            yield return null;
        } 

        ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };

        Advertisement.Show("rewardedVideo", options);
    }

 /// <summary>
 /// Finished adds 100 to Money through Encrypt, like the other scripts. Skipped and Failed are only
 /// logged.
 /// </summary>
 private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
        case ShowResult.Finished:                                                            //if ad is watched completely
            Debug.Log("The ad was successfully shown.");                      
            int money = Encrypt.GetInt("Money");                                             //get and change value of user's money
            money += 100;
            Encrypt.SetInt("Money", money);
                break;
        case ShowResult.Skipped:
            Debug.Log("The ad was skipped before reaching the end.");
            break;
        case ShowResult.Failed:
            Debug.LogError("The ad failed to be shown.");
            break;
        }
    }
}
