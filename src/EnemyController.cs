using UnityEngine;
using System.Collections;

/// <summary>
/// Holds spawn points and enemy prefabs from the Inspector. Both position lists start empty.
/// </summary>
public class EnemyController : MonoBehaviour {

    public GameObject[] generateposition;
    public GameObject[] enemy;
    private ArrayList positionsx;
    private ArrayList positionsz;
    private Vector3 positions;
	// Use this for initialization
	void Start () {
        positionsx = new ArrayList();
        positionsz = new ArrayList();
	}
	
	// Update is called once per frame
	void Update () {

	}
}
