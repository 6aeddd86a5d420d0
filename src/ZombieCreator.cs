/*
 * Spawns a level's zombies, tracks the live ones and sets their behaviour by distance to the
 * player. Awake works out the zombie total and spawn interval from the scene name and
 * fast-forwards time. FixedUpdate spawns on a timer: one zombie at a random spawner, or a burst
 * from each Wave whose shot flag is raised. It ends the fast-forward once a zombie comes near, and
 * every quarter second it prunes dead entries and sets each zombie's looks, attack state and
 * obstacle avoidance. Win is called once, after every zombie has spawned and none is left alive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ZombieCreator : MonoBehaviour
{
    [Header("ZOMBIE")]
    private Transform Player;
    private Vector3 PlayerPos;
    private Quaternion PlayerRot;
    private Vector3 PlayerScale = Vector3.one;
    public GameObject[] zombies;
    public int totalZombies;
    public float distanceClose;
    public float distanceTooClose;

    [Header("SPAWNERS")]
    public Transform[] spawners;

    [Header("OTHER")]
    public float delay;
    public float delayIncrease;
    public Text ZombiesLeft;
    public float distanceOffObst = 4;

    [Header("Read Only")]
    public List<Transform> aliveZombies;
    public int amountOfZombies;

    private float myTime;
    private float myUpdateTime;
    [HideInInspector]
    public bool isPlayerDead;

    [HideInInspector]
    public bool paused;

    public bool WinCalled;

    public Transform savePos;
    public Wave[] Waves;

    void Awake()
    {
        AudioListener.pause = true;
        // Time runs 20 times faster with audio paused until FixedUpdate finds a zombie within half
        // of distanceClose; that restores normal speed and hides LoadScreen.
        Time.timeScale = 20;
        Player = GameObject.Find("Player").transform;
        PlayerPos = Player.position;
        PlayerRot = Player.rotation;
        PlayerScale = Player.localScale;
        if (SceneManager.GetActiveScene().name != "Arena")
        {
            // Any scene other than Arena must be named by an integer level n: the total is 5 + 3n
            // and the delay is 3.5 - 0.08n seconds. Scene 10 gives 35 zombies every 2.7 s; scene
            // 40 gives 125 and 0.3, which the clamps below cut to 100 and 1.2.
            totalZombies = 5 + int.Parse(SceneManager.GetActiveScene().name) * 3;
            delay = 3.5f - int.Parse(SceneManager.GetActiveScene().name) * .08f;
            if(SceneManager.GetActiveScene().name == "24" || SceneManager.GetActiveScene().name == "27" || SceneManager.GetActiveScene().name == "29")
            {
                // Levels 24, 27 and 29 replace the computed delay (1.58 for level 24) with 1.8
                // before clamping.
                delay = 1.8f;
            }
            totalZombies = Mathf.Clamp(totalZombies, 0,100);
            delay = Mathf.Clamp(delay, 1.2f, 4);
        }
        else
        {
            ZombiesLeft.gameObject.SetActive(false);
            // Arena hides the counter and sets a total so large that spawning keeps going.
            totalZombies = 9999999;
            delay = 1.5f;
        }
        delayIncrease = 1;
    }

    /// <summary>
    /// Collects up to four Wave objects by their duplicate-style names and stops at the first
    /// missing name; if no object is named Wave, the Waves array set in the inspector is kept.
    /// </summary>
    void Start()
    {
        //Waves
        if (GameObject.Find("Wave"))
        {
            Waves = new Wave[1];
            Waves[0] = GameObject.Find("Wave").GetComponent<Wave>();

            if (GameObject.Find("Wave (1)"))
            {
                Waves = new Wave[2];
                Waves[0] = GameObject.Find("Wave").GetComponent<Wave>();
                Waves[1] = GameObject.Find("Wave (1)").GetComponent<Wave>();

                if (GameObject.Find("Wave (2)"))
                {
                    Waves = new Wave[3];
                    Waves[0] = GameObject.Find("Wave").GetComponent<Wave>();
                    Waves[1] = GameObject.Find("Wave (1)").GetComponent<Wave>();
                    Waves[2] = GameObject.Find("Wave (2)").GetComponent<Wave>();

                    if (GameObject.Find("Wave (3)"))
                    {
                        Waves = new Wave[4];
                        Waves[0] = GameObject.Find("Wave").GetComponent<Wave>();
                        Waves[1] = GameObject.Find("Wave (1)").GetComponent<Wave>();
                        Waves[2] = GameObject.Find("Wave (2)").GetComponent<Wave>();
                        Waves[3] = GameObject.Find("Wave (3)").GetComponent<Wave>();
                    }
                }
            }
        }
    }

	void FixedUpdate()
    {
        // Shows kills as spawned minus still listed; dead entries stay listed until the
        // quarter-second pass prunes them, so the count can lag a kill.
        ZombiesLeft.text = (amountOfZombies - aliveZombies.Count).ToString() + "/" + totalZombies.ToString();

		if (amountOfZombies < totalZombies)
        {
            float time = delay * delayIncrease;
            if (myTime < Time.time)
            {
                myTime = Time.time + time;
                bool[] fireSpawners = new bool[Waves.Length];
                bool isFireSpawner = false;

                for (int i = 0; i < Waves.Length; i++)
                {
                    // Each raised shot flag is consumed here, so one trigger yields one burst.
                    if (Waves[i].shot == true)
                    {
                        fireSpawners[i] = true;
                        isFireSpawner = true;
                        Waves[i].shot = false;
                    }
                }

                if (!isFireSpawner)
                {
                    //defaut
                    int rndSpawner = Random.Range(0, spawners.Length);
                    GameObject Zmb = Instantiate(zombies[Random.Range(0, zombies.Length)], spawners[rndSpawner].position, Quaternion.identity);
                    Zmb.transform.eulerAngles = spawners[rndSpawner].eulerAngles;
                    amountOfZombies++;
                    aliveZombies.Add(Zmb.transform);
                }
                else
                {
                    //fireWave
                    for (int a = 0; a < fireSpawners.Length; a++)
                    {
                        if (fireSpawners[a] == true)
                        {
                            // Each spawn point of a fired wave gets one zombie until the level
                            // total is reached, so a burst can stop partway through a wave.
                            for (int i = 0; i < Waves[a].SpawnerObjects.Length && totalZombies - amountOfZombies > 0; i++)
                            {
                                GameObject Zmb = Instantiate(zombies[Random.Range(0, zombies.Length)], Waves[a].SpawnerObjects[i].position, Quaternion.identity);
                                Zmb.transform.eulerAngles = Waves[a].SpawnerObjects[i].eulerAngles;
                                amountOfZombies++;
                                aliveZombies.Add(Zmb.transform);
                            }
                        }
                    }
                }
            }
		}
        else
        {
            // WinCalled stops Win from firing again on later ticks after the last zombie is gone.
            if (aliveZombies.Count <= 0 && !WinCalled)
            {
                Win();
                WinCalled = true;
            }
        }
        
        if (Time.timeScale > 1)
        {
            for (int i = 0; i < aliveZombies.Count; i++)
            {
                var cpu = aliveZombies[i];
                // Squared distances avoid square roots, and they are measured from the player pose
                // saved in Awake, not from the player's current position.
                float dist = (PlayerPos - cpu.position).sqrMagnitude;
                if (dist < (distanceClose/2) * (distanceClose / 2))
                {
                    Time.timeScale = 1;
                    GameObject.Find("LoadScreen").SetActive(false);
                    if(PlayerPrefs.GetInt("Music") == 1)
                    {
                        AudioListener.pause = false;
                    }
                    else
                    {
                        AudioListener.pause = true;
                    }
                    break;
                }
            }
        }

        if (myUpdateTime < Time.time)
        {
            myUpdateTime = Time.time;
            myUpdateTime += .25f;
            for (int i = 0; i < aliveZombies.Count; i++)
            {
                var cpu = aliveZombies[i];
                // Removing an entry moves the next zombie into index i, so the loop steps back to it.
                if (cpu == null || cpu.GetComponent<Animator>().GetInteger("Death") == 1)
                {
                    aliveZombies.Remove(cpu);
                    i--;
                }
                else
                {
                    float dist = (PlayerPos - cpu.position).sqrMagnitude;
                    // Dividing the squared limit by 6 means within about 0.41 of distanceClose;
                    // with distanceClose 12, the material is swapped inside about 4.9 units.
                    if(dist < distanceClose * distanceClose / 6)
                    {
                        cpu.gameObject.GetComponent<ZombieMat>().MakeReal();
                    }
                    if (dist < distanceClose * distanceClose )
                    {
                        // The EventSystem object's transform is moved to the saved player pose and
                        // passed as the look target.
                        Transform target = GameObject.Find("EventSystem").transform;
                        target.position = PlayerPos;
                        target.rotation = PlayerRot;
                        target.localScale = PlayerScale;
                        cpu.gameObject.GetComponent<ZombieController>().CloseToPlayer(target);
                    }
                    if(dist < distanceOffObst * distanceOffObst)
                    {
                        // Obstacle side-stepping is switched off inside distanceOffObst and is not
                        // switched back on here if the zombie moves away.
                        cpu.gameObject.GetComponent<ZombieObst>().enabled = false;
                    }
                    if (dist < distanceTooClose * distanceTooClose)
                    {
                        // While the player lives, Attack is set to 0 or 1 at random; once
                        // isPlayerDead is set it becomes 2. Outside distanceTooClose it is -1, the
                        // value CloseToPlayer needs before it turns the zombie.
                        if(!isPlayerDead)
                            cpu.gameObject.GetComponent<Animator>().SetInteger("Attack", Random.Range(0, 2));
                        else
                            cpu.gameObject.GetComponent<Animator>().SetInteger("Attack", 2);
                        
                    }
                    else
                    {
                        cpu.gameObject.GetComponent<Animator>().SetInteger("Attack", -1);
                    }
                }
            }
        }
	}

    /// <summary>
    /// Applies rocket splash to the listed zombies. Zombies already dead are pruned, and any zombie
    /// whose health ends at or below zero is killed and credited to the player.
    /// </summary>
    public void RpgBoom(GameObject Rocket,float rocketDist)
    {
        for (int i = 0; i < aliveZombies.Count; i++)
        {
            var cpu = aliveZombies[i];
            if (cpu.GetComponent<Animator>().GetInteger("Death") == 1)
            {
                aliveZombies.Remove(cpu);
                i--;
            }
            else
            {
                float range = (Rocket.transform.position - cpu.position).sqrMagnitude;
                float MaxRange = rocketDist * rocketDist;
                if (range < MaxRange)
                {
                    // range and MaxRange are squared, so kof is the distance ratio to the fourth
                    // power: at half of rocketDist it is 0.25 × 0.25 = 0.0625, turning 100 health
                    // into 6, and nearer zombies keep less.
                    float kof = range / MaxRange * (range / MaxRange);
                    float hp = cpu.gameObject.GetComponent<ZombieController>().health;
                    hp *= kof;
                    cpu.gameObject.GetComponent<ZombieController>().health = (int)Mathf.Round(hp);

                    if (cpu.gameObject.GetComponent<ZombieController>().health <= 0)
                    {
                        // Zombies killed here stay listed with Death set to 1 until a later pass
                        // removes them.
                        cpu.gameObject.GetComponent<ZombieController>().Death();

                        Player.gameObject.GetComponent<FPS>().KillCount++;
                        Player.gameObject.GetComponent<FPS>().earnedMoney += Player.gameObject.GetComponent<FPS>().moneyForKill;
                    }
                }
            }
        }
    }

    public void Win()
    {
        Player.gameObject.GetComponent<FPS>().Win();
    }
}
