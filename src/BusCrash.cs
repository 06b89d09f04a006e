/*
 * Attached to an object, but its Start and Update do nothing.
 */
using UnityEngine;

public class BusCrash : MonoBehaviour 
{

	void Start () 
		{
	
		}
	
	
	void Update () 
		{
	
		}


	
}
