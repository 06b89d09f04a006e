using UnityEngine;

public class StayHere : MonoBehaviour {

	public GameObject mainCamera;

	// The drop-off camera is this object; the main camera takes over again.
	public void RestoreCamera () {
		gameObject.SetActive(false);
		mainCamera.SetActive(true);
	}
}
