using UnityEngine;

/// <summary>
/// On-screen stick: the drag of the touch from where it went down, over radius, cut to length 1.
/// </summary>
public class JoyStick : MonoBehaviour
{
    // Drag in pixels that gives a full stick.
    public float radius = 100f;
    private Vector3 touchStart;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            touchStart = Input.mousePosition;
        }
    }

    /// <summary>
    /// The stick's position; (0, 0) while no touch is down.
    /// </summary>
    public Vector2 GetPosition()
    {
        if (!Input.GetMouseButton(0))
        {
            return new Vector2(0, 0);
        }
        Vector3 drag = Input.mousePosition - touchStart;
        return Vector2.ClampMagnitude(new Vector2(drag.x, drag.y) / radius, 1f);
    }
}
