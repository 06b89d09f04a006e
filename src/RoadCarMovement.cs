/*
 * An empty MonoBehaviour: it has no fields, messages or other members.
 */
using UnityEngine;

public class RoadCarMovement : MonoBehaviour {
}
