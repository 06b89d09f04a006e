// Stand-in for the spline-path asset that moves the intro camera and the police cars: the game only
// turns its two components on and off, so they do nothing here.
using UnityEngine;

public class SplineController : MonoBehaviour { }

public class SplineInterpolator : MonoBehaviour { }
