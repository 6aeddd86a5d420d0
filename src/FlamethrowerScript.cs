/*
 * Damages zombies inside this object's trigger and fades its sound in or out. The trigger
 * callbacks keep enteredZombies as a list of the root objects of colliders tagged Zombie. Update
 * takes one health point from each listed zombie on frames when act is set. When a zombie's health
 * reaches zero, Update gives the player's FPS a kill and the reward money and removes the zombie
 * from the list. Update clears act every frame, so damage goes on only while other code sets act
 * each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlamethrowerScript : MonoBehaviour
{
    public List<GameObject> enteredZombies;

    public bool act;

    [HideInInspector]
    public bool changeVolume;
    public int volumeSpeed;
    [HideInInspector]
    public int volumeWay;
    public AudioSource audioS;

    /// <summary>
    /// Moves the volume by volumeSpeed per second toward 0 when volumeWay is -1, or toward 0.5 when
    /// it is 1; any other volumeWay, or changeVolume false, leaves the volume unchanged.
    /// </summary>
    void FixedUpdate()
    {
        if (changeVolume && volumeWay == -1 && audioS.volume > 0)
        {
            audioS.volume += Time.deltaTime * volumeSpeed * volumeWay;
        }
        if (changeVolume && volumeWay == 1 && audioS.volume < .5f)
        {
            audioS.volume += Time.deltaTime * volumeSpeed * volumeWay;
        }
    }

    void Update()
    {
        if (act)
        {
            // Removing an entry moves the next zombie into index i, so the loop steps back to it.
            for (int i = 0; i < enteredZombies.Count; i++)
            {
                if (enteredZombies[i] != null)
                {
                    enteredZombies[i].GetComponent<ZombieController>().health--;

                    if(enteredZombies[i].GetComponent<ZombieController>().health == 0)
                    {
                        GameObject.Find("Player").GetComponent<FPS>().KillCount++;
                        GameObject.Find("Player").GetComponent<FPS>().earnedMoney += GameObject.Find("Player").GetComponent<FPS>().moneyForKill;

                        enteredZombies[i].GetComponent<ZombieController>().Death();
                        enteredZombies.Remove(enteredZombies[i]);
                        i--;
                    }
                }
            }
        }
        act = false;
    }

    void OnTriggerEnter(Collider other)
    {
        bool haveZombie = false;
        if(other.tag == "Zombie")
        {
            for (int i = 0; i < enteredZombies.Count; i++)
            {
                // Roots are compared, so a zombie with several colliders is listed only once.
                if(other.gameObject.transform.root.gameObject == enteredZombies[i])
                    haveZombie = true;
            }
            if (!haveZombie)
                enteredZombies.Add(other.gameObject.transform.root.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Zombie")
        {
            enteredZombies.Remove(other.gameObject.transform.root.gameObject);
        }
    }
}
