using UnityEngine;

/// <summary>
/// Holds no logic yet and implements no reward check.
/// </summary>
public class CombackTomorrow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
