/*
 * Runs one zombie. At spawn it picks a random voice clip and one of three walk modes, and modes 0
 * and 2 skew its heading by a yaw offset that later turns keep. ZombieCreator turns it with
 * CloseToPlayer, ZombieObst shifts it sideways with OffsetPos, and Death starts the death
 * animation and switches off its sound, obstacle avoidance and this script.
 */
using UnityEngine;

public class ZombieController : MonoBehaviour
{
    [HideInInspector]
    public bool alive = true;

    [HideInInspector]
    public Animator animator;

    private GameObject player;

    public Transform Rays;

    public AudioClip[] ZombieSounds;
    private float offsetRot;
    private Vector3 startRot;

    public int health;
    private int walkMode;

    void Awake()
    {
        GetComponent<AudioSource>().clip = ZombieSounds[Random.Range(0, ZombieSounds.Length)];
        GetComponent<AudioSource>().enabled = true;

        animator = GetComponent<Animator>();
        animator.SetInteger("Walk", walkMode = Random.Range(0, 3));

        player = GameObject.Find("Player");
    }

    void Start()
    {
        startRot = transform.eulerAngles;
        if (walkMode == 0)
        {
            Vector3 newRot = transform.eulerAngles;
            offsetRot = 15;
            newRot.y += offsetRot;
            transform.eulerAngles = newRot;

            // Rays gets the opposite yaw offset, read after the body turn has already been
            // applied.
            newRot = Rays.eulerAngles;
            newRot.y -= offsetRot;
            Rays.eulerAngles = newRot;
        }
        if (walkMode == 2)
        {
            Vector3 newRot = transform.eulerAngles;
            offsetRot = -8.6f;
            newRot.y += offsetRot;
            transform.eulerAngles = newRot;

            newRot = Rays.eulerAngles;
            newRot.y -= offsetRot;
            Rays.eulerAngles = newRot;
        }
    }

    public void Strike(int damage)
    {
        player.GetComponent<FPS>().HealthVoid(damage);
    }

    public void CloseToPlayer(Transform target)
    {
        // The zombie turns only while Attack is -1, which ZombieCreator sets whenever the zombie
        // is outside distanceTooClose.
        if(animator.GetInteger("Attack") == -1)
        {
            transform.LookAt(target);
            Vector3 rotation = transform.eulerAngles;
            rotation.x = 0;
            // Pitch and roll are zeroed so LookAt cannot tilt the body, and offsetRot is added
            // back so walk modes 0 and 2 keep their skewed heading.
            rotation.y += offsetRot;
            rotation.z = 0;
            transform.eulerAngles = rotation;
        }
    }

    public void FirstAttack()
    {
        animator.SetInteger("Attack", 1);
    }

    public void OffsetPos(int number)
    {
        // The sign of number is flipped: ZombieObst passes 1 to move toward negative local x at
        // about 0.77 units per second.
        transform.Translate(-number / 1.3f * Time.deltaTime,0,0);
    }

    public void Death()
    {
        alive = false;
        animator.enabled = true;
        // ZombieCreator checks for Death set to 1 when it drops this zombie from its alive list.
        animator.SetInteger("Death", 1);
        GetComponent<AudioSource>().enabled = false;
        GetComponent<ZombieObst>().enabled = false;
        GetComponent<ZombieController>().enabled = false;
    }

    public void AnimOff()
    {
        Destroy(gameObject, 3);
    }
}
