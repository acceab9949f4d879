/*
 * Space gives the Rigidbody an upward impulse of forceMagnitude, and A shifts the object 10 units
 * toward negative z just once, because canChangeZ is never set back to true.
 */
using UnityEngine;

public class JumperControl : MonoBehaviour
{

    public float forceMagnitude;
    public Rigidbody rb;

    public bool canChangeZ;
    public Vector3 zChange;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();

        canChangeZ = true;

        zChange = new Vector3(0.0f, 0.0f, -10.0f);
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            rb.AddForce(Vector3.up * forceMagnitude, ForceMode.Impulse);
        }

        if(Input.GetKeyDown(KeyCode.A) && canChangeZ)
        {
            transform.position += zChange;

            canChangeZ = false;
        }
    }
}
