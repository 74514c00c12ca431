/*
 * Keeps the camera at the offset from the Player-tagged object it had at Start, and aims at it in
 * LateUpdate, after that frame's movement.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    private Transform player;
    private Vector3 offset;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        offset = transform.position - player.position;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void LateUpdate()
    {
        transform.position = player.position + offset;
        transform.LookAt(player.position);
    }
}
