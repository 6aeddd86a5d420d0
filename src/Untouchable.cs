/*
 * Turns player invulnerability on and off through FPS health: on sets max and current health to
 * 999, and off sets both back to 5 and hides this object.
 */
using UnityEngine;

public class Untouchable : MonoBehaviour
{

    public void UntouchableOn()
    {
        GameObject.Find("Player").GetComponent<FPS>().maxHealthCount = 999;
        GameObject.Find("Player").GetComponent<FPS>().currentHealthCount = 999;
    }

    public void UntouchableOff()
    {
        GameObject.Find("Player").GetComponent<FPS>().currentHealthCount = 5;
        GameObject.Find("Player").GetComponent<FPS>().maxHealthCount = 5;
        gameObject.SetActive(false);
    }

}
