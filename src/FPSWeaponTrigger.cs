/*
 * Fire plays the shot clip once, at full volume, through audio.
 */
using UnityEngine;

public class FPSWeaponTrigger : MonoBehaviour {

	public AudioClip shot;

	public void Fire () {
		audio.PlayOneShot(shot, 1f);
	}
}
