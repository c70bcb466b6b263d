using UnityEngine;

public class tag_name : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Props are tagged "prop", which take_objects needs for pickup, only while objeto is
		// false.
		if(!take_objects.objeto)
		{
			gameObject.tag = "prop";
		}
		if(take_objects.objeto)
		{
			gameObject.tag = "no_prop";
		}
	}
}
