/*
 * Controls a fired rocket: FixedUpdate counts time, turning on gravity after 5 seconds and
 * destroying the rocket after 15, while the first trigger contact with anything not tagged Player
 * detonates it once and passes the blast to the spawners' ZombieCreator and to a player distance
 * check.
 */
using UnityEngine;

public class Bazooka : MonoBehaviour 
{
    public ParticleSystem RocketBoom;
    public ParticleSystem RocketTrail;
    int damageDist;
    bool hasBlow = false;
    public GameObject rocketMesh;
    float timer = 0.0f;

    void FixedUpdate() 
	{
        if (RocketBoom.isStopped && hasBlow)
        {
            Destroy(this.gameObject);
        }
        timer  += Time.deltaTime;
        if(timer > 5.0)
        transform.GetComponent<Rigidbody>().useGravity = true;

        if (timer > 15)
            Destroy(this.gameObject);
    }
    void OnTriggerEnter (Collider other) {
       
        if (other.tag != "Player" && !hasBlow) 
		{
            hasBlow = true;
            // Damage comes from the weapon the player currently has selected.
            damageDist = GameObject.Find("Player").GetComponent<FPS>().Weapons[GameObject.Find("Player").GetComponent<FPS>().weaponNumber].GetComponent<Weapon>().damage;
            RocketBoom.Play();
            RocketTrail.Stop();
            // The object stays, inert and invisible, until the explosion particles stop and
            // FixedUpdate destroys it.
            rocketMesh.SetActive(false);
            transform.GetComponent<BoxCollider>().enabled = false;
            transform.GetComponent<AudioSource>().Play();
            transform.GetComponent<Rigidbody>().isKinematic = true;           
            GameObject.Find("Spawners").GetComponent<ZombieCreator>().RpgBoom(gameObject, damageDist);
            RpgBoom(gameObject, damageDist);           
		}
    }

    public void RpgBoom (GameObject Rocket, float rocketDist) 
	{
        Transform player = GameObject.Find("Player").transform;
        Vector3 distFps = (Rocket.transform.position - player.position);
        float m_DistanceSqr = distFps.sqrMagnitude;

        // A squared distance below 6 means within about 2.45 units, and it avoids a square root.
        if (m_DistanceSqr<6) 
		{
            player.gameObject.GetComponent<FPS>().HealthVoid(-player.gameObject.GetComponent<FPS>().currentHealthCount);
        }
    }
}
