using UnityEngine;

/// <summary>
/// Marks the animal once the player has touched it; from then on Bear leaves it alone.
/// </summary>
public class GoatCollisionScript : MonoBehaviour
{
    public bool iscollided;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            iscollided = true;
        }
    }
}
