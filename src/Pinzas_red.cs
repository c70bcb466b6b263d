using UnityEngine;

public class pinzas_red : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Disappears 0.2 s after the pliers flag is set; the static flag persists across objects.
		if(take_objects.pinzas)
		{
			Destroy(this.gameObject,0.2f);
		}
	}
}
