/*
 * Shows one tip each time the object is enabled and hides the others. The first enable, before
 * Start, reuses the saved TipToLevel index if there is one; later enables pick and save a new
 * random tip.
 */
using UnityEngine;

public class Tips : MonoBehaviour
{
    private bool timeStart;
    public GameObject[] tip;

    void Awake()
    {
        timeStart = true;
    }
    void OnEnable()
    {
        foreach(GameObject allTips in tip)
        {
            allTips.SetActive(false);
        }
        if(!timeStart)
        {
            // The int Random.Range excludes its upper bound, so ch is between 0 and tip.Length -
            // 1.
            int ch = Random.Range(0, tip.Length);
            tip[ch].SetActive(true);
            PlayerPrefs.SetInt("TipToLevel", ch);
        }
        else
        if (PlayerPrefs.HasKey("TipToLevel"))
        {
            tip[PlayerPrefs.GetInt("TipToLevel")].SetActive(true);
        }
        else
        {
            int ch = Random.Range(0, tip.Length);
            tip[ch].SetActive(true);
            PlayerPrefs.SetInt("TipToLevel", ch);
        }
    }
    void Start () {
        timeStart = false;
	}
	

}
