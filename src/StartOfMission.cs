using UnityEngine;

public class StartOfMission : MonoBehaviour {
}
