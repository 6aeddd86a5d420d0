/*
 * Runs three rewarded-ad flows that share one pattern. The public method checks network
 * reachability and, when offline, shows NetworkLost; otherwise it shows a blocking panel and
 * starts a coroutine that waits frame by frame until the "rewardedVideo" placement is ready, then
 * shows the ad with a result callback. Only a Finished result has an effect: ShowAd adds 200 to
 * Money, ShowAdDouble adds earnedMoney and switches the reward UI to its doubled state, and
 * ShowAdRevive resets the player's death state with 5 health. Skipped and Failed are logged and
 * change nothing else, so the panel stays up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class IapGameMoney : MonoBehaviour
{
    public string gameID; 
    public GameObject NetworkLost;
    /// <summary>
    /// Amount added by the double-reward flow; it is read when the callback runs, so the value at
    /// the moment the ad finishes is what gets added.
    /// </summary>
    public int earnedMoney;
    public GameObject Doubled;
    /// <summary>
    /// The double and revive flows use UIBlock as their blocking panel, while the plain 200 reward
    /// uses UIBlock2.
    /// </summary>
    public GameObject UIBlock;
    public GameObject UIBlock2;
    public GameObject VignetteGreen;
    
    public void BuyDollars(int cost)
    {
       
    }

    /// <summary>
    /// The panel is shown before the wait starts, so it is already up while the coroutine polls for
    /// the ad.
    /// </summary>
    public void ShowAd() //display panel and start coroutine
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            UIBlock2.SetActive(true);                                                                       //show ui panel
            StartCoroutine(ShowRewardedAd());
        }
        else
        {
            NetworkLost.SetActive(true);
        }        
    }

    private IEnumerator ShowRewardedAd() //coroutine
    {
        // There is no timeout; the loop keeps polling until the placement is ready or the
        // coroutine stops with this component's object.
        while(!Advertisement.IsReady("rewardedVideo")) //wait while ad is ready
        {
            yield return null;
        } 

        ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };

        Advertisement.Show("rewardedVideo", options);
    }

 private void HandleShowResult(ShowResult result)
    {
        // Only Finished hides UIBlock2; after a skip or failure it stays active.
        switch (result)
        {
        case ShowResult.Finished:                                                            //if ad is watched completely
            Debug.Log("The ad was successfully shown.");                      
            UIBlock2.SetActive(false);                                                              //hide panel
            // This is a read-modify-write on the stored value, e.g. 50 stored becomes 250.
            int money = Encrypt.GetInt("Money");                                             //get and change value of user's money
            money += 200;                                                                    //calculate
            Encrypt.SetInt("Money", money);                                                  //set new value of money
            (GameObject.Find("Canvas")).GetComponent<IapGame>().UpdateMoney();
                break;
        case ShowResult.Skipped:
            Debug.Log("The ad was skipped before reaching the end.");
            break;
        case ShowResult.Failed:
            Debug.LogError("The ad failed to be shown.");
            break;
        }
    }

    public void ShowAdDouble() //display panel and start coroutine
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            this.UIBlock.SetActive(true);                                                                       //show ui panel
            StartCoroutine(ShowRewardedAdDouble());
        }
        else
        {
            NetworkLost.SetActive(true);
        }
        
    }

    private IEnumerator ShowRewardedAdDouble() //coroutine
    {
        while(!Advertisement.IsReady("rewardedVideo")) //wait while ad is ready
        {
            yield return null;
        } 

        ShowOptions options = new ShowOptions { resultCallback = HandleShowResultDouble };

        Advertisement.Show("rewardedVideo", options);
    }

 private void HandleShowResultDouble(ShowResult result)
    {
        switch (result)
        {
        case ShowResult.Finished:                                                            //if ad is watched completely
            Debug.Log("The ad was successfully shown.");                      
            this.UIBlock.SetActive(false);                                                              //hide panel
            int money = Encrypt.GetInt("Money");                                             //get and change value of user's money
            // Example: 300 stored with earnedMoney 150 leaves 450.
            money += earnedMoney;                                                                    //calculate
            Encrypt.SetInt("Money", money);                                                  //set new value of money           
             (GameObject.Find("Player")).GetComponent<FPS>().DoubleTotalText();
            (GameObject.Find("Canvas")).GetComponent<IapGame>().UpdateMoney();          
                // Find only returns active objects, so when no DoubleReward is showing this step
                // is skipped and Doubled is still shown.
                if ((GameObject.Find("DoubleReward")))
                {
                GameObject.Find("DoubleReward").SetActive(false);
                }        
       Doubled.SetActive(true);
                break;
        case ShowResult.Skipped:
            Debug.Log("The ad was skipped before reaching the end.");
            break;
        case ShowResult.Failed:
            Debug.LogError("The ad failed to be shown.");
            break;
        }
    }


    public void ShowAdRevive() //display panel and start coroutine
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            this.UIBlock.SetActive(true);                                                                       //show ui panel
            StartCoroutine(ShowRewardedAdRevive());
        }
        else
        {
            NetworkLost.SetActive(true); 
        }
    }

    private IEnumerator ShowRewardedAdRevive() //coroutine
    {
        while(!Advertisement.IsReady("rewardedVideo")) //wait while ad is ready
        {
            yield return null;
        } 

        ShowOptions options = new ShowOptions { resultCallback = HandleShowResultRevive };

        Advertisement.Show("rewardedVideo", options);
    }

 private void HandleShowResultRevive(ShowResult result)
    {
        switch (result)
        {
        // The revive sets health to 5 in FPS and in VignetteHealth, where value(5) shows the clear
        // UIMask sprite, so the two stay in step.
        case ShowResult.Finished:                                                            //if ad is watched completely
            Debug.Log("The ad was successfully shown.");                      
            this.UIBlock.SetActive(false);                                                              //hide panel
            VignetteGreen.SetActive(true);
            // WinLosePanel and the other named objects must be active when the callback runs, or
            // Find returns null and the call throws.
            GameObject.Find("WinLosePanel").SetActive(false);
            (GameObject.Find("Player")).GetComponent<FPS>().enabled = true;
            GameObject.Find("Player").GetComponent<FPS>().currentHealthCount = 5;
            GameObject.Find("Player").GetComponent<Animator>().SetBool("Dead", false);
            // The animator's weapon is restored from FPS.lastWeapon, so the player comes back
            // holding the same weapon.
            GameObject.Find("Player").GetComponent<Animator>().SetInteger("ChangeWeapon", GameObject.Find("Player").GetComponent<FPS>().lastWeapon);
            GameObject.Find("Health").GetComponent<VignetteHealth>().value(5);
            GameObject.Find("Player_Rot").GetComponent<RotateCam>().enabled = true; 
            // Clearing this flag on ZombieCreator lets the spawners treat the player as alive
            // again.
            GameObject.Find("Spawners").GetComponent<ZombieCreator>().isPlayerDead = false;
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
