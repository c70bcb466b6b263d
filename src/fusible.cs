using UnityEngine;

public class fusible : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Disappears 0.2 s after the fuse flag is set; the static flag persists across objects.
		if(take_objects.fusible)
		{
			Destroy(this.gameObject,0.2f);
		}
	}
}
