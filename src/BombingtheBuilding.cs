/*
 * Holds camera and animated object references; its start, update and trigger handlers do nothing.
 */
using UnityEngine;

public class BombingtheBuilding : MonoBehaviour
{

		private GameObject mafia;
	
		public GameObject insCamera;
		public GameObject animMafia;
	
		
		void Start()
		{

		}
		
		void Update()
		{

		}

		void OnTriggerEnter()
		{
			
		}

}
