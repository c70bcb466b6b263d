using UnityEngine;

public class player_tag : MonoBehaviour {
	private bool check2;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Swaps the player's tag to "Finish" while no item is held; other scripts can match on the
		// tag.
		check2 = take_objects.objeto;
		if(check2)
		{
			gameObject.tag = "Player";
		}
		if(!check2)
		{
			gameObject.tag = "Finish";
		}
	}
}
