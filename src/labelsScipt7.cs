/*
 * An empty script component with no fields, methods or engine messages.
 */
using UnityEngine;

public class labelsScipt7 : MonoBehaviour {
}
