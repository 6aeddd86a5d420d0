/*
 * Drives the main menu's weapon selection and level launch. On first run, Start seeds the stored
 * defaults. On every run it loads the three weapon slots from PlayerPrefs, finds the highest
 * stored Level key, and opens the weapon chooser. Update reloads the money text about once per
 * second. Each frame it also draws each slot's sprite, writes the slot back to PlayerPrefs and
 * shows StartButton while any slot is filled. NextWeapon and PreviousWeapon turn the carousel and
 * cycle ChoosenWeapon, showing its buy button. StartLoad loads the scene named in ChoosenLevel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class MenuController : MonoBehaviour {

    /// <summary>
    /// Next whole second of Time.time at which the money text is read again.
    /// </summary>
    private int timeCount = 0;
	public GameObject MenuLocations;
	public int centeredLocation;
	public string ChoosenLevel;
    public GameObject WeaponSystem;
    public GameObject Plane;
    public GameObject ChooseWeapon;
    public Text Money;
    public int moneyCount;

    [Header("WEAPONS")]
    public int FirstWeapon;
    public int SecondWeapon;
    public int ThirdWeapon;
    public Image FirstWeaponSlot;
    public Image SecondWeaponSlot;
    public Image ThirdWeaponSlot;
    public GameObject[] Weapons;
    /// <summary>
    /// One-based: the matching buy button is BuyButtons[ChoosenWeapon - 1].
    /// </summary>
    public int ChoosenWeapon;
    public GameObject[] BuyButtons;
    public Sprite[] weaponSprites;
    public Sprite WeaponChoosePanel;
    public GameObject Close1, Close2, Close3, StartButton;

   private void Awake()
    {
       
    }
    
    void Start ()
    {
        

// A first run is detected by the missing FirstTime key. It seeds 2 tickets and the Weapon0 and
// Weapon9 entries, and fills the slots with 0, empty and 9.
if (!PlayerPrefs.HasKey("FirstTime"))
        {
			PlayerPrefs.SetInt("FirstTime", 1);
            Encrypt.SetInt("Ticket", 2);
            Encrypt.SetInt("Weapon0", 0);
            Encrypt.SetInt("Weapon9", 9);
            PlayerPrefs.SetInt("FirstWeapon", 0);
            PlayerPrefs.SetInt("SecondWeapon", -1);
            PlayerPrefs.SetInt("ThirdWeapon", 9);
            FirstWeapon = PlayerPrefs.GetInt("FirstWeapon");
            SecondWeapon = PlayerPrefs.GetInt("SecondWeapon");
            ThirdWeapon = PlayerPrefs.GetInt("ThirdWeapon");
            // Money is seeded with 100 only when the key is absent, so an existing balance is
            // kept.
            if (!Encrypt.HasKey("Money"))
            {
                Encrypt.SetInt("Money", 100);
            }
            MenuLocations.SetActive(false);
            ChooseWeapon.SetActive(true);
            WeaponSystem.SetActive(true);
            Plane.SetActive(true);

            int lvlToLoad = 0;
            // Counts down from 45 and stops at the first Level key found, e.g. with Level3 and
            // Level7 stored it picks 7.
            for(int i = 45; lvlToLoad == 0 && i > 1; i--) //Get last done Level and load
            {
                if (Encrypt.HasKey("Level" + i))
                {
                    lvlToLoad = i;
                }
            }
            if (lvlToLoad < 1)          //if level is less then 1 then start 1st level
            {
                lvlToLoad = 1;
            }
            // When no scene with that number is in the build, it steps back once, e.g. 7 becomes
            // "6"; the result is not checked again.
            if(!Application.CanStreamedLevelBeLoaded(lvlToLoad.ToString())) //if level does not exist load previous
            {
                lvlToLoad -= 1;
            }           
		    ChoosenLevel = lvlToLoad.ToString();
            // Starting from 0, Next sets ChoosenWeapon to 1 and Previous wraps it to
            // Weapons.Length. The two rotations cancel, so the carousel angle is unchanged and the
            // last buy button is shown.
            NextWeapon();
            PreviousWeapon();
            // SetWeapon advances the carousel that many steps once; deleting the key keeps it from
            // being applied again on a later load.
            if (PlayerPrefs.HasKey("SetWeapon"))
            {
                for (int i = 0; i < PlayerPrefs.GetInt("SetWeapon"); i++)
                {
                    NextWeapon();
                }
                PlayerPrefs.DeleteKey("SetWeapon");
            }
        }
        else
        {
            FirstWeapon = PlayerPrefs.GetInt("FirstWeapon");
            SecondWeapon = PlayerPrefs.GetInt("SecondWeapon");
            ThirdWeapon = PlayerPrefs.GetInt("ThirdWeapon");
            if (!Encrypt.HasKey("Money"))
            {
                Encrypt.SetInt("Money", 100);
            }
            MenuLocations.SetActive(false);
            ChooseWeapon.SetActive(true);
            WeaponSystem.SetActive(true);
            Plane.SetActive(true);

            int lvlToLoad = 0;
            for (int i = 45; lvlToLoad == 0 && i > 1; i--) //Get last done Level and load
            {
                if (Encrypt.HasKey("Level" + i))
                {
                    lvlToLoad = i;
                }
            }
            if (lvlToLoad < 1)          //if level is less then 1 then start 1st level
            {
                lvlToLoad = 1;
            }
            if (!Application.CanStreamedLevelBeLoaded(lvlToLoad.ToString())) //if level does not exist load previous
            {
                lvlToLoad -= 1;
            }
            ChoosenLevel = lvlToLoad.ToString();
            NextWeapon();
            PreviousWeapon();
            if (PlayerPrefs.HasKey("SetWeapon"))
            {
                for (int i = 0; i < PlayerPrefs.GetInt("SetWeapon"); i++)
                {
                    NextWeapon();
                }
                 PlayerPrefs.DeleteKey("SetWeapon");
            }
        }

            // Music defaults to on (1); 1 unpauses and 0 pauses the global AudioListener.
            if (!PlayerPrefs.HasKey("Music"))
            {
                PlayerPrefs.SetInt("Music", 1);
            }
            if (PlayerPrefs.GetInt("Music") == 1)
            {
                AudioListener.pause = false;
            }
            if (PlayerPrefs.GetInt("Music") == 0)
            {
                AudioListener.pause = true;
            }
    }

    void Update()
    {
            // Only in debug builds: holding E adds 100 per frame, and D clears all data stored
            // through Encrypt.
            if(Debug.isDebugBuild && Input.GetKey(KeyCode.E))
            {
                moneyCount += 100;
                Encrypt.SetInt("Money", moneyCount);
            }
            if(Debug.isDebugBuild && Input.GetKey(KeyCode.D))
            {
                Encrypt.DeleteAll();                
            }
  
       // timeCount rises by one per refresh, so there is at most one refresh per frame; if it
       // falls behind, it catches up one second per frame.
       if (Time.time > timeCount)
        {
            moneyCount = Encrypt.GetInt("Money");
            Money.text = "$" + moneyCount;
            timeCount += 1;
        }

        // Filled slots are written to PlayerPrefs every frame, and their close buttons are shown;
        // UIScript.Close hides those buttons and sets the slot to -1.
        if (FirstWeapon >= 0)
        {
            FirstWeaponSlot.sprite = weaponSprites[FirstWeapon];
            PlayerPrefs.SetInt("FirstWeapon", FirstWeapon);
            Close1.SetActive(true);
        }
        else
        {
            FirstWeaponSlot.sprite = WeaponChoosePanel;
        }
        if(SecondWeapon >= 0)
        {
            SecondWeaponSlot.sprite = weaponSprites[SecondWeapon];
            PlayerPrefs.SetInt("SecondWeapon", SecondWeapon);
            Close2.SetActive(true);
        }
        else
        {
            SecondWeaponSlot.sprite = WeaponChoosePanel;
        }
        if(ThirdWeapon >= 0)
        {
            ThirdWeaponSlot.sprite = weaponSprites[ThirdWeapon];
            PlayerPrefs.SetInt("ThirdWeapon", ThirdWeapon);
            Close3.SetActive(true);
        }
        else
        {
            ThirdWeaponSlot.sprite = WeaponChoosePanel;
        }
        if(FirstWeapon >= 0 || SecondWeapon >= 0 || ThirdWeapon >= 0)
        {
            StartButton.SetActive(true);
        }
        else
        {
            StartButton.SetActive(false);
        }
    }
    
    public void NextWeapon()
    {
        WeaponSystem.transform.Rotate(0, 27.69231f, 0);
        ChoosenWeapon += 1;
        // The index wraps after Weapons.Length back to 1; BuyButtons needs at least Weapons.Length
        // entries.
        if(ChoosenWeapon > (Weapons.Length))
            {
            ChoosenWeapon = 1;
            }
        foreach(GameObject BuyBut in BuyButtons)
        {
            BuyBut.SetActive(false);
        }
        BuyButtons[ChoosenWeapon - 1].SetActive(true);

    }

    public void PreviousWeapon()
    {
        // The same angle as NextWeapon in the opposite direction, so one step each way returns the
        // carousel to where it was.
        WeaponSystem.transform.Rotate(0, -27.69231f, 0);
        ChoosenWeapon -= 1;
        if (ChoosenWeapon < 1)
            {
            ChoosenWeapon = Weapons.Length;
            }
        foreach (GameObject BuyBut in BuyButtons)
        {
            BuyBut.SetActive(false);
        }
        BuyButtons[ChoosenWeapon - 1].SetActive(true);
    }

    public void ChooseWeaponVoid()
    {
        MenuLocations.SetActive(false);
        WeaponSystem.SetActive(true);
        Plane.SetActive(true);
        ChooseWeapon.SetActive(true);
        foreach (GameObject BuyBut in BuyButtons)
        {
            BuyBut.SetActive(false);
        }
        BuyButtons[ChoosenWeapon - 1].SetActive(true);

        // The camera is placed at a fixed pose, and CameraPosMenu is disabled so it does not move
        // the camera away again.
        GameObject.Find("Main Camera").transform.position = new Vector3(0, -0.12f, -4.13f);
        GameObject.Find("Main Camera").transform.eulerAngles = new Vector3(0, 0, 0);
        GameObject.Find("Main Camera").GetComponent<CameraPosMenu>().enabled = false; //Disable Camera
    }

    public void StartLoad()
    {
        // Entering Arena uses one ticket, e.g. 2 becomes 1, before the scene loads.
        if(ChoosenLevel == "Arena")
            {
            int tickets = Encrypt.GetInt("Ticket");
            tickets -= 1;
            Encrypt.SetInt("Ticket", tickets);
            }
        SceneManager.LoadScene(ChoosenLevel);
    }
}
