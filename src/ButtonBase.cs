using UnityEngine;

/// <summary>
/// Has no behaviour; the Unity message methods are empty.
/// </summary>
public class ButtonBase : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
