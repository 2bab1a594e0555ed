using UnityEngine;

public class VirusMove : MonoBehaviour
{
    private Rigidbody2D rigid;

    public float accelerate = 5.0f;
    public float rotationSpeed = 120.0f;

    void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
    }

    void Accelerate()
    {
        if (Input.GetKey(KeyCode.I))
            rigid.AddForce(transform.up * accelerate);
    }
    void Backward()
    {
        if (Input.GetKey(KeyCode.K))
            rigid.AddForce(-transform.up * accelerate);
    }
    void RotateRight()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the turn rate is
        // rotationSpeed degrees per second.
        if (Input.GetKey(KeyCode.L))
            transform.Rotate(Vector3.back, rotationSpeed * Time.deltaTime);
    }
    void RotateLeft()
    {
        if (Input.GetKey(KeyCode.J))
            transform.Rotate(Vector3.back, -rotationSpeed * Time.deltaTime);
    }

    void FixedUpdate()
    {
        Accelerate();
        Backward();
        RotateRight();
        RotateLeft();
    }
}
