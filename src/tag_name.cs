using UnityEngine;

public class tag_name : MonoBehaviour {
	private bool check;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Props are tagged "prop", which take_objects needs for pickup, only while objeto is
		// false.
		check = take_objects.objeto;
		if(!check)
		{
			gameObject.tag = "prop";
		}
		if(check)
		{
			gameObject.tag = "no_prop";
		}
	}
}
