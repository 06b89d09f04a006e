/*
 * An empty script component; attaching it changes nothing about its object.
 */
using UnityEngine;

public class TankProjectile : MonoBehaviour {
}
