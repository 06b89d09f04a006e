using UnityEngine;

/// <summary>
/// A touch control: rect is in fractions of the screen, measured from the top-left as GUI rects
/// are; touches come in pixels from the bottom-left.
/// </summary>
[System.Serializable]
public class TouchScreenVal {

	public Rect rect;
	public Texture texture;
	private int fingerId = -1;

	Rect Pixels () {
		return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
	}

	bool On (Touch touch) {
		return Pixels().Contains(new Vector2(touch.position.x, Screen.height - touch.position.y));
	}

	// The finger held on the control: with anywhere, one on it now, wherever it began; else one that began on it.
	bool Held (bool anywhere, out Touch held) {
		held = new Touch();
		bool found = false;
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				if (On(touch)) {
					fingerId = touch.fingerId;
				} else if (touch.fingerId == fingerId) {
					fingerId = -1;
				}
			}
			if (touch.phase == TouchPhase.Ended) {
				if (touch.fingerId == fingerId) {
					fingerId = -1;
				}
			} else if (!found && (anywhere ? On(touch) : touch.fingerId == fingerId)) {
				held = touch;
				found = true;
			}
		}
		return found;
	}

	public bool OnTouchPress () {
		Touch touch;
		return Held(false, out touch);
	}

	public bool OnTouchRelease () {
		return !OnTouchPress();
	}

	// The held finger's offset from the centre over half the size, each axis in -1..1, y up.
	public Vector2 OnTouchDirection (bool anywhere) {
		Touch touch;
		if (!Held(anywhere, out touch)) {
			return Vector2.zero;
		}
		Rect pixels = Pixels();
		float x = (touch.position.x - (pixels.x + pixels.width / 2)) / (pixels.width / 2);
		float y = ((Screen.height - touch.position.y) - (pixels.y + pixels.height / 2)) / (pixels.height / 2);
		return new Vector2(Mathf.Clamp(x, -1, 1), Mathf.Clamp(-y, -1, 1));
	}

	// The held finger's movement this frame, in pixels.
	public Vector2 OnDragDirection (bool anywhere) {
		Touch touch;
		return Held(anywhere, out touch) ? touch.deltaPosition : Vector2.zero;
	}

	public void Draw () {
		GUI.DrawTexture(Pixels(), texture);
	}

	// The pad, and its knob moved toward the held direction.
	public void DrawMove () {
		Rect pixels = Pixels();
		Vector2 direction = OnTouchDirection(false);
		GUI.DrawTexture(pixels, texture);
		GUI.DrawTexture(new Rect(pixels.x + pixels.width * (0.25f + direction.x / 4), pixels.y + pixels.height * (0.25f - direction.y / 4), pixels.width / 2, pixels.height / 2), texture);
	}

	public void Initial () {
		fingerId = -1;
	}
}
