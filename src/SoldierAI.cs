/*
 * Drives an enemy soldier that walks toward targetPoint with a NavMeshAgent while it is farther
 * than attackDist, and inside that range stops the agent, turns toward the object named "Player"
 * and calls Attack every frame. Attack spawns a brief flame effect only when no attack or death
 * animation is playing, restarts the attack animation, and raycasts toward the player, drawing the
 * hit and its reflection as debug lines.
 */
using System;
using UnityEngine;

[Serializable]
public class SoldierAI : MonoBehaviour
{
    public float attackDist;
    public Transform player;
    public Transform target;
    public Transform checkHitByEnemy;
    public AnimationClip moveAnim;
    public AnimationClip attackAnim;
    public AnimationClip idleAnim;
    public AudioClip zombieFootStep;
    public AudioClip zombieAttack1;
    public AudioClip zombieAttack2;
    public Transform model;
    private float tempspeed;
    /// <summary>
    /// Copied into tempspeed in Start and set to 0 once the soldier comes within attack range.
    /// </summary>
    public float localSpeed = 0.8f;
    public NavMeshAgent agent;
    public Transform targetPoint;
    public GameObject flame;
    public GameObject rocketPostion;
    public Transform posGo;
    private float nextFire;
    private float fireRate = 1;
    private float bulletSpeed = 10f;
    private int stopMiniTankFireing;
    private int countBullets;
    private bool isMachineFire;

    public virtual void Start()
    {
        tempspeed = localSpeed;
        // Move loops, but attack plays once, so IsPlaying on the attack clip turns false after
        // each cycle and lets Attack spawn another flame.
        model.animation[moveAnim.name].wrapMode = WrapMode.Loop;
        model.animation[attackAnim.name].wrapMode = WrapMode.Once;
    }

    public virtual void Update()
    {
        agent = GetComponent<NavMeshAgent>();
        // Once the knocked-backward death plays, the agent stays off.
        if (model.animation.IsPlaying("Die_knocked_backward"))
        {
            agent.enabled = false;
        }

        // Chases only when strictly farther than attackDist; with attackDist 5 and a distance of
        // exactly 5, neither this branch nor the attack branch below runs.
        if (!(Vector3.Distance(model.position, targetPoint.position) <= attackDist))
        {
            if (model.animation.IsPlaying("Daying_on_belt") || model.animation.IsPlaying("Daying_squat") || model.animation.IsPlaying("Die_knocked_backward"))
            {
                model.animation.Stop(moveAnim.name);
            }

            else
            {
                agent.SetDestination(targetPoint.position);
                model.animation.Play(moveAnim.name);
            }
        }

        // Strictly closer than attackDist; nothing in this class turns the agent back on, so the
        // soldier stops pathing from here.
        if (!(Vector3.Distance(model.position, targetPoint.position) >= attackDist))
        {
            agent.enabled = false;
            print("hai na");
            // The player is looked up by object name each frame; checkHitByEnemy gets the same
            // transform and serves as the raycast aim in Attack.
            target = GameObject.Find("Player").transform;
            Vector3 relative = target.position - transform.position;
            Quaternion rotation = Quaternion.LookRotation(relative * 2f);
            checkHitByEnemy = GameObject.Find("Player").transform;
            rotation.x = 0;
            rotation.z = 0;
            transform.rotation = rotation;
            localSpeed = 0;
            Attack();
        }
    }

    public virtual void Attack()
    {
        GameObject bullet = null;
        // A flame appears only between attack cycles and while no listed death animation plays,
        // giving at most one flame per attack cycle.
        if (!model.animation.IsPlaying(attackAnim.name) && !model.animation.IsPlaying("Daying_on_belt") && !model.animation.IsPlaying("MRG_Daying_squat") && !model.animation.IsPlaying("Daying_squat"))
        {
            bullet = (GameObject)Instantiate(flame, posGo.transform.position, posGo.transform.rotation);
        }

        // The flame object lives for 0.07 seconds.
        Destroy(bullet, 0.07f);
        model.animation[attackAnim.name].layer = 1;
        model.animation.Play(attackAnim.name);
        // This cross-fade runs on this object's own Animation component, while the other calls use
        // the model's.
        animation.CrossFade(idleAnim.name, 0.2f);
        model.animation.Stop(idleAnim.name);
        Vector3 forward = checkHitByEnemy.transform.position - transform.position;
        RaycastHit hit;
        int random = UnityEngine.Random.Range(0, 5);
        // No maximum distance is given, so the ray stops at the first collider in the player's
        // direction.
        if (Physics.Raycast(transform.position, forward, out hit))
        {
            Vector3 dir = hit.point - transform.position;
            // The reflected vector only feeds the debug ray drawn in the Scene view.
            Vector3 refl = Vector3.Reflect(dir, hit.normal);
            Debug.DrawLine(transform.position, hit.point, Color.red);
            Debug.DrawRay(hit.point, refl, Color.red);
            print(hit.collider.tag);
            if (hit.collider.tag == "Player")
            {
            }
        }
    }

    /// <summary>
    /// Unmutes the AudioSource on the object named "EnemyFireSound"; nothing in this class calls
    /// it.
    /// </summary>
    public virtual void EnemySound()
    {
        GameObject.Find("EnemyFireSound").audio.mute = false;
    }

    public virtual void Main()
    {
    }
}
