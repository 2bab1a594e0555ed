using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    private Rigidbody2D rigid;

    public float accelerate = 10.0f;
    public float rotationSpeed = 180.0f;

    void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
        
    }

    void Accelerate()
    {
        float v = Input.GetAxis("Vertical");
        // GetAxis is smoothed to -1..1; the force is applied each physics step, not each rendered
        // frame.
        rigid.AddForce(transform.up * v * accelerate);
    }

    void Rotate()
    {
        float h = Input.GetAxis("Horizontal");
        // Rotating about back makes positive horizontal input turn clockwise.
        transform.Rotate(Vector3.back, rotationSpeed * h * Time.deltaTime);
    }

    void FixedUpdate()
    {
        Accelerate();
        Rotate();
    }
}
