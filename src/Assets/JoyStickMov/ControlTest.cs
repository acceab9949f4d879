/*
 * Drives the object directly from input each physics step: x stays where it started, while the
 * horizontal and vertical axes, scaled by controlFactor, set y and z.
 */
using UnityEngine;

public class ControlTest : MonoBehaviour
{
    public Vector3 controlPosition;
    public float controlFactor;

    public float xPosition;

    private void Start()
    {
        xPosition = transform.position.x;
    }

    private void FixedUpdate()
    {
        controlPosition = new Vector3(xPosition, Input.GetAxis("Horizontal") * controlFactor, Input.GetAxis("Vertical") * controlFactor);

        transform.position = controlPosition;

        Debug.Log(controlPosition);
    }
}
