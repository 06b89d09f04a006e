/*
 * An empty MonoBehaviour that gives its object no behaviour at all.
 */
using UnityEngine;

public class HeroMotor : MonoBehaviour {
}
