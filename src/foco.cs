using UnityEngine;

public class foco : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

			// Removes the bulb 0.2 s after take_objects.foco is set; the flag stays true, so a
			// copy loaded later also vanishes.
			if(take_objects.foco)
			{
				Destroy(this.gameObject,0.2f);
			}
			
	}
}
