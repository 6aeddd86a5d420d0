/*
 * Button handlers for menu UI: turning off its own Animator, going back to Menu, and clearing a
 * weapon slot. Close finds the slot from this button's object name, sets it to -1 on the Canvas
 * MenuController and in PlayerPrefs, and hides the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class UIScript : MonoBehaviour
{


    public void AnimFalse()
    {
        GetComponent<Animator>().enabled = false;
    }

    public void ToMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    public void Close()
    {
        // Names must match exactly; any other name clears no slot but still refreshes BUY.
        if (this.gameObject.name == ("Close (1)"))
        {
            GameObject.Find("Canvas").GetComponent<MenuController>().FirstWeapon = -1;
            PlayerPrefs.SetInt("FirstWeapon", -1);
            this.gameObject.SetActive(false);
        }
        if (this.gameObject.name == ("Close (2)"))
        {
            GameObject.Find("Canvas").GetComponent<MenuController>().SecondWeapon = -1;
            PlayerPrefs.SetInt("SecondWeapon", -1);
            this.gameObject.SetActive(false);
        }
        if (this.gameObject.name == ("Close (3)"))
        {
            GameObject.Find("Canvas").GetComponent<MenuController>().ThirdWeapon = -1;
            PlayerPrefs.SetInt("ThirdWeapon", -1);
            this.gameObject.SetActive(false);
        }
        // BUY is found only while active, so its button is refreshed only when that panel is open.
        if(GameObject.Find("BUY")) //if Weapon Buy is opened
        {
            GameObject.Find("BUY").GetComponent<BUYScript>().UpdateButton();
        }
        }
}
