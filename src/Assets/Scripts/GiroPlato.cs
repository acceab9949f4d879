/*
 * Spins the object about its up axis at a speed from a fixed table, easing toward a newly drawn
 * target every timeSpin seconds.
 */
using UnityEngine;

public class GiroPlato : MonoBehaviour
{
    public float turnspeed;
    public float currentTurnSpeed;
    public float timeSpin;

    private int[] speedArray = { -30, -20, -14, 0, 14, 20, 30 };

    private void Start()
    {
        // Start rejects 0 so the plate begins moving, but ChangeSpeed accepts 0, which lets the
        // plate slow to a stop.
        do
        {
            turnspeed = speedArray[Random.Range(0, speedArray.Length)];
        }
        while (turnspeed == 0);

        Invoke("ChangeSpeed", timeSpin);
    }

    private void Update()
    {
        currentTurnSpeed = Mathf.Lerp(currentTurnSpeed, turnspeed, Time.deltaTime);
        transform.Rotate(Vector3.up * currentTurnSpeed * Time.deltaTime);
    }

    private void ChangeSpeed()
    {
        turnspeed = speedArray[Random.Range(0, speedArray.Length)];
        Invoke("ChangeSpeed", timeSpin);
    }
}
