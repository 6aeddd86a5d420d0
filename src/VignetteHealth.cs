/*
 * Maps health 0 to 5 onto the attached Image: 5 shows UIMask, and 4 down to 0 show vignette1 to
 * vignette5. Start applies full health.
 */
using UnityEngine;
using UnityEngine.UI;

public class VignetteHealth : MonoBehaviour
{
    public Sprite UIMask;
    public Sprite vignette1;
    public Sprite vignette2;
    public Sprite vignette3;
    public Sprite vignette4;
    public Sprite vignette5;

    void Start()
    {
        value(5);
    }

    /// <summary>
    /// Example: value(2) shows vignette3; values outside 0 to 5 leave the sprite unchanged.
    /// </summary>
    public void value(int number)
    {
        if (number == 5)
        {
            this.GetComponent<Image>().sprite = UIMask;
        }
        if(number == 4)
        {
            this.GetComponent<Image>().sprite = vignette1;
        }
        if(number == 3)
        {
            this.GetComponent<Image>().sprite = vignette2;
        }
        if(number == 2)
        {
            this.GetComponent<Image>().sprite = vignette3;
        }
        if(number == 1)
        {
            this.GetComponent<Image>().sprite = vignette4;
        }
        if(number == 0)
        {
            this.GetComponent<Image>().sprite = vignette5;
        }
    }
}
