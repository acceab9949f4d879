/*
 * Controls one human character, chosen by playerNumber 1 or 2. Each physics step it reads that
 * player's input axes, moves and turns the character through the Rigidbody, and drives the running
 * animation and dust particles. A jump key sets isJumping for one second, during which Rayo
 * triggers do no damage, and any hit also gives 1.5 seconds of invulnerability. Each hit hides one
 * life icon. Losing the third life marks the player dead, which zeroes all further input, and
 * tells GameManager which player died.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{

    public float speed = 6f;
    public int playerNumber = 1;
    public int vidas = 3;

    public bool isJumping;
    public bool walking;

    private Vector3 movement;
    private Animator anim;
    private Rigidbody playerRigidbody;

    public bool invulnerable;

    public bool muerto;

    public ParticleSystem stepParticleSystem;

    public Image v1;
    public Image v2;
    public Image v3;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        playerRigidbody = GetComponent<Rigidbody>();

        // The spawn points are mirrored on x, and each character faces diagonally inward and
        // toward negative z.
        if (playerNumber == 1)
        {
            Turning(new Vector3 (1, 0,-1));

            transform.position = new Vector3(-6, 0, -2);
        }
        else if (playerNumber == 2)
        {
            Turning(new Vector3(-1, 0, -1));

            transform.position = new Vector3(6, 0, -2);
        }
    }

    private void FixedUpdate()
    {
        float horizontal = 0f;
        float vertical = 0f;

        if (playerNumber == 1 && !muerto)
        {
            horizontal = Input.GetAxisRaw("HorizontalJ1");
            vertical = Input.GetAxisRaw("VerticalJ1");
        }
        else if (playerNumber == 2 && !muerto)
        {
            horizontal = Input.GetAxisRaw("HorizontalJ2");
            vertical = Input.GetAxisRaw("VerticalJ2");
        }

        movement.Set(horizontal, 0f, vertical);

        Move(movement);
        Turning(movement);
        Animating(movement);
    }

    private void Move(Vector3 movement)
    {
        // Input under 0.1 in magnitude counts as idle. Normalizing keeps diagonal input at the
        // same speed as straight input.
        if (movement.magnitude >= 0.1f)
        {
            movement = movement.normalized * speed * Time.deltaTime;

            playerRigidbody.MovePosition(transform.position + movement);
            var emission = stepParticleSystem.emission;
            emission.rateOverTime = 8;
        }
        else
        {
            var emission = stepParticleSystem.emission;
            emission.rateOverTime = 0;
        }

        // Position is clamped to -9..9 on x and z after the move; for example, an x of 9.3 becomes
        // 9.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -9f, 9f), transform.position.y, Mathf.Clamp(transform.position.z, -9f, 9f));
    }

    private void Turning(Vector3 movement)
    {
        // This is skipped when idle, so the character keeps its last facing and LookRotation never
        // gets a zero vector here.
        if (movement.magnitude >= 0.1f)
        {
            Quaternion newRotation = Quaternion.LookRotation(movement);
            playerRigidbody.MoveRotation(newRotation);
        }
    }

    private void Animating(Vector3 movement)
    {
        walking = false;

        if (movement.magnitude >= 0.1f)
        {
            walking = true;
            anim.SetBool("IsRunning", true);
        }
        else
        {
            anim.SetBool("IsRunning", false);
        }


        // Space jumps player 1 and RightControl jumps player 2. A jump is the animation trigger
        // plus the one-second isJumping window.
        if (Input.GetKeyDown(KeyCode.Space) && playerNumber == 1)
        {
            isJumping = true;
            Invoke("stopJump", 1f);
            anim.SetTrigger("Jump");
        }

        if (Input.GetKeyDown(KeyCode.RightControl) && playerNumber == 2)
        {
            isJumping = true;
            Invoke("stopJump", 1f);
            anim.SetTrigger("Jump");
        }

    }

    private void ResetInvulnerable()
    {
        invulnerable = false;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Rayo") && !isJumping && !invulnerable)
        {
            vidas--;

            // Icons are hidden in order: going from 3 to 2 lives hides v1, from 2 to 1 hides v2,
            // and from 1 to 0 hides v3.
            if(vidas == 2)
            {
                v1.enabled = false;
            }
            else if(vidas == 1)
            {
                v2.enabled = false;
            }
            else if (vidas == 0)
            {
                v3.enabled = false;
                muerto = true;
                print("Muere");
                anim.SetTrigger("Die");
                // Releasing all constraints lets physics topple the body.
                playerRigidbody.constraints = RigidbodyConstraints.None;
                var emission = stepParticleSystem.emission;
                emission.rateOverTime = 0;

                GameManager.instance.PlayerWin(playerNumber);
            }

            invulnerable = true;
            Invoke("ResetInvulnerable", 1.5f);
        }
    }

    private void stopJump()
    {
        isJumping = false;
    }
}
