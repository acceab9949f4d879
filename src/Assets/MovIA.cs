/*
 * Moves the AI character along a repeating four-leg diagonal path and tracks its lives. Each
 * physics step advances a tick counter, and every maxTiming ticks the phase goes up; phase modulo
 * 4 picks one of four diagonal headings, which Move and Turning apply through the Rigidbody. A ray
 * hit costs a life unless the child IA is mid-jump or the 1.5-second invulnerability is active.
 * Losing the last life marks the AI dead, which zeroes its movement, and reports it to GameManager
 * as player 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovIA : MonoBehaviour
{
    public float speed = 6f;
    public int vidas = 3;

    public int timing, maxTiming;
    public int phase;

    private Vector3 movement;
    private Rigidbody IARigidbody;
    private Animator anim;
    public bool invulnerable;
    public bool muerto;

    private void Awake()
    {
        IARigidbody = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();

    }

    private void FixedUpdate()
    {
        timing++;

        // This is an equality test that resets timing to zero, so with maxTiming 50 the heading
        // changes every 50 fixed steps.
        if(timing == maxTiming)
        {
            phase++;
            timing = 0;
        }

        if (muerto)
        {
            movement.Set(0f, 0f, 0f);
        }
        else if (phase % 4 == 0)
        {
            movement.Set(1.0f, 0f, 1.0f);
        }
        else if (phase % 4 == 1)
        {
            movement.Set(1.0f, 0f, -1.0f);
        }
        else if (phase % 4 == 2)
        {
            movement.Set(-1.0f, 0f, -1.0f);
        }
        else if (phase % 4 == 3)
        {
            movement.Set(-1.0f, 0f, 1.0f);
        }

        Move(movement);
        Turning(movement);
    }

    private void Move(Vector3 movement)
    {
        // Normalizing keeps a diagonal like (1,0,1) at speed units per second rather than about
        // 1.41 times that.
        movement = movement.normalized * speed * Time.deltaTime;

        IARigidbody.MovePosition(transform.position + movement);
    }

    private void Turning(Vector3 movement)
    {
        Quaternion newRotation = Quaternion.LookRotation(movement);
        IARigidbody.MoveRotation(newRotation);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Rayo") && !GetComponentInChildren<IA>().jumping && !invulnerable)
        {
            vidas--;

            if (vidas == 0)
            {
                print("Muere IA");
                anim.SetTrigger("Die");
                muerto = true;
                GameManager.instance.PlayerWin(2);
            }

            invulnerable = true;
            Invoke("ResetInvulnerable", 1.5f);
        }
    }

    private void ResetInvulnerable()
    {
        invulnerable = false;
    }

    private void Animating(Vector3 movement)
    {
        bool walking = false;

        if (movement.magnitude <= 0.1f)
        {
            walking = true;

        }

        anim.SetBool("IsWalking", walking);
    }

}
