using UnityEngine;

/// <summary>
/// Reads its public enabled flag each frame in Update.
/// </summary>
public class EnemyRun : MonoBehaviour {
    public bool enabled;
	// Use this for initialization
	void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
        if (enabled)
        {
        }

	}
}
