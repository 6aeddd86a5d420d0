/*
 * Counts down about five seconds in fixed steps. It then hides Reward and Revive, but only when
 * both are set, resets the timer to 5 and deactivates its own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBlock : MonoBehaviour {
    public GameObject Reward;
    public GameObject Revive;
    float i = 5f;
    private void FixedUpdate()
    {
        if(i <= 0)                  //close after 5 seconds
        {
            if(Reward != null && Revive != null)
            {
            Reward.SetActive(false);
            Revive.SetActive(false);
            }
            i = 5f;
            gameObject.SetActive(false);
        }
        else
        {
            i -= Time.fixedDeltaTime;
        }
    }
}
