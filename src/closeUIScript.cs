/*
 * Holds the Animator on "show" for about one second, then switches it to "hide" and disables this
 * component.
 */
using UnityEngine;

public class closeUIScript : MonoBehaviour
{
    float timeCount;
	// Use this for initialization
	void Start () {
        timeCount = 1;
		
	}
	
	void FixedUpdate () {
		
		if(timeCount > 0)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
            timeCount -= Time.deltaTime;
            GetComponent<Animator>().SetBool("show", true);
            GetComponent<Animator>().SetBool("hide", false);
        }
        else
        {
            // Start runs only once, so this reset lets a re-enabled component show for a full
            // second again.
            timeCount = 1;

            GetComponent<Animator>().SetBool("show", false);
            GetComponent<Animator>().SetBool("hide", true);
            GetComponent<closeUIScript>().enabled = false;

        }
	}
}
