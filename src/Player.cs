/*
 * Moves one player from axis and joystick inputs numbered by player. It also runs a three-step
 * combo of Punch1, Punch2 and Kick as Animator bools, timed from tempo, the time of the first
 * press. EnemyScript calls GetHit to lower the Slider, and OnTriggerStay hits an enemy once per
 * combo step.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    private CharacterController playerControler;
    private Animator animator;

    public float veloc;
    public int player;

    private float speed;

    private float tempo;

    private bool wasAttacked;

    public Slider lifeBarPlayer;

    // Use this for initialization
    void Start()
    {
        tempo = 0;
        playerControler = this.gameObject.GetComponent<CharacterController>();
        // veloc is divided by 100, so a veloc of 10 moves 0.1 units per physics step at full axis.
        // A speed of zero falls back to 1.
        speed = veloc/100;
        if (speed == 0)
        {
            speed = 1;
        }
        animator = this.gameObject.GetComponent<Animator>();
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        if (!animator.GetBool("Dead"))
        {
            // Axis names append the player number, for example Horizontal1 for player 1.
            playerControler.Move(new Vector3(Input.GetAxis("Horizontal" + player) * speed, 0, Input.GetAxis("Vertical" + player) * speed));
            if ((this.transform.position - this.transform.position + new Vector3(Input.GetAxis("Horizontal" + player) * speed, 0, Input.GetAxis("Vertical" + player) * speed)) != Vector3.zero)
            {
                this.transform.rotation = Quaternion.LookRotation(this.transform.position - this.transform.position + new Vector3(Input.GetAxis("Horizontal" + player) * speed, 0, Input.GetAxis("Vertical" + player) * speed));
            }
            if (Mathf.Abs(playerControler.velocity.x) <= Mathf.Abs(playerControler.velocity.z))
            {
                animator.SetFloat("Speed", Mathf.Abs(playerControler.velocity.z * 100));
            }
            else
            {
                animator.SetFloat("Speed", Mathf.Abs(playerControler.velocity.x * 100));
            }
            // This is button 1 of the player's joystick. A player number outside 1 to 4 keeps
            // joystick 1.
            KeyCode button = KeyCode.Joystick1Button1;
            switch (player)
            {
                case 1:
                    button = KeyCode.Joystick1Button1;
                    break;
                case 2:
                    button = KeyCode.Joystick2Button1;
                    break;
                case 3:
                    button = KeyCode.Joystick3Button1;
                    break;
                case 4:
                    button = KeyCode.Joystick4Button1;
                    break;
            }
            if (Input.GetKeyDown(button) && !animator.GetBool("Punch1"))
            {
                animator.SetBool("Punch1", true);
                tempo = Time.time;
                wasAttacked = false;
            }
            else
            {
                // Punch1 ends 0.5 s after the first press. tempo is kept if Punch2 is already
                // running, so the later windows still count from the first press.
                if (animator.GetBool("Punch1") && (Time.time - tempo) >= 0.5)
                {
                    animator.SetBool("Punch1", false);
                    if (!animator.GetBool("Punch2"))
                    {
                        tempo = 0;
                    }
                }
                else if (Input.GetKeyDown(button) && animator.GetBool("Punch1") && !animator.GetBool("Punch2"))
                {
                    // A second press while Punch1 is set adds Punch2 and keeps tempo from the
                    // first press.
                    animator.SetBool("Punch2", true);
                    wasAttacked = false;
                }
                else
                {
                    if (animator.GetBool("Punch2") && (Time.time - tempo) >= 1)
                    {
                        animator.SetBool("Punch1", false);
                        animator.SetBool("Punch2", false);
                        if (!animator.GetBool("Kick"))
                        {
                            tempo = 0;
                        }
                    }
                    else if (Input.GetKeyDown(button) && animator.GetBool("Punch1") && animator.GetBool("Punch2") && !animator.GetBool("Kick"))
                    {
                        // A Kick needs Punch1 and Punch2 both still set, so the third press must
                        // come within 0.5 s of the first. The Kick clears 1.5 s after the first
                        // press.
                        animator.SetBool("Kick", true);
                        wasAttacked = false;
                    }
                    else
                    {
                        if (animator.GetBool("Kick") && (Time.time - tempo) >= 1.5)
                        {
                            animator.SetBool("Kick", false);
                            tempo = 0;
                        }
                    }
                }
            }
            // Hit is cleared every step, so the Hit set by GetHit lasts only until the next
            // physics step.
            animator.SetBool("Hit", false);
        }
    }

    public void GetHit(float value)
    {
        animator.SetBool("Hit", true);
        // Dead depends on the value reading exactly 0. A Slider clamps its value to its minimum,
        // so with a minimum of 0 a hit that overshoots still ends at 0.
        lifeBarPlayer.value -= value;
        if (lifeBarPlayer.value == 0)
        {
            animator.SetBool("Dead", true);
        }
    }

    void OnTriggerStay(Collider other)
    {
        // wasAttacked belongs to the player, so each combo step hits at most one enemy.
        if (other.gameObject.tag == "Enemy" && animator.GetBool("Punch1"))
        {
            EnemyScript enemy = other.gameObject.GetComponent<EnemyScript>();
            if (!wasAttacked)
            {
                enemy.GetHit();
                wasAttacked = true;
            }
        }
    }
}
