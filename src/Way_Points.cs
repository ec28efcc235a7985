using UnityEngine;

/// <summary>
/// Patrol: while enabled, the animal faces its current way point and walks to it at its own
/// height, then takes the next, round and round.
/// </summary>
public class Way_Points : MonoBehaviour
{
    public Transform[] waypoints;
    public float speed = 2f;
    private int current;

    void Update()
    {
        Vector3 target = waypoints[current].position;
        target.y = transform.position.y;
        transform.LookAt(waypoints[current]);
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, target) < 0.01f)
        {
            current = (current + 1) % waypoints.Length;
        }
    }
}
