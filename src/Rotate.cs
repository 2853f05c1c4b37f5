using UnityEngine;

/// <summary>
/// Spins the object around its local X axis.
/// </summary>
public class Rotate : MonoBehaviour
{
    public float speed = 100;

    // Update is called once per frame
    void Update ()
    {
        // Speed is in degrees per second, so 100 makes a full turn in 3.6 s.
        transform.Rotate(Vector3.right * speed * Time.deltaTime);
    }
}
