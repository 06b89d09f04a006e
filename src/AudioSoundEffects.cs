using UnityEngine;

public class AudioSoundEffects : MonoBehaviour {

	private RoadCarMovement road;

	public AudioClip femaleShout;
	
	// Use this for initialization
	void Start () {
	
		road = FindObjectOfType (typeof(RoadCarMovement)) as RoadCarMovement;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Plays the shout at full volume alongside any clip already playing.
	/// </summary>
	public void FemaleSound()
	{
		audio.PlayOneShot (femaleShout,1f);
	}
}
