/*
 * An empty script component that holds no fields and no methods.
 */
using UnityEngine;

public class InstantiatePoliceCar : MonoBehaviour {
}
