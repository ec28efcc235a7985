using UnityEngine;

/// <summary>
/// On the player's fourth child: sets startrunning when a hippo enters its trigger box.
/// </summary>
public class HipoCollision : MonoBehaviour
{
    public bool startrunning;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "hipoenemy")
        {
            startrunning = true;
        }
    }
}
