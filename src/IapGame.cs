/*
 * Runs an in-game ammunition shop that charges a "Money" balance, read and written through
 * Encrypt. DelayedStart copies the player's FPS bullet counts as base pack sizes and scales the
 * prices. DelayedStart2 labels three pack sizes for the current weapon. Buy spends money and adds
 * bullets, or opens the IAP panel when funds are short. Update refreshes the money labels and
 * credits any completed Purchaser payment found on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.AI;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

public class IapGame : MonoBehaviour
{
    /// <summary>
    /// Next whole second of Time.time at which the money labels are refreshed.
    /// </summary>
    int timeCount;

    public GameObject ammoBuyerPanel;

    public int[] BulletsCost;
    public int[] standardAmount;
    public GameObject successfullyBought;
    public GameObject IAP;
    public Text amount1, amount2, amount3;
    public Text[] moneyText;
    public Text[] BulletCostText;
    [HideInInspector]
    public int indexCostMultiplyer;

    public void DelayedStart()
    {
        if (GameObject.Find("Player"))
        {
            // Snapshot of the player's bullet counts at this moment, used as the base for every
            // pack size.
            standardAmount = new int[GameObject.Find("Player").GetComponent<FPS>().AllBullets.Length];
            for (int i = 0; i < GameObject.Find("Player").GetComponent<FPS>().AllBullets.Length; i++)
            {
                standardAmount[i] = GameObject.Find("Player").GetComponent<FPS>().AllBullets[i];
            }
            for ( int x=0;x< BulletsCost.Length;x++)
            {
                // Prices are scaled in place, so each call multiplies the stored costs again.
                BulletsCost[x] *= indexCostMultiplyer;
                BulletCostText[x].text = "$" + BulletsCost[x];
            }
            UpdateMoney();
        }
        DelayedStart2();
    }
    public void DelayedStart2()
    {
        if (GameObject.Find("Player"))
        {
            int currentNumber = GameObject.Find("Player").GetComponent<FPS>().weaponNumber;
            // Labels are half, one and two times the base: with a base of 30 they read x15, x30
            // and x60.
            amount1.text = "x" + (standardAmount[currentNumber] / 2).ToString();
            amount2.text = "x" + (standardAmount[currentNumber]).ToString();
            amount3.text = "x" + (standardAmount[currentNumber] * 2).ToString();
            UpdateMoney();
        }
    }
    public void buyMoreAmmo()
    {
        DelayedStart2();
        ammoBuyerPanel.SetActive(true);
        GameObject.Find("Player").GetComponent<FPS>().PauseVoid("ammo");
    }

    public void UpdateMoney()
    {
        int money = Encrypt.GetInt("Money");
        
        for (int i = 0; i < moneyText.Length; i++)
        {
            moneyText[i].text = "$" + money;
        }
    }
    public void Update()
    {
        // timeCount advances by one per refresh, so labels update about once a second; if it lags
        // far behind Time.time, it catches up one step per frame.
        if (Time.time > timeCount)
        {
            UpdateMoney();
            timeCount++;
        }
        if (GetComponent<Purchaser>().paid)
        {
            // Pending ticket and money amounts are added to the stored totals, then zeroed along
            // with paid so each payment is credited only once.
            int i = GetComponent<Purchaser>().setTicket;
            
            i += Encrypt.GetInt("Ticket");
            Encrypt.SetInt("Ticket", i);

            int x = GetComponent<Purchaser>().setMoneyValue;
            x += Encrypt.GetInt("Money");
            Encrypt.SetInt("Money", x);

            UpdateMoney();
            GetComponent<Purchaser>().setMoneyValue = 0;
            GetComponent<Purchaser>().setTicket = 0;
            GetComponent<Purchaser>().paid = false;
         }
        
        
    }

    public void Buy(int number)
    {
        
        int money = Encrypt.GetInt("Money");
        if (money>=BulletsCost[number])
        {
            money -= BulletsCost[number];
            Encrypt.SetInt("Money", money);
            
            // Pack index 0, 1 or 2 maps to 1, 2 or 4 halves of the base; any other valid index
            // still charges but adds no bullets.
            float bulletsMultiplyer = 0;
            if (number == 0)
            {
                bulletsMultiplyer = 1;
                
            }
            if (number == 1)
            {
                bulletsMultiplyer = 2;
            }
            if (number == 2)
            {
                bulletsMultiplyer = 4;
            }

            int currentNumber = GameObject.Find("Player").GetComponent<FPS>().weaponNumber;
            // Integer division happens before multiplying: a base of 30 gives 15, so the packs add
            // 15, 30 or 60.
            GameObject.Find("Player").GetComponent<FPS>().AllBullets[currentNumber] += (int)((standardAmount[currentNumber] / 2) * bulletsMultiplyer);

            GameObject.Find("Player").GetComponent<FPS>().AllAmmo.text = GameObject.Find("Player").GetComponent<FPS>().AllBullets[currentNumber].ToString();
            
            successfullyBought.SetActive(true);
            GameObject.Find("Player").GetComponent<FPS>().PlusAmmo.gameObject.SetActive(false);

            UpdateMoney();
        }
        else
        {
            IAP.SetActive(true);
        }
    }   
}
