using UnityEngine;
using System.Collections;

public class cambio_rooms : MonoBehaviour {
	public GameObject sacua;
	public GameObject cuasa;
	public GameObject saso;
	public GameObject sosa;
	public static bool fading = false;
	bool fire3Pulsado;
	bool fire3;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Fire3 is read once a frame, here, and handed on to the next physics step.
		if (Input.GetButtonDown("Fire3")) {
			fire3Pulsado = true;
		}
	}

	void FixedUpdate () {
		fire3 = fire3Pulsado;
		fire3Pulsado = false;
	}
	/// <summary>
	/// Runs every physics step while overlapping a door trigger; a press is seen by one physics step
	/// only, so it makes one teleport. Only the "sacua" door needs the key.
	/// </summary>
	void OnTriggerStay2D(Collider2D hab){
		if(hab.tag == "sacua" && fire3 && take_objects.llave){
			// Set before the move starts; this script never clears it.
			fading = true;
			StartCoroutine(SaCua());
		}
		if(hab.tag == "cuasa" && fire3){
			fading = true;
			StartCoroutine(CuaSa());
		}
		if(hab.tag == "saso" && fire3){
			fading = true;
			StartCoroutine(SaSo());
		}
		if(hab.tag == "sosa" && fire3){
			fading = true;
			StartCoroutine(SoSa());
		}
	}
	/// <summary>
	/// The 1.35 s wait lets the fade cover the jump. Each door moves the player to its paired door:
	/// sacua to cuasa, saso to sosa, and back.
	/// </summary>
	IEnumerator SaCua(){
		yield return new WaitForSeconds (1.35f);
		gameObject.transform.position = new Vector2(cuasa.transform.position.x, cuasa.transform.position.y);
	}
	IEnumerator CuaSa(){
		yield return new WaitForSeconds (1.35f);
		gameObject.transform.position = new Vector2(sacua.transform.position.x, sacua.transform.position.y);
	}
	IEnumerator SaSo(){
		yield return new WaitForSeconds (1.35f);
		gameObject.transform.position = new Vector2(sosa.transform.position.x, sosa.transform.position.y);
	}
	IEnumerator SoSa(){
		yield return new WaitForSeconds (1.35f);
		gameObject.transform.position = new Vector2(saso.transform.position.x, saso.transform.position.y);
	}
}
