/*
 * An empty MonoBehaviour: nothing runs when it sits on an object.
 */
using UnityEngine;

public class audioEffects : MonoBehaviour {
}
