/*
 * Sets a one-time shot flag once the ZombieCreator on "Spawners" counts more zombies than percents
 * percent of its total.
 */
using UnityEngine;

public class Wave : MonoBehaviour {

	// Use this for initialization

    ZombieCreator Spawners;
    public Transform[] SpawnerObjects;
    public int percents;
    [HideInInspector]
    public bool shot;
    bool hasShoted;
    void Start () {
		
        if(GameObject.Find("Spawners"))
        {
            Spawners = GameObject.Find("Spawners").GetComponent<ZombieCreator>();
        }
        else
        {
            Debug.Log("Can't find spawners");
        }

	}
	
	// Update is called once per frame
	void Update ()
    {
		
        // With totalZombies 200 and percents 25 the threshold is 50, so shot is set at 51;
        // hasShoted stops it firing again.
        if (hasShoted == false && Spawners.amountOfZombies > Spawners.totalZombies / 100f * percents)
        {
            Debug.Log("shot");
            shot = true;
            hasShoted = true;
        }
	}
}
