using UnityEngine;

/// <summary>
/// No behaviour; it adds nothing to the object it is attached to.
/// </summary>
public class AnimationContractKiller : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
