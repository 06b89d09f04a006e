using UnityEngine;

public class HeroCamera : MonoBehaviour {

	public Transform hero;
	public Transform camPoint;
	public float desDist = 3f;
	public float heroHeight = 2f;
	private bool aim;

	/// <summary>
	/// Places the camera desDist behind and heroHeight above the hero, looking at the hero, or at
	/// camPoint after ChangeCamPoint.
	/// </summary>
	public void ThirdPerson () {
		transform.position = hero.position - hero.forward * desDist + Vector3.up * heroHeight;
		Transform target = aim ? camPoint : hero;
		transform.rotation = Quaternion.LookRotation(target.position - transform.position);
		aim = false;
	}

	// The next ThirdPerson frames the aim point instead of the hero's back.
	public void ChangeCamPoint () {
		aim = true;
	}
}
