using UnityEngine;

public class SoundController : MonoBehaviour {

	// Use this for initialization
	
	void Awake(){
	}
	void Start () {
	}

}
