using UnityEngine;

/// <summary>
/// Holds the boy and girl opening clips for the inspector. It does not play them itself.
/// </summary>
public class PlayOpBGM : MonoBehaviour {
	public AudioClip opBoyclip;
	public AudioClip opGirlclip;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
