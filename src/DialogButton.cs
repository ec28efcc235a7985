using UnityEngine;

/// <summary>
/// HUD button: raises TouchDown_Click_Event with its own object when a touch goes down on its
/// collider, seen through the HUD camera.
/// </summary>
public class DialogButton : MonoBehaviour
{
    public Camera hudcamera;
    public event System.Action<GameObject> TouchDown_Click_Event;

    void Update()
    {
        RaycastHit hit;
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(hudcamera.ScreenPointToRay(Input.mousePosition), out hit)
            && hit.collider.gameObject == gameObject && TouchDown_Click_Event != null)
        {
            TouchDown_Click_Event(gameObject);
        }
    }
}
