using UnityEngine;

public class rotatetyre : MonoBehaviour {

	public static bool rotateNow;
	public float speed = 360f;

	// Update is called once per frame
	void Update () {
		if (rotateNow) {
			transform.Rotate(speed * Time.deltaTime, 0, 0);
		}
	}
}
