/*
 * Spawns a bullet at the instantiating point every half second, starting half a second after
 * Start, pushes it forward and destroys it after three seconds.
 */
using UnityEngine;

public class BulletFire : MonoBehaviour 
{
			public GameObject bullet;
			public GameObject instantiatingPoint;
			private GameObject player;
		private int counter;

	
	public Transform originalPosition;
	
	// Use this for initialization
	void Start () 
	{
	
			player = GameObject.FindGameObjectWithTag ("Enemy");
			
			counter = 0;
			
			InvokeRepeating ("StartFiring", 0.5f,0.5f);

			originalPosition = instantiatingPoint.transform;


	}


			
			void ChangeBulletFire()
			{
			}
	
	// Update is called once per frame
void Update () 
	{
	
	}


			void StartFiring()
			{
					GameObject bulletinstantiate = (GameObject)Instantiate(bullet, instantiatingPoint.transform.position, instantiatingPoint.transform.rotation); 
					// The force scales with the last frame time, so at 60 fps it is about 3000 ×
					// 0.0167 ≈ 50.
					bulletinstantiate.rigidbody.AddForce (bulletinstantiate.transform.forward * 3000 * Time.deltaTime);
					Destroy (bulletinstantiate, 3);
			}
}
