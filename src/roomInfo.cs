using UnityEngine;

public class roomInfo : MonoBehaviour {
	public GameObject roomLight;
	public GameObject roomBackground;
	/// <summary>
	/// Compared by paranoi against its thresholds 1 and 3; the default 5 counts as lit.
	/// </summary>
	public float lightIntensity = 5;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D (Collider2D other) {

	}
}
