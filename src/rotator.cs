using UnityEngine;

/// <summary>
/// Spins the object around world axes at direction times speed degrees per second.
/// </summary>
public class rotator : MonoBehaviour
{
    public Vector3 direction = Vector3.zero;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime keeps the spin rate independent of frame rate.
        transform.Rotate(direction * Time.deltaTime * speed,Space.World);
    }
}
