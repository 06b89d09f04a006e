using UnityEngine;

public class GetMoney : MonoBehaviour {
GameObject cash;
	// Use this for initialization
	void Start () {
	cash=GameObject.FindGameObjectWithTag("Cash");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerStay(Collider other)
	{
	// Any Enemy staying in this trigger destroys the cash object found in Start.
	if(other.collider.tag=="Enemy")
	{
	Destroy(cash);
	}
	
	
	}
}
