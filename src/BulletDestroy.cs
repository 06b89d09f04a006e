/*
 * Handles a bullet's collision: hitting an Enemy-tagged object spawns a short-lived blood effect
 * at the first contact and lowers GUIManager.playerHealth; any collision destroys the bullet.
 */
using UnityEngine;

public class BulletDestroy : MonoBehaviour 
{
	public GameObject bloodPrefab;
	
	
	
	
	void Start () 
	{
	}
	
	
	void Update () 
	{
	}
	
	
	
	
	
	void OnCollisionEnter(Collision other)  
	{
		if(other.gameObject.tag == "Enemy")
		{
		ContactPoint contact = other.contacts[0];
		
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
		
		Vector3 position = contact.point;
		
		
		GameObject blood = (GameObject)Instantiate(bloodPrefab, position, rotation);
		
		  Destroy (blood, 0.2f);
		
		// Level24 halves the damage, 1.5 instead of 3 per hit.
		if(Application.loadedLevelName == "Level24")
			{
			GUIManager.playerHealth-=1.5f;
		    }		    
		else{
				GUIManager.playerHealth-=3f;
		}
		    Destroy(gameObject);
		}
	else
	   {
		
		Destroy(gameObject);
		}

		}

}
