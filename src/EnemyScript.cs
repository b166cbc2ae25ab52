/*
 * Drives one enemy. FixedUpdate picks the nearest living player between the attack and follow
 * ranges, walks toward it and punches once close enough, while Update handles death and respawn
 * from the life bar. State is shared through Animator bools (Dead, Hit, Punch1) that Player also
 * reads and writes. Player calls GetHit, and OnTriggerStay lands at most one hit per punch through
 * hitPlayer.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyScript : MonoBehaviour
{
    public List<GameObject> players;
    private GameObject targetPlayer = null;
    private CharacterController enemyController;
    public float speed;
    private float closestPlayerDistance;
    private EnemyStatus enemyStatus;
    private Animator animator;
    private float TempTimer;
    private float deadTimer;
    public GameObject lifeBar;
    private ScriptLifeBar bar;
    private bool hitPlayer;

    public float attackDelay;

    public float minDistanceToFollow = 6;
    public float minDistanceBeforeAttack = 3;

    /// <summary>
    /// Walk is the zero value, so a new enemy starts by searching for a target.
    /// </summary>
    private enum EnemyStatus { Walk, Follow, Attack, DelayAttack, Idle };

    // Use this for initialization
    void Start()
    {
        // An attack range under 1.35 is raised to 1.4, so the enemy never tries to close nearer
        // than 1.35.
        if (minDistanceBeforeAttack < 1.35)
        {
            minDistanceBeforeAttack = 1.4f;
        }
        enemyController = this.gameObject.GetComponent<CharacterController>();
        animator = this.gameObject.GetComponent<Animator>();
        bar = lifeBar.GetComponent<ScriptLifeBar>();
        TempTimer = 0;
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        float distance = 0;
        closestPlayerDistance = 1000;
        if (enemyStatus == EnemyStatus.Walk)
        {
            foreach (var player in players)
            {

                if (!player.GetComponent<Animator>().GetBool("Dead"))
                {
                    distance = Vector3.Distance(player.transform.position, this.transform.position);
                    // With the defaults 3 and 6, a player 4 away is picked and one 2 away is not.
                    // Once the status turns to Follow, the search is skipped on later steps.
                    if (distance < minDistanceToFollow && distance < closestPlayerDistance && Mathf.Abs(distance) > minDistanceBeforeAttack)
                    {

                        enemyStatus = EnemyStatus.Follow;
                        targetPlayer = player;
                        closestPlayerDistance = distance;
                    }
                }
            }
        }

        // A dead target sends the enemy back to Walk so that it searches again.
        if (targetPlayer != null && targetPlayer.GetComponent<Animator>().GetBool("Dead"))
        {
            enemyStatus = EnemyStatus.Walk;
            targetPlayer = null;
        }

        if (targetPlayer != null && !animator.GetBool("Dead") && !animator.GetBool("Hit"))
        {
            Vector3 dist = targetPlayer.transform.position - this.transform.position;
            float angle = Mathf.Atan2(dist.z, dist.x);
            Vector3 direction = new Vector3(Mathf.Cos(angle), this.transform.position.y, Mathf.Sin(angle));
            distance = Vector3.Distance(targetPlayer.transform.position, this.transform.position);
            if (Mathf.Abs(distance) > minDistanceBeforeAttack)
            {
                enemyController.Move(new Vector3(direction.x * speed * Time.deltaTime, 0, direction.z * speed * Time.deltaTime));

                // Changing GameObject Direction
                if ((this.transform.position - this.transform.position + new Vector3(direction.x * speed * Time.deltaTime, 0, direction.z * speed * Time.deltaTime)) != Vector3.zero)
                {
                    this.transform.rotation = Quaternion.LookRotation(this.transform.position - this.transform.position + new Vector3(direction.x * speed * Time.deltaTime, 0, direction.z * speed * Time.deltaTime));
                }
                if (Mathf.Abs(enemyController.velocity.x) <= Mathf.Abs(enemyController.velocity.z))
                {
                    animator.SetFloat("Speed", Mathf.Abs(enemyController.velocity.z * 100));
                }
                else
                {
                    animator.SetFloat("Speed", Mathf.Abs(enemyController.velocity.x * 100));
                }
                enemyStatus = EnemyStatus.Follow;
            }
            else
            {
                // A punch starts only after attackDelay seconds have passed since the last one.
                // TempTimer records its start, and clearing hitPlayer lets OnTriggerStay land one
                // new hit.
                if ((Time.time - TempTimer) > attackDelay && !animator.GetBool("Punch1") && !animator.GetBool("Dead") && !animator.GetBool("Hit"))
                {
                    enemyStatus = EnemyStatus.Attack;
                    animator.SetBool("Punch1", true);
                    TempTimer = Time.time;
                    hitPlayer = false;
                }
                else
                {
                    enemyStatus = EnemyStatus.Follow;
                    // With any attackDelay longer than a physics step, this branch clears Punch1
                    // on the step after a punch starts, so a punch stays set for one physics step.
                    animator.SetBool("Punch1", false);
                }
            }
        }
        // Clearing Hit here means a hit from GetHit makes the enemy skip movement for one physics
        // step.
        animator.SetBool("Hit", false);
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player" && animator.GetBool("Punch1"))
        {
            Player player = other.gameObject.GetComponent<Player>();
            if (!hitPlayer)
            {
                hitPlayer = true;
                player.GetHit(5);
            }
            
        }
    }

    public void GetHit()
    {
        animator.SetBool("Hit", true);
        // Each hit removes 0.1 from the bar's y scale, so a bar of 1 empties in ten hits.
        bar.Hit(0.1f);
    }

    void Update()
    {
        // An exact comparison with zero works because ScriptLifeBar.Hit floors the scale at 0.
        if (bar.life == 0 && !animator.GetBool("Dead"))
        {
            animator.SetBool("Dead", true);
            deadTimer = Time.time;
        }
        if ((Time.time - deadTimer) > 3 && animator.GetBool("Dead"))
        {
            // The enemy respawns 20 units further along x at y 1.19. Hit stays set so that the
            // first step skips movement, and Hit(-1) grows the emptied bar back to 1.
            this.gameObject.transform.position = new Vector3(transform.position.x + 20, 1.19f, transform.position.z);
            animator.SetBool("Dead", false);
            animator.SetBool("Hit", true);
            bar.Hit(-1);
            enemyStatus = EnemyStatus.Walk;
            targetPlayer = null;
            
        }
    }
}
