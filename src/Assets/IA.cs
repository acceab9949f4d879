/*
 * Makes the AI character hop by itself: when it enters a trigger tagged "Rayo" while alive and not
 * already airborne, it gets an upward impulse of 7 and jumping stays true for one second.
 */
using UnityEngine;

public class IA : MonoBehaviour
{
    public bool jumping;
    public Animator anim;
    public Rigidbody playerRigidbody;
    public MovIA movIAScript;

    private void OnTriggerEnter(Collider col)
    {
        // MovIA reads jumping from this child component to skip damage, so this hop is the AI's
        // dodge.
        if (!movIAScript.muerto && col.gameObject.CompareTag("Rayo") && !jumping)
        {
            jumping = true;
            Invoke("stopJump", 1f);
            playerRigidbody.AddForce(Vector3.up * 7, ForceMode.Impulse);
        }
    }

    private void Jump()
    {
        jumping = true;
        Invoke("stopJump", 1f);
        playerRigidbody.AddForce(Vector3.up * 7, ForceMode.Impulse);

    }

    private void stopJump()
    {
        jumping = false;
    }
}
