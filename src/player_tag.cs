using UnityEngine;

public class player_tag : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Swaps the player's tag to "Finish" while no item is held; other scripts can match on the
		// tag.
		if(take_objects.objeto)
		{
			gameObject.tag = "Player";
		}
		if(!take_objects.objeto)
		{
			gameObject.tag = "Finish";
		}
	}
}
