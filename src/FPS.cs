using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player: the menu's three weapon slots in hand, firing, health and death, the win and the
/// round's money.
/// </summary>
public class FPS : MonoBehaviour
{
    public GameObject[] Weapons;
    public int weaponNumber;
    [HideInInspector]
    public int lastWeapon;
    [HideInInspector]
    public int damage;
    public int currentHealthCount = 5;
    public int maxHealthCount = 5;
    public int KillCount;
    public int earnedMoney;
    public int moneyForKill;
    public int[] AllBullets;
    public Text AllAmmo;
    public GameObject PlusAmmo;

    [Header("END OF ROUND")]
    public GameObject WinLosePanel;
    public GameObject WinPanel;
    public GameObject LosePanel;
    public Text TotalMoney;

    private int[] slots;
    private Weapon flame;
    private bool flameFired;
    private int paidMoney;

    /// <summary>
    /// Takes the menu's slots (-1 is empty) with the first filled one in hand, then gives the ammo
    /// shop its figures: the level's number prices the packs, 1 in the arena.
    /// </summary>
    void Start()
    {
        slots = new int[] { PlayerPrefs.GetInt("FirstWeapon"), PlayerPrefs.GetInt("SecondWeapon"), PlayerPrefs.GetInt("ThirdWeapon") };
        ChangeWeaponVoid(System.Array.FindIndex(slots, w => w >= 0));

        IapGame shop = GameObject.Find("Canvas").GetComponent<IapGame>();
        string level = SceneManager.GetActiveScene().name;
        shop.indexCostMultiplyer = level == "Arena" ? 1 : int.Parse(level);
        shop.DelayedStart();
    }

    /// <summary>
    /// The flame burns only on frames when the fire button is held.
    /// </summary>
    void Update()
    {
        if (flame != null && !flameFired)
        {
            flame.EndFlame();
            flame = null;
        }
        flameFired = false;
    }

    /// <summary>
    /// Called by the slot buttons with the slot, 0 to 2; an empty slot changes nothing.
    /// </summary>
    public void ChangeWeaponVoid(int slot)
    {
        if (slot < 0 || slots[slot] < 0)
        {
            return;
        }
        weaponNumber = slots[slot];
        for (int i = 0; i < Weapons.Length; i++)
        {
            Weapons[i].SetActive(i == weaponNumber);
        }
        GetComponent<Animator>().SetInteger("ChangeWeapon", weaponNumber);
        Weapons[weaponNumber].GetComponent<Weapon>().ApplySettings();
        AllAmmo.text = AllBullets[weaponNumber].ToString();
        PlusAmmo.SetActive(AllBullets[weaponNumber] <= 0);
    }

    /// <summary>
    /// Called by the fire button: one shot of the weapon in hand for one bullet. Without bullets the
    /// plus-ammo button shows instead.
    /// </summary>
    public void FireVoid()
    {
        if (!enabled || Time.timeScale == 0)
        {
            return;
        }
        if (AllBullets[weaponNumber] > 0)
        {
            AllBullets[weaponNumber]--;
            AllAmmo.text = AllBullets[weaponNumber].ToString();
            Weapon weapon = Weapons[weaponNumber].GetComponent<Weapon>();
            if (weapon.Bazooka)
            {
                weapon.Rocket();
            }
            else if (weapon.Flamethrower)
            {
                weapon.FlamethrowerVoid();
                weapon.Flame.GetComponent<FlamethrowerScript>().act = true;
                flame = weapon;
                flameFired = true;
            }
            else
            {
                Shoot(weapon.hitDistance);
            }
        }
        PlusAmmo.SetActive(AllBullets[weaponNumber] <= 0);
    }

    /// <summary>
    /// A ray from the view: a live zombie hit loses damage health and at 0 or below dies and pays.
    /// </summary>
    private void Shoot(float distance)
    {
        Transform view = GameObject.Find("Player_Rot").transform;
        RaycastHit hit;
        if (Physics.Raycast(view.position, view.TransformDirection(Vector3.forward), out hit, distance))
        {
            ZombieController zombie = hit.collider.transform.root.GetComponent<ZombieController>();
            if (zombie != null && zombie.alive)
            {
                zombie.health -= damage;
                if (zombie.health <= 0)
                {
                    zombie.Death();
                    KillCount++;
                    earnedMoney += moneyForKill;
                }
            }
        }
    }

    /// <summary>
    /// Adds change to the health, at most maxHealthCount. At 0 or below the player dies once;
    /// IapGameMoney's revive undoes the death.
    /// </summary>
    public void HealthVoid(int change)
    {
        if (currentHealthCount <= 0)
        {
            return;
        }
        currentHealthCount = System.Math.Min(currentHealthCount + change, maxHealthCount);
        GameObject.Find("Health").GetComponent<VignetteHealth>().value(currentHealthCount);
        if (currentHealthCount <= 0)
        {
            lastWeapon = weaponNumber;
            GetComponent<Animator>().SetBool("Dead", true);
            enabled = false;
            GameObject.Find("Player_Rot").GetComponent<RotateCam>().enabled = false;
            GameObject.Find("Spawners").GetComponent<ZombieCreator>().isPlayerDead = true;
            EndRound(false);
        }
    }

    /// <summary>
    /// Every zombie is dead: a numbered level opens the next one.
    /// </summary>
    public void Win()
    {
        string level = SceneManager.GetActiveScene().name;
        if (level != "Arena")
        {
            Encrypt.SetInt("Level" + (int.Parse(level) + 1), 1);
        }
        enabled = false;
        EndRound(true);
    }

    /// <summary>
    /// Pays what the round earned since it last paid, and shows the round's total on the end panel.
    /// </summary>
    private void EndRound(bool won)
    {
        Encrypt.SetInt("Money", Encrypt.GetInt("Money") + earnedMoney - paidMoney);
        paidMoney = earnedMoney;
        GameObject.Find("Canvas").GetComponent<IapGameMoney>().earnedMoney = earnedMoney;
        TotalMoney.text = "$" + earnedMoney;
        WinPanel.SetActive(won);
        LosePanel.SetActive(!won);
        WinLosePanel.SetActive(true);
    }

    public void DoubleTotalText()
    {
        TotalMoney.text = "$" + earnedMoney * 2;
    }

    /// <summary>
    /// Pauses the game or resumes it: called on opening a panel and again by its close button.
    /// </summary>
    public void PauseVoid(string panel)
    {
        ZombieCreator creator = GameObject.Find("Spawners").GetComponent<ZombieCreator>();
        creator.paused = !creator.paused;
        Time.timeScale = creator.paused ? 0 : 1;
    }
}
