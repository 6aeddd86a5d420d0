/*
 * Opens a fixed store URL, then hides the Rate prompt object.
 */
using UnityEngine;

public class RateScript : MonoBehaviour {
    public GameObject Rate;
    public void Press()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.ObsaLin.JourneyToSurvival");
        Rate.SetActive(false);
    }
}
