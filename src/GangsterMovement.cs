/*
 * Drives this object to points[0] and then points[1] at 8 units per second, counting a point as
 * reached within 3 units. At points[1] it clones the hidden gangster template, stops, and after
 * three seconds restores the camera and destroys the clone.
 */
using UnityEngine;

public class GangsterMovement : MonoBehaviour {
public GameObject[] points;
int counter;
public	GameObject gangster;
bool oneTime;
bool stopCar;
StayHere stay;
GameObject instantiategang;
	// Use this for initialization
	void Start () {
	counter=0;
	gangster.SetActive(false);
	oneTime=true;
	stopCar=false;
	stay=FindObjectOfType(typeof( StayHere)) as StayHere;
	}
	void Restore()
	{
	stay.RestoreCamera();
	Destroy(instantiategang);
	}
	
	// Update is called once per frame
	void Update () {
	
	// The copy is the dropped gangster; the template stays hidden.
	if(stopCar)
	{
	gangster.SetActive(false);
	
	}
	
	
	if(!(stopCar))
	{	
	
	if(Vector3.Distance(transform.position,points[counter].transform.position)>3)
	{transform.position=Vector3.MoveTowards(transform.position,points[counter].transform.position,8*Time.smoothDeltaTime);
	}
	else
	{
	Debug.Log("U are Here");
	
	if(counter==1 && oneTime)
	{
	Debug.Log("Im Here");
	instantiategang=(GameObject)Instantiate(gangster,gangster.transform.position,gangster.transform.rotation);
	instantiategang.SetActive(true);
	Invoke("Restore",3);
	oneTime=false;
	stopCar=true;
	}
	
	
	// counter stops at 1, so only the first two points are ever used.
	if(counter<1)
	{
	counter++;	
	}
	}
	
	}
	}
}
