/*
 * Loads and saves two PlayerPrefs settings, camera sensitivity and music. Start seeds the defaults
 * 300 and 1 when they are missing, passes sensitivity to the RotateCam on Player_Rot, and sets the
 * music sprite and AudioListener pause. MusicOnOff flips the stored flag; music[1] is the on
 * sprite and music[0] the off sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour {
    public Slider SensitivitySlider;
    public Sprite[] music;
    public Image musicImage;

    private void Start()
    {
        if (!PlayerPrefs.HasKey("SensitivitySlider"))
        {
            PlayerPrefs.SetInt("SensitivitySlider", 300);
        }
        SensitivitySlider.value = PlayerPrefs.GetInt("SensitivitySlider");
        // The slider value is cut to an int, e.g. 312.7 becomes 312.
        GameObject.Find("Player_Rot").GetComponent<RotateCam>().sensitivity = (int)SensitivitySlider.value;

        if (!PlayerPrefs.HasKey("Music"))
        {
            PlayerPrefs.SetInt("Music", 1);
        }
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            musicImage.sprite = music[1];
            AudioListener.pause = false;
        }
        if(PlayerPrefs.GetInt("Music") == 0)
            {
            musicImage.sprite = music[0];
            AudioListener.pause = true;
        }
    }

    public void MusicOnOff()
    {
        // Only 0 counts as off here, so any other stored value is treated as on and switches to
        // off.
        if(PlayerPrefs.GetInt("Music") == 0)
        {
            musicImage.sprite = music[1];
            AudioListener.pause = false;
            PlayerPrefs.SetInt("Music", 1);
        }
        else
        {
            musicImage.sprite = music[0];
            AudioListener.pause = true;
            PlayerPrefs.SetInt("Music", 0);
        }
    }

    public void SensitivitySliderValue()
    {
        GameObject.Find("Player_Rot").GetComponent<RotateCam>().sensitivity = (int)SensitivitySlider.value;
        PlayerPrefs.SetInt("SensitivitySlider", (int)SensitivitySlider.value);
    }
}
