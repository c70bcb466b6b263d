using UnityEngine;

public class player_stats : MonoBehaviour {

	private float locura;
	// Use this for initialization
	void Start () {
		// Halving a default of 0 leaves 0; locura is never read outside this class.
		locura = locura/2;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerStay2D(Collider2D other){
		// Adds or removes one frame's duration per physics step spent in a dark or light trigger.
		if(other.tag == "dark"){
			locura = locura - Time.deltaTime;
		}
		if(other.tag == "light"){
			locura = locura + Time.deltaTime;
		}
	}
}
