// Stand-in for the waypoint system's SWS.splineMove: moves its object along its waypoints at its speed,
// straight between points, looping; Pause stops it until Resume.
using UnityEngine;

namespace SWS;

public class splineMove : MonoBehaviour
{
    public Vector3[] waypoints;
    public float speed = 5;
    int next;
    bool paused;

    void Update()
    {
        if (paused)
            return;
        transform.position = Vector3.MoveTowards(transform.position, waypoints[next], speed * Time.deltaTime);
        if ((transform.position - waypoints[next]).magnitude < 1e-4f)
            next = (next + 1) % waypoints.Length;
    }

    public void Pause(float seconds) => paused = true;

    public void Resume() => paused = false;
}
