using UnityEngine;

/// <summary>
/// Startup scene that goes straight to the Story scene.
/// </summary>
public class InitialMgr : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.LoadLevel ("Story");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
